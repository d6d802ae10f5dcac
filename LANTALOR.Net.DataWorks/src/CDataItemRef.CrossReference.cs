namespace LANTALOR.Net.DataWorks;

using LANTALOR.Net.Utilities;

public partial class CDataItemRef
{
    /// <summary>
    /// The item is recorded first, and then every data item used as an index. An empty reference
    /// succeeds and records nothing.
    /// </summary>
    public override bool XRefScreen(CXref xref, COID oid, string csShapeName, string csExpressionName, string csTabName, string csAdditionalInformation)
    {
        if (IsEmpty)
            return true;

        var bSuccess = true;
        xref.AddScreenRecord(oid, DataItem.OID);

        // All Subreferences
        var index_cnt = ArrayIndexList.Count;
        for (var nIndex = 0; nIndex < index_cnt && bSuccess; nIndex++)
        {
            var pExpr = ArrayIndexList[nIndex];
            bSuccess = bSuccess && pExpr.XRefScreen(xref, oid, csShapeName, csExpressionName, csTabName, csAdditionalInformation);
        }

        return bSuccess;
    }

    /// <summary>
    /// An item of a type being offset whose logical index lies in the offset range is replaced by
    /// the item of the same type m_nOffset further on; the indexes are offset the same way. It
    /// fails when that item does not exist.
    /// </summary>
    public override bool OffsetDataItems(COffsetInfo pOffsetInfo)
    {
        if (IsEmpty)
            return true;

        if (pOffsetInfo.TryGetValue(BaseType, out var offset) && offset.m_nOffset != 0
            && DataItem.LogicalIndex >= offset.m_nStartID && DataItem.LogicalIndex <= offset.m_nEndID)
        {
            var moved = DataWorks.FindByTypeAndIndex(BaseType, DataItem.LogicalIndex + offset.m_nOffset);
            if (moved == null)
                return false;
            DataItem = moved;
        }

        foreach (var arrayIndex in ArrayIndexList)
        {
            if (!arrayIndex.OffsetDataItems(pOffsetInfo))
                return false;
        }

        return true;
    }

    /// <summary>
    /// The element type of a param array: its root type, or Info3 of the OID for a local or param
    /// declared as an array. Null when the item is neither.
    /// </summary>
    private bool GetTypeOfParamArray(out DataItemType eDIType)
    {
        eDIType = DataItem.BaseType == DataItemType.ArrayParam ? DataItem.RootType
                : DataItem.RootType == DataItemType.Array ? (DataItemType)DataItem.OID.Info3
                : DataItemType.Null;
        return eDIType != DataItemType.Null;
    }
}
