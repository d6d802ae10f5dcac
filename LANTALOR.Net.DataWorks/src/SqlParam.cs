/*
 * Represents one clause item of a SQL query: a selected column mapped to a data item, a where
 * condition, an order column, a from table, an into column or a value. The string constructor
 * parses the clause text by type and resolves data item references through the static DataWorks,
 * which must be set (the CSqlManager constructor does this) before any item is parsed. Operators,
 * AND/OR joins and sort direction share the Modifier bit field, and each setter clears only its
 * own bits before setting new ones. Build writes a parameter as a runtime row holding query OID,
 * sequence, type, tagged item name and RTID.
 */
using System;
using System.Data;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataWorks
{
	/// <summary>
	/// Summary description for SqlParam.
	/// </summary>
	public class SqlParam
	{
        public static CDataWorks DataWorks;
        
		private const string	TagID = "::=";
		
		// Used for all types
		public COID				QueryOID;
		public SqlItemType		Type;
		public int				Sequence;

		public SqlModifier		Modifier;		// Used for where & Order clauses (operator, and/or, asc/desc)

		// Used for Mapping, Where, Order, From, Into clause types
		public string			Table;
		public string			Column;

		// Used for Mapping, Where, Into, Value clause types
		public COID				ItemOID;
		public CRTID			ItemRTID;
		public string			ItemName;
		public DataItemType		DiType;

        /// <summary>
        /// A null Table, as the parsing constructor leaves for an Into item without a dot, gives
        /// ".Column".
        /// </summary>
        public string Field { get { return Table + "." + Column; } }

        #region Constructors
        public SqlParam(SqlItemType type)
		{
            Type = type;

            Table = "";
            Column = "";
        }

        /// <summary>
        /// Merges an Into item and a Value item into one Select item: query, position, modifier,
        /// table and column come from intoItem, and the data item from valueItem; DiType is not
        /// copied.
        /// </summary>
        public SqlParam(SqlParam valueItem, SqlParam intoItem)
        {
            QueryOID = intoItem.QueryOID;
            Type = SqlItemType.Select;

            Sequence = intoItem.Sequence;
            Modifier = intoItem.Modifier;

            Table = intoItem.Table;
            Column = intoItem.Column;

            ItemOID = valueItem.ItemOID;
            ItemRTID = valueItem.ItemRTID;
            ItemName = valueItem.ItemName;
        }

        public SqlParam(SqlItemType type, int sequence, string csItem)
        {
            Sequence = sequence;
            Type = type;

            // Types without a case here, such as Index, leave everything but Type and Sequence
            // unset, including Table and Column.
            switch (type)
            {
                case SqlItemType.Select:
                    ParseMappingType(csItem);
                    break;
                case SqlItemType.Where:
                    ParseWhereType(csItem);
                    break;
                case SqlItemType.Order:
                    ParseOrderType(csItem);
                    break;
                case SqlItemType.From:
                    ParseFromType(csItem);
                    break;
                case SqlItemType.Into:
                    ParseIntoType(csItem);
                    break;
                case SqlItemType.Value:
                    ParseValueType(csItem);
                    break;

                default:
                    break;
            }
        }
        #endregion Constructors

        #region ParseTypes
        private void ParseMappingType(string csItem)
        {
            // Expects "Table.Column=item"; for example "T.C=Tag1" gives Table "T" and Column "C",
            // then looks up Tag1. Text without '=' makes aFields[1] throw
            // IndexOutOfRangeException.
            string[] aFields = csItem.Split('=');

            ParseField(aFields[0]);
            SetDataItem(aFields[1]);
        }

        private void ParseWhereType(string csItem)
        {
            // Expects single-space separated "Table.Column op item [AND|OR]", e.g. "T.C >= Tag1
            // AND"; repeated spaces yield empty fields that shift every later position.
            string[] aFields = csItem.Split(' ');

            ParseField(aFields[0]);
            SetOperator(aFields[1]);
            SetDataItem(aFields[2]);

            if (aFields.Length > 3)
                SetAndOr(aFields[3]);
        }

        private void ParseOrderType(string csItem)
        {
            // Expects "Table.Column [ASC|DESC]" after trimming, e.g. "T.C DESC"; without a second
            // word SetOrder is not called.
            string[] aFields = csItem.Trim().Split(' ');
            ParseField(aFields[0].Trim());
            if (aFields.Length > 1)
                SetOrder(aFields[1].Trim());
        }

        private void ParseFromType(string csItem)
        {
            // The whole text becomes the table name, untrimmed.
            Table = csItem;
        }

        private void ParseIntoType(string csItem)
        {
            // Accepts "Column" or "Table.Column"; only the first two dot-separated parts are kept.
            if (!csItem.Contains("."))
            {
                Column = csItem.Trim();
            }
            else
            {
                string[] aFields = csItem.Split('.');

                Table = aFields[0];
                Column = aFields[1];
            }
        }

        private void ParseValueType(string csItem)
        {
            SetDataItem(csItem);
        }

        private void ParseField(string csField)
        {
            // The field must contain a '.', because IndexOf returns -1 otherwise and Substring(0,
            // -1) throws; everything after the first dot becomes the column.
            Table = csField.Substring(0, csField.IndexOf('.')).Trim();
            Column = csField.Substring(csField.IndexOf('.') + 1).Trim();
        }

        public void SetDataItem(string csField)
        {
            csField = csField.Trim();

            // A leading '$' means the rest is an OID; otherwise the text is looked up as a
            // tagname. An OID whose item was deleted keeps only the OID (SqlQuery.Validate
            // reports it); an unknown tagname passes in release builds and then throws a
            // NullReferenceException.
            if (csField.StartsWith("$"))
            {
                ItemOID = new COID(csField.Substring(1), COID.OIDType.DALSALIA);
                CDataItem dataItem = DataWorks.FindByOID(ItemOID);
                // When the OID no longer matches an item, ItemRTID stays null and
                // CSqlManager.UpdateQuery skips this parameter.
                ItemRTID = dataItem?.RTID;
                ItemName = dataItem?.Tagname;
            }
            else
            {
                CDataItem dataItem = DataWorks.FindByTagname(csField.Trim());
                System.Diagnostics.Debug.Assert(dataItem != null);
                ItemOID = dataItem.OID;
                ItemRTID = dataItem.RTID;
                ItemName = dataItem.Tagname;
            }
        }

        public void SetOperator(string csOperator)
        {
            // Clearing only the operator bits keeps the AND/OR and ASC/DESC bits; text outside the
            // seven cases, lowercase "like" included, leaves the operator bits cleared.
            Modifier &= ~(SqlModifier.OperatorMask);

            switch (csOperator)
            {
                case "=":
                    Modifier |= SqlModifier.EQ;
                    break;
                case "<>":
                    Modifier |= SqlModifier.NE;
                    break;
                case "<":
                    Modifier |= SqlModifier.LT;
                    break;
                case ">":
                    Modifier |= SqlModifier.GT;
                    break;
                case "<=":
                    Modifier |= SqlModifier.LTEQ;
                    break;
                case ">=":
                    Modifier |= SqlModifier.GTEQ;
                    break;
                case "LIKE":
                    Modifier |= SqlModifier.LIKE;
                    break;

                default:
                    break;
            }
        }

        public void SetAndOr(string csAndOr)
        {
            Modifier &= ~(SqlModifier.AND | SqlModifier.OR);
            // Only the exact text "AND" selects AND; anything else, such as "and" or an empty
            // string, sets OR.
            Modifier |= (csAndOr == "AND") ? SqlModifier.AND : SqlModifier.OR;
        }

        public void SetOrder(string csOrder)
        {
            Modifier &= ~(SqlModifier.ASC | SqlModifier.DESC);
            // Likewise only "ASC" gives ascending; any other text, "asc" included, sets DESC.
            Modifier |= (csOrder == "ASC") ? SqlModifier.ASC : SqlModifier.DESC;
        }

        public string GetOperator()
        {
            // Maps the operator bits back to the SQL text SetOperator accepts; bits matching none
            // of the seven cases give an empty string.
            switch (Modifier & SqlModifier.OperatorMask)
            {
                case SqlModifier.EQ:
                    return "=";
                case SqlModifier.NE:
                    return "<>";
                case SqlModifier.LT:
                    return "<";
                case SqlModifier.GT:
                    return ">";
                case SqlModifier.LTEQ:
                    return "<=";
                case SqlModifier.GTEQ:
                    return ">=";
                case SqlModifier.LIKE:
                    return "LIKE";
                default:
                    return "";
            }
        }

        public string GetAndOr()
        {
            switch (Modifier & (SqlModifier.AND | SqlModifier.OR))
            {
                case SqlModifier.AND:
                    return "AND";
                case SqlModifier.OR:
                    return "OR";
                default:
                    return "";
            }
        }

        public string GetOrder()
        {
            switch (Modifier & (SqlModifier.ASC | SqlModifier.DESC))
            {
                case SqlModifier.ASC:
                    return "ASC";
                case SqlModifier.DESC:
                    return "DESC";
                default:
                    return "";
            }
        }
#endregion ParseTypes

		#region Overrides
		public override string ToString()
		{
			// Into, Value and Index items fall to the default and give an empty string; Modifier
			// prints through the enum's own ToString.
			switch (Type)
			{
				case SqlItemType.Select :
					return string.Format("{0} {1} {2}.{3} {4}", 
                        Sequence.ToString(), Type.ToString(),
                        Table,Column,ItemName);
				case SqlItemType.Where :
                    return string.Format("{0} {1} {2}.{3} {4} {5}",
                        Sequence.ToString(), Type.ToString(),
								Table, Column,
								Modifier.ToString(), ItemName);
				case SqlItemType.Order :
                    return string.Format("{0} {1} {2}.{3} {4}",
                        Sequence.ToString(), Type.ToString(),
								Table, Column,
								Modifier.ToString());
				case SqlItemType.From :
                    return string.Format("{0} {1} {2}",
                                Sequence.ToString(), Type.ToString(), Table);
				default :
					return "";
			}
		}

		public override bool Equals(object obj)
		{
            if (obj == null)
                return false;

			SqlParam param = obj as SqlParam;

			if (param == null)
				return false;

			// Goes to the typed overload below, so both paths apply the same rules.
			return Equals(param);
		}

		public override int GetHashCode()
		{
			// Hashes Field only; equal params always share Field, so this stays consistent with
			// Equals even though ItemOID and Modifier are ignored.
			return Field.GetHashCode();
		}
		#endregion

		#region Public Methods
		public bool Equals(SqlParam other)
		{
			if (null == other)
				return false;

			if (!(Type == other.Type))
				return false;

			if (Field != other.Field)
				return false;

			// Item-carrying types must also refer to the same data item OID; Order and From items
			// match on type and field alone, so two Order items differing only in ASC/DESC are
			// equal.
			switch (Type)
			{
				case SqlItemType.Select :
				case SqlItemType.Where :
				case SqlItemType.Into :
				case SqlItemType.Value :
				case SqlItemType.Index :
					return ItemOID == other.ItemOID;
			}

			return true;
		}

		public void Build(LantalorSqlDataSet rtSqlDS)
		{
            // An ItemOID equal to a default-constructed COID writes no row; otherwise the row gets
            // the same "::=" item name prefix that CSqlManager.UpdateQuery writes.
            if (ItemOID == new COID())
                return;

			LantalorSqlDataSet.ParamDataTable paramTable = rtSqlDS.Param;
			LantalorSqlDataSet.ParamRow paramRow = paramTable.NewParamRow();
            paramRow.QueryOID = QueryOID.HexValue;
            paramRow.Sequence = Sequence;
            paramRow.ItemType = (int)Type;
            paramRow.ItemName = TagID + ItemName;
            paramRow.ItemRTID = ItemRTID.HexValue;
            rtSqlDS.Param.Rows.Add(paramRow);
        }
        #endregion Public Methods

		#region Update RTIDs
        public void UpdateRTID(CDataWorks dataWorks)
        {
            // Refreshes the RTID from the current data item with this OID; if none is found the
            // old RTID is kept.
            CDataItem dataItem = dataWorks.FindByOID(ItemOID);
            if (dataItem != null)
                ItemRTID = dataItem.RTID;
        }
        #endregion Update RTIDs
    }
}
