/*
 * Declares the data-item store contract. It covers lookups of CDataItem by OID, by type with an
 * index, tagname or order, or by tagname alone. It also covers allocating the next OID and the
 * next logical or runtime index per type, and creating and adding items, including locals and
 * params tied to a chart. Finally, it reads and writes an array item's initial values as strings,
 * and exposes the cross-reference table through XRefTable.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.DataWorks
{
    public interface IDataWorks
    {
        #region Public properties and member variables

        CXref XRefTable { get; }

        #endregion

        #region Interface for other classes

        List<CDataItem> FindAll(DataItemType diType, int chartID = -1);

        CDataItem FindByOID(COID oid);
        CDataItem FindByTypeAndIndex(DataItemType baseType, int diIndex);
        CDataItem FindByTypeAndTagname(DataItemType diType, string tagname);
        CDataItem FindByTypeAndOrder(DataItemType diType, uint order);
        CDataItem FindByTagname(string tagname);

        COID GetNextOID(DataItemType diType);
        int GetNextLogicalIndex(DataItemType diType);
        int GetNextRuntimeIndex(DataItemType diType);

        CDataItem CreateNewDataItem(DataItemType diType, DataItemType arrayType = 0);
        void AddDataItem(CDataItem dataItem);
        bool AddManyDataItems(DataItemType type, int quantity);

        bool InsertManyDataItems(DataItemType type, int quantity);
		
		/// <summary>
		/// Params and locals of a chart can be requested either by the subchart's OID or by an
		/// integer chart ID.
		/// </summary>
		List<CDataItem> GetListOfParams(COID subchartOID);
		List<CDataItem> GetListOfLocals(COID subchartOID);
		List<CDataItem> GetListOfParams(int chartID);
		List<CDataItem> GetListOfLocals(int chartID);

        CDataItem CreateNewLocal(DataItemType rootType, COID fcOID, int index);
        CDataItem CreateNewParam(DataItemType rootType, COID fcOID, int index);
        CDataItem CreateNewArrayParam(DataItemType rootType, COID fcOID, int index);

        List<string> GetArrayInitialValues(COID arrayOID);
        void UpdateArrayInitialValues(COID arrayOID, List<string> initValList);
		#endregion
	}
}
