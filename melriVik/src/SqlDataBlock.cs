using System;
using System.Data;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.Utilities.DataTables
{
    /// <summary>
    /// One row of the Query table of the runtime SQL file (&lt;name&gt;.css): the query, its
    /// connect string and the runtime ids (type byte and index) of its trigger, return and index
    /// items. An RTID of "0" means the item is not set.
    /// </summary>
    public class SqlDataBlock
    {
        public ulong QueryOID { get; }
        public string QueryName { get; }
        public string QueryString { get; }
        public string ConnectString { get; }
        public int QueryRTIDIndex { get; }
        public uint RetFlagRTID { get; }
        public int RetFlagRTIDIndex { get; }
        public uint RetNumberRTID { get; }
        public int RetNumberRTIDIndex { get; }
        public uint RetStringRTID { get; }
        public int RetStringRTIDIndex { get; }
        public int SelectIndexRTIDType { get; }
        public int SelectIndexRTIDIndex { get; }
        public int WhereIndexRTIDType { get; }
        public int WhereIndexRTIDIndex { get; }

        public SqlDataBlock(DataRow row)
        {
            QueryOID = new COID((string)row["QueryOID"]).RawValue;
            QueryName = row["QueryName"] as string ?? "";
            QueryString = row["QueryString"] as string ?? "";
            ConnectString = row["ConnectString"] as string ?? "";
            QueryRTIDIndex = (int)Rtid(row, "QueryRTID").Index;

            CRTID rtid = Rtid(row, "RetFlagRTID");
            RetFlagRTID = rtid.RawValue;
            RetFlagRTIDIndex = (int)rtid.Index;
            rtid = Rtid(row, "RetNumberRTID");
            RetNumberRTID = rtid.RawValue;
            RetNumberRTIDIndex = (int)rtid.Index;
            rtid = Rtid(row, "RetStringRTID");
            RetStringRTID = rtid.RawValue;
            RetStringRTIDIndex = (int)rtid.Index;

            rtid = Rtid(row, "SelectIndexRTID");
            SelectIndexRTIDType = (int)rtid.RootType;
            SelectIndexRTIDIndex = (int)rtid.Index;
            rtid = Rtid(row, "WhereIndexRTID");
            WhereIndexRTIDType = (int)rtid.RootType;
            WhereIndexRTIDIndex = (int)rtid.Index;
        }

        internal static CRTID Rtid(DataRow row, string column)
        {
            return new CRTID(row[column] as string ?? "");
        }

        public override string ToString()
        {
            return string.Format("Query {0} ({1:x16}) index {2}: {3} [{4}] flag {5:x8} number {6:x8} string {7:x8} select index {8}/{9} where index {10}/{11}",
                QueryName, QueryOID, QueryRTIDIndex, QueryString, ConnectString, RetFlagRTID, RetNumberRTID, RetStringRTID,
                SelectIndexRTIDType, SelectIndexRTIDIndex, WhereIndexRTIDType, WhereIndexRTIDIndex);
        }
    }

    /// <summary>
    /// One row of the Param table of the runtime SQL file: a data item the query names
    /// (ItemName, "::=tag" as it stands in the query text), its clause kind, its 1-based column
    /// Sequence and its runtime id.
    /// </summary>
    public class SqlParamBlock
    {
        public ulong QueryOID { get; }
        public string ItemName { get; }
        public SqlItemType ItemType { get; }
        public int Sequence { get; }
        public int ItemRTIDType { get; }
        public int ItemRTIDIndex { get; }

        public SqlParamBlock(DataRow row)
        {
            QueryOID = new COID((string)row["QueryOID"]).RawValue;
            ItemName = row["ItemName"] as string ?? "";
            ItemType = (SqlItemType)(int)row["ItemType"];
            Sequence = (int)row["Sequence"];
            CRTID rtid = SqlDataBlock.Rtid(row, "ItemRTID");
            ItemRTIDType = (int)rtid.RootType;
            ItemRTIDIndex = (int)rtid.Index;
        }

        public override string ToString()
        {
            return string.Format("Param of {0:x16}: {1} {2} #{3} type {4} index {5}",
                QueryOID, ItemType, ItemName, Sequence, (DataItemType)ItemRTIDType, ItemRTIDIndex);
        }
    }
}
