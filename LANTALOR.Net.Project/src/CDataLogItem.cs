/*
 * Wraps one row of the DataLogItems table as a single entry of a data log set: a data item, a
 * constant message, or the current date, time or both. The set and item OIDs are held as COID
 * objects and mirrored into the row as hex strings through the private wrapper properties, so the
 * row stays the stored form. Both constructors pick the kind of item reference from the base type
 * of the item OID. ToString, IsDate and IsTime branch on that same type.
 */
using System.Diagnostics;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;


namespace LANTALOR.Net.Project
{
   public class CDataLogItem
   {
      #region Implementation

      //******************************** PRIVATE ********************************

      private readonly LantalorDataSet.DataLogItemsRow _row;
      /// <summary>
      /// Cached parsed forms of the row's LogSetOID and ItemOID strings; the setters below keep
      /// both sides in step.
      /// </summary>
      private COID _setOID;
      private COID _itemOID;
      private CItemRef _itemRef;

      // Typed DataRow wrappers
      private string _setOIDValue
      {
         get { return _row.LogSetOID; }
         set { _row.LogSetOID = value; }
      }
      private string _itemOIDValue
      {
         get { return _row.ItemOID; }
         set { _row.ItemOID = value; }
      }

      //******************************** PUBLIC ********************************
      public int Index
      {
         get { return _row.Index; }
         set { _row.Index = value; }
      }
      public string ItemText
      {
         get { return _row.ItemText; }
         set { _row.ItemText = value; }
      }
      public LantalorDataSet.DataLogItemsRow Row { get { return _row; } }
      public COID SetOID
      {
         get { return _setOID; }
         set
         {
            // An equal value returns early, so the row's hex string is not rewritten.
            if (_setOID == value)
               return;

            _setOID = value;
            _setOIDValue = _setOID.HexValue;
         }
      }
      public COID ItemOID
      {
         get { return _itemOID; }
         set
         {
            if (_itemOID == value)
               return;

            _itemOID = value;
            _itemOIDValue = _itemOID.HexValue;
         }
      }
      public CItemRef ItemRef
      {
         get { return _itemRef; }
         set 
         {
            // A message ref is rebuilt from its display text, so the item holds its own constant
            // ref and the same text lands in the row's ItemText.
            if (value.BaseType == DataItemType.Message)
            {
               ItemText = ((CConstItemRef) value).GetDisplayText();
               _itemRef = new CConstItemRef(ItemText);
            }
            else
            {
               // A data item ref logs that item; a date/time ref is kept by its type in the OID.
               ItemText = "";
               _itemRef = value;
               // Setting ItemOID through the property also updates the row's string; for a
               // date/time ref the OID is its base type with index 0, which the row-loading
               // constructor switches on to rebuild a CConstItemRef.
               ItemOID = value is CDataItemRef dataItemRef ? dataItemRef.DataItem.OID : new COID(value.BaseType, 0);
            }
         }
      }
      #endregion Implementation


      //********************************  PUBLIC ********************************

      //---------------------------------------------------------------------
      // ctor. to create class from a LANTALOR Dataset
      public CDataLogItem(LantalorDataSet.DataLogItemsRow row)
      {
         _row = row;
         // The row's hex strings are parsed back into COIDs before ItemOID.BaseType is read below.
         _setOID = new COID(_setOIDValue);
         _itemOID = new COID(_itemOIDValue);

   
         switch (ItemOID.BaseType)
         {
            case DataItemType.CurrentDateTime:
            case DataItemType.CurrentDate:
            case DataItemType.CurrentTime:
               _itemRef = new CConstItemRef(ItemOID.BaseType);
               break;

            case DataItemType.Message:
               // The stored ItemText is wrapped in |~ and ~| before the constant ref is built from
               // it.
               _itemRef = new CConstItemRef("|~" + ItemText + "~|");
               break;
            default:
               _itemRef = new CDataItemRef(ItemOID, _setOID);
               break;
         }
      }
      //---------------------------------------------------------------------
      // ctor. to create class new in memory
      public CDataLogItem(LantalorDataSet lantalorDS, int index, COID itemOID, string text)
      {
         // The new row comes from the given dataset's DataLogItems table; fields are then set
         // through the properties so they reach the row.
         _row = lantalorDS.DataLogItems.NewDataLogItemsRow();

         // Gives the item a fresh set OID, which the setter writes to the row as its hex value.
         SetOID = new COID();

         ItemOID = itemOID;
         Index = index;
         ItemText = text;

         switch (ItemOID.BaseType)
         {
            case DataItemType.CurrentDateTime:
            case DataItemType.CurrentDate:
            case DataItemType.CurrentTime:
               _itemRef = new CConstItemRef(ItemOID.BaseType);
               break;

            case DataItemType.Message:
               _itemRef = new CConstItemRef("|~" + ItemText + "~|");
               break;
            default:
               _itemRef = new CDataItemRef(ItemOID, SetOID);
               break;
         }
      }
      //---------------------------------------------------------------------
      // Delete DataRow from owning DataTable
      public void Delete()
      {
         _row.Delete();
      }
      //---------------------------------------------------------------------
      public string GetTagname()
      {
         // Only valid for data item refs; where Debug.Assert is compiled out, any other ref makes
         // the cast throw InvalidCastException.
         Debug.Assert(ItemRef is CDataItemRef);
 
         return ((CDataItemRef) ItemRef).GetTagname();
      }
      //---------------------------------------------------------------------
      public string GetText()
      {
         Debug.Assert(ItemRef is CConstItemRef);

         return ((CConstItemRef) ItemRef).GetDisplayText();
      }
      //---------------------------------------------------------------------
      public override string ToString()
      {
         switch (ItemOID.BaseType)
         {
            // Returns the index and a label, e.g. index 3 on a CurrentDate item gives "3: Date".
            case DataItemType.CurrentDateTime: return string.Format("{0}: Date & Time", Index);
            case DataItemType.CurrentDate: return string.Format("{0}: Date", Index);
            case DataItemType.CurrentTime: return string.Format("{0}: Time", Index);
            case DataItemType.Message: return string.Format("{0}: {1}", Index, GetText());
            default: return string.Format("{0}: {1}", Index, GetTagname());
         }
      }
      //---------------------------------------------------------------------
      public bool IsDate()
      {
         // CurrentDateTime counts as both date and time, so IsDate and IsTime are both true for
         // it; the build writes such an item as one "Date & Time" record.
         return (_itemOID.BaseType == DataItemType.CurrentDateTime || _itemOID.BaseType == DataItemType.CurrentDate);
      }
      //---------------------------------------------------------------------
      public bool IsTime()
      {
         return (_itemOID.BaseType == DataItemType.CurrentDateTime || _itemOID.BaseType == DataItemType.CurrentTime);
      }
   }
}
