/*
 * Keeps a cross-reference of which documents use which items, backed by a typed ADO.NET DataTable.
 * CXrefItem is a thin view over one row, so reading or setting its properties reads or writes that
 * row, with OIDs held as hex strings. CXref keeps List in step with the table: the Add methods
 * insert a new row and append a wrapper for it, while the delete and clear methods delete rows
 * through their wrappers and drop those wrappers from List. Load fills List from rows already in
 * the table, and HasChanges reports edits made after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.Utilities
{
    public class CXrefItem
    {
        readonly DataSets.LantalorXref.CrossReferenceRow _row;

        public XRefDocType DocumentType
        {
            get { return (XRefDocType)_row.DocumentType; }
            set { _row.DocumentType = (int)value; }
        }

        public COID DocumentOID
        {
            // Each read builds a new COID from the stored hex text. Setting writes value.HexValue
            // back to the row.
            get { return new COID(_row.DocumentOID); }
            set { _row.DocumentOID = value.HexValue; }
        }

        public COID ItemOID
        {
            get { return new COID(_row.ItemOID); }
            set { _row.ItemOID = value.HexValue; }
        }

        public DataItemType ItemType
        {
            get { return (DataItemType)_row.ItemType; }
            set { _row.ItemType = (int)value; }
        }
        public string LocationID
        {
            get { return _row.LocationID; }
            set { _row.LocationID = value; }
        }
        public string LocationDesc
        {
            get { return _row.LocationDesc; }
            set { _row.LocationDesc = value; }
        }
        public string LocationUse
        {
            get { return _row.LocationUse; }
            set { _row.LocationUse = value; }
        }
        public CXrefItem(DataSets.LantalorXref.CrossReferenceRow newRow)
        {
            _row = newRow;
        }
        /// <summary>
        /// DataRow.Delete removes a row added since the last AcceptChanges. Otherwise it only marks
        /// the row Deleted, and the table keeps it until changes are accepted.
        /// </summary>
        public void Delete()
        {
            _row.Delete();
        } 
    }

    public class CXref
    {
        readonly DataSets.LantalorXref.CrossReferenceDataTable _xRefTable;

        public bool HasChanges { get { return _xRefTable.GetChanges() != null; } }

        public List<CXrefItem> List { get; }

        public CXref(DataSets.LantalorXref.CrossReferenceDataTable xrefTable)
        {
            _xRefTable = xrefTable;
            List = new List<CXrefItem> ();
            // Accepting pending changes here makes HasChanges start out false, so it reports only
            // edits made afterward.
            _xRefTable.AcceptChanges();
        }

        /// <summary>
        /// Appends a wrapper for every row without clearing List first, so calling Load twice lists
        /// each row twice.
        /// </summary>
        public void Load()
        {
            foreach (DataSets.LantalorXref.CrossReferenceRow row in _xRefTable)
                List.Add(new CXrefItem(row));
        }

        public void Save()
        {

        }

        /// <summary>
        /// Empties the table and the wrapper list together so they stay in step.
        /// </summary>
        public void ClearAll()
        {
            _xRefTable.Clear();

            List.Clear(); 
        }

        public void ClearAllDocRecords(XRefDocType docType)
        {
            // FindAll returns a separate list, so removing items from List inside the loop is
            // allowed. Removing while enumerating List itself would throw.
            List <CXrefItem> list = List.FindAll (o => o.DocumentType == docType);
            foreach (CXrefItem item in list)
            { 
                item.Delete();
                List.Remove(item);
            }
        }

        /// <summary>
        /// Matches on DocumentOID alone, so records of any document type with that OID are removed.
        /// DeleteChartRecords, DeleteScreenRecords and DeleteDataSetRecords work the same way.
        /// </summary>
        public void ClearDocRecords(COID objectOID)
        {
            List<CXrefItem> list = List.FindAll(o => o.DocumentOID == objectOID);
            foreach(CXrefItem item in list)
            {
                item.Delete();
                List.Remove(item);
            }
        }

        /// <summary>
        /// Counts rows in the table rather than in List, using a DataTable filter on the hex OID.
        /// Select with only a filter returns current rows, so rows already marked Deleted are not
        /// counted.
        /// </summary>
        public int GetRefCount(COID itemOID)
        {
            // Find and return the rows that match the values.
            System.Data.DataRow[] returnValue =
                _xRefTable.Select("ItemOID = '" + itemOID.HexValue + "'");

            return returnValue.Length;
        }

        /// <summary>
        /// The block number becomes LocationID text, so block 12 stores "12". LocationDesc is the
        /// block name looked up by the block's type, and ItemType comes from the data item's OID.
        /// </summary>
        public void AddChartRecord(COID fcOID, COID diOID, COID blkOID, int blkNum, string action)
        {
            DataSets.LantalorXref.CrossReferenceRow row = _xRefTable.NewCrossReferenceRow();
            row.DocumentType = (int)XRefDocType.Flowchart;
            row.DocumentOID = fcOID.HexValue;
            row.ItemOID = diOID.HexValue;
            row.ItemType = (int)diOID.BaseType;
            row.LocationID = blkNum.ToString();
            row.LocationDesc = App.BlockNames[blkOID.BlockType];
            row.LocationUse = action;
            _xRefTable.AddCrossReferenceRow(row);
            List.Add(new CXrefItem(row));
        }  

        public void DeleteChartRecords(COID oid)
        {
            List<CXrefItem> list = List.FindAll(o => o.DocumentOID == oid);
            foreach (CXrefItem item in list)
            {
                item.Delete();
                List.Remove(item);
            }
        }

        public void AddScreenRecord(COID screenOID, COID diOID)
        {
            DataSets.LantalorXref.CrossReferenceRow row = _xRefTable.NewCrossReferenceRow();
            row.DocumentType = (int)XRefDocType.Screen;
            row.DocumentOID = screenOID.HexValue;
            row.ItemOID = diOID.HexValue;
            row.ItemType = (int)diOID.BaseType;
            row.LocationID = "";
            row.LocationDesc = ""; 
            row.LocationUse = "";
            _xRefTable.AddCrossReferenceRow(row);
            List.Add(new CXrefItem(row));
        }

        public void DeleteScreenRecords(COID oid)
        {
            List<CXrefItem> list = List.FindAll(o => o.DocumentOID == oid);
            foreach (CXrefItem item in list)
            {
                item.Delete();
                List.Remove(item);
            }
        }

        public void AddDataSetRecord(COID setOID, COID diOID)
        {
            // These types of data items are not cross-referenced
            if ((diOID.BaseType == DataItemType.FloatConst)
                || (diOID.BaseType == DataItemType.IntegerConst)
                || (diOID.BaseType == DataItemType.Byte)
                || (diOID.BaseType == DataItemType.BitConst))
                return;

            // Like screen records, these rows get empty location fields.
            DataSets.LantalorXref.CrossReferenceRow row = _xRefTable.NewCrossReferenceRow();
            row.DocumentType = (int)XRefDocType.Screen;
            row.DocumentOID = setOID.HexValue;
            row.ItemOID = diOID.HexValue;
            row.ItemType = (int)diOID.BaseType;
            row.LocationID = "";
            row.LocationDesc = "";
            row.LocationUse = "";
            _xRefTable.AddCrossReferenceRow(row);
            List.Add(new CXrefItem(row));
        }

        public void DeleteDataSetRecords(COID oid)
        {
            List<CXrefItem> list = List.FindAll(o => o.DocumentOID == oid);
            foreach (CXrefItem item in list)
            {
                item.Delete();
                List.Remove(item);
            }
        }

        /// <summary>
        /// Every I/O record uses "1" as its DocumentOID, so DeleteAllIORecords finds them by
        /// document type rather than by OID. LocationID holds the driver name and LocationDesc the
        /// mapping location.
        /// </summary>
        public void AddIORecord(COID diOID, string driverName, string mappingLocation)
        {
            DataSets.LantalorXref.CrossReferenceRow row = _xRefTable.NewCrossReferenceRow();
            row.DocumentType = (int)XRefDocType.IOMapping;
            row.DocumentOID = "1";
            row.ItemOID = diOID.HexValue;
            row.ItemType = (int)diOID.BaseType;
            row.LocationID = driverName;
            row.LocationDesc = mappingLocation;
            row.LocationUse = "";

            _xRefTable.AddCrossReferenceRow(row);
            List.Add(new CXrefItem(row));
        }
        public void DeleteAllIORecords()
        {
            List<CXrefItem> list = List.FindAll(o => o.DocumentType == XRefDocType.IOMapping);
            foreach (CXrefItem item in list)
            {
                item.Delete();
                List.Remove(item);
            }
        }
    }
}
