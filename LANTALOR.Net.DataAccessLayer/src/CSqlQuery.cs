/*
 * Turns a stored SQL statement into per-clause lists of CSqlParam objects, then writes a
 * normalised statement back out from those lists. ParseSqlStatement first rewrites QueryString in
 * place: keywords are upper-cased and spaces inside bracketed names are replaced. It then peels
 * clauses off the end of the text, because GetFields keeps only what comes before a keyword, so
 * each parser leaves a shorter prefix for the next one. Item names for SELECT and WHERE entries
 * come by position from the comma lists in the SqlMiscStore, and each name is resolved to an OID
 * through the DV_DataItem table. GetQueryString rebuilds the text with TagID in front of every
 * item name, and the static log must be set through SetLog before any parse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.DataAccessLayer
{

    public class CSqlQuery
    {
        // ---=== Class Globals ===---

        private static UpgradeLog Log;

        // ---=== Instance Globals ===---

        private const string TagID = "::=";
        public string _queryOIDValue;            // Public for XML serialization
        public string QueryName;
        public string ConnectString;             // Doesn't get saved in the block expression
        public string DSN;                       // Doesn't get saved in the block expression
        public string QueryString;               // Doesn't get saved in the block expression
        public string _queryTypeValue;           // Public for XML serialization
        public string _selectTypeValue;          // Public for XML serialization
        public string _retFlagOIDValue;          // Public for XML serialization
        public string _retNumberOIDValue;        // Public for XML serialization
        public string _retStringOIDValue;        // Public for XML serialization
        public string _selectIndexOIDValue;      // Public for XML serialization
        public string _whereIndexOIDValue;       // Public for XML serialization
        /// <summary>
        /// These COIDs are written only through the properties below, which also refresh the
        /// matching hex string field.
        /// </summary>
        private COID _queryOID;
        private COID _retFlagOID;
        private COID _retNumberOID;
        private COID _retStringOID;
        private COID _selectIndexOID;
        private COID _whereIndexOID;

        /// <summary>
        /// Supplies FromNames and WhereNames, whose comma-separated entries are matched by position
        /// to SELECT fields and WHERE conditions.
        /// </summary>
        private readonly SqlMiscStore _queryMisc;
        /// <summary>
        /// Searched by Tagname in GetOIDFromTagname to turn an item name into its OID.
        /// </summary>
        private readonly Utilities.DataSets.LantalorDataSet.DV_DataItemDataTable _dataItemTable;
        private readonly Utilities.DataSets.LantalorDataSet _lantalorDS;

        // ---=== Setters ===---

        /// <summary>
        /// Get/sets the upgrade log to be used by all SQL queries
        /// </summary>
        /// <param name="log"></param>
        public static void SetLog(UpgradeLog log)
        {
            // Static and shared by every CSqlQuery; ParseSqlStatement writes to it without a
            // check, so it must be set before the first parse or a NullReferenceException follows.
            Log = log;
            // Passed on so that CSqlParam writes to the same log.
            CSqlParam.SetLog(log);
        }

        /// <summary>
        /// Each setter returns early on an equal value; otherwise it stores the COID and copies its
        /// HexValue into the public string field next to it, so the serialised text follows the
        /// object.
        /// </summary>
        public COID QueryOID { get { return _queryOID; } set { if (_queryOID == value) return; _queryOID = value; _queryOIDValue = _queryOID.HexValue; } }
        public COID RetFlagOID { get { return _retFlagOID; } set { if (_retFlagOID == value) return; _retFlagOID = value; _retFlagOIDValue = _retFlagOID.HexValue; } }
        public COID RetNumberOID { get { return _retNumberOID; } set { if (_retNumberOID == value) return; _retNumberOID = value; _retNumberOIDValue = _retNumberOID.HexValue; } }
        public COID RetStringOID { get { return _retStringOID; } set { if (_retStringOID == value) return; _retStringOID = value; _retStringOIDValue = _retStringOID.HexValue; } }
        public COID SelectIndexOID { get { return _selectIndexOID; } set { if (_selectIndexOID == value) return; _selectIndexOID = value; _selectIndexOIDValue = _selectIndexOID.HexValue; } }
        public COID WhereIndexOID { get { return _whereIndexOID; } set { if (_whereIndexOID == value) return; _whereIndexOID = value; _whereIndexOIDValue = _whereIndexOID.HexValue; } }

        /// <summary>
        /// The enum is stored as its name and parsed again on every read; an unset or unknown
        /// string makes Enum.Parse throw.
        /// </summary>
        public SqlQueryType QueryType { get { return (SqlQueryType)Enum.Parse(typeof(SqlQueryType), _queryTypeValue); } set { _queryTypeValue = value.ToString(); } }
        public SqlSelectType SelectType { get { return (SqlSelectType)Enum.Parse(typeof(SqlSelectType), _selectTypeValue); } set { _selectTypeValue = value.ToString(); } }

        /// <summary>
        /// Matching ignores case and surrounding blanks, so "  update " gives Update; any other
        /// word leaves QueryType as it was, and FreeForm cannot be chosen here.
        /// </summary>
        public void SetQueryType(string csType)
        {
            switch (csType.Trim().ToUpper())
            {
                case "SELECT":
                    QueryType = SqlQueryType.Select;
                    break;
                case "INSERT":
                    QueryType = SqlQueryType.Insert;
                    break;
                case "UPDATE":
                    QueryType = SqlQueryType.Update;
                    break;
                case "DELETE":
                    QueryType = SqlQueryType.Delete;
                    break;
            }
        }
        /// <summary>
        /// Same matching rules as SetQueryType; an unrecognised word leaves SelectType unchanged.
        /// </summary>
        public void SetSelectType(string csType)
        {
            switch (csType.Trim().ToUpper())
            {
                case "SINGLE":
                    SelectType = SqlSelectType.Single;
                    break;
                case "MULTIPLE":
                    SelectType = SqlSelectType.Multiple;
                    break;
                case "REFRESH":
                    SelectType = SqlSelectType.Refresh;
                    break;
                case "CLOSE":
                    SelectType = SqlSelectType.Close;
                    break;
                case "FIRST":
                    SelectType = SqlSelectType.First;
                    break;
                case "NEXT":
                    SelectType = SqlSelectType.Next;
                    break;
                case "PREVIOUS":
                    SelectType = SqlSelectType.Previous;
                    break;
                case "LAST":
                    SelectType = SqlSelectType.Last;
                    break;
            }
        }

        // ---=== Instance Variables ===---

        private readonly List<string> _sqlKeywordList = new List<string> {"SELECT ","INSERT ","UPDATE ","DELETE "," FROM "," WHERE "," ORDER BY "," INTO "," VALUES "," SET "," ASC"," DESC"," AND "," OR "};

        /// <summary>
        /// Replaced as a whole, not appended to, by UpdateFromSqlString.
        /// </summary>
        public List<CSqlParam> ParamList = new List<CSqlParam>();
        /// <summary>
        /// Each of these lists is filled by ParseSqlStatement with the entries of one clause only.
        /// </summary>
        private List<CSqlParam> SelectList = new List<CSqlParam>();
        private List<CSqlParam> TableList = new List<CSqlParam>();
        private List<CSqlParam> WhereList = new List<CSqlParam>();
        private List<CSqlParam> OrderList = new List<CSqlParam>();
        private List<CSqlParam> IntoList = new List<CSqlParam>();
        private List<CSqlParam> ValueList = new List<CSqlParam>();
        private List<CSqlParam> SetList = new List<CSqlParam>();

        // ---=== Constructors ===---

        public CSqlQuery(Utilities.DataSets.LantalorDataSet lantalorDS, SqlMiscStore queryMisc)
        {
            _lantalorDS = lantalorDS;
            _dataItemTable = _lantalorDS.DV_DataItem;
            _queryMisc = queryMisc;
        }

        // ---=== SQL parsing functions ===---

        /// <summary>
        /// Parses the current SQL query string into its parameter lists.
        /// </summary>
        public void UpdateFromSqlString()
        {
            ParseSqlStatement();
            // Lists that the current query type does not assign keep whatever an earlier parse put
            // in them, and they are concatenated here as well.
            List<CSqlParam> TempList = new List<CSqlParam>();

            TempList.AddRange(SelectList);
            TempList.AddRange(TableList);
            TempList.AddRange(WhereList);
            TempList.AddRange(OrderList);
            TempList.AddRange(IntoList);
            TempList.AddRange(ValueList);
            TempList.AddRange(SetList);
            ParamList = TempList;
        }

        /// <summary>
        /// This function separates the SQL query string into its pieces and creates CSqlParam objects out of each.
        /// </summary>
        public void ParseSqlStatement()
        {
            // Keyword upper-casing and bracket normalising must come first. GetFields searches
            // case-sensitively, and the WHERE parser splits on blanks.
            ChangeAllKeywordsToUpperCase();
            // Both normalising steps overwrite QueryString itself, so afterwards the field no
            // longer holds the text that was set.
            NormalizeTableNames();
            string csExpr = QueryString.Trim();
            // An empty or all-blank QueryString throws here, when the last character is indexed.
            if (csExpr[csExpr.Length - 1] == ';') csExpr = csExpr.Substring(0, csExpr.Length - 1).Trim();  // Remove semi-colon
            Log.WriteLine(csExpr, UpgradeLog.Indenting.None);

            // Clauses are cut from last to first. For example, "SELECT a FROM t WHERE x = ::=v
            // ORDER BY a" loses ORDER BY, then WHERE, then FROM, which leaves "SELECT a" for
            // ParseSelectList.
            switch (QueryType)
            {
                case SqlQueryType.Select:
                    OrderList = ParseOrderList(ref csExpr);
                    WhereList = ParseWhereList(ref csExpr);
                    TableList = ParseTableList(ref csExpr, "FROM");
                    SelectList = ParseSelectList(ref csExpr);
                    break;
                case SqlQueryType.Insert:
                    // VALUES is cut before INTO so that the INTO text ends at its own closing
                    // parenthesis.
                    ValueList = ParseValueList(ref csExpr);
                    IntoList = ParseIntoList(ref csExpr);
                    // VALUES and INTO entries are paired by position; values beyond the INTO
                    // columns get no column.
                    for (int i = 0; i < ValueList.Count && i < IntoList.Count; i++)
                    {
                        ValueList[i].TableName = IntoList[i].TableName;
                        ValueList[i].Column = IntoList[i].Column;
                    }
                    break;
                case SqlQueryType.Update:
                    // Once WHERE and SET are cut, the text is "UPDATE table", so the table list is
                    // keyed on UPDATE.
                    WhereList = ParseWhereList(ref csExpr);
                    SetList = ParseSetList(ref csExpr);
                    TableList = ParseTableList(ref csExpr, "UPDATE");
                    break;
                case SqlQueryType.Delete:
                    WhereList = ParseWhereList(ref csExpr);
                    TableList = ParseTableList(ref csExpr, "FROM");
                    break;
                // FreeForm parses nothing and leaves every list as it was.
                case SqlQueryType.FreeForm:
                    break;
            }

            // The rebuilt text is only logged; QueryString keeps the normalised input.
            csExpr = GetQueryString();
            Log.WriteLine(csExpr, UpgradeLog.Indenting.None);
        } // end ParseSqlStatement()

        /// <summary>
        /// For each keyword this finds the first case-insensitive hit, reads how it is actually
        /// spelled, and replaces every occurrence of exactly that spelling. In "select a from t", "
        /// from " at index 8 becomes " FROM ". Other spellings of the same keyword stay as they
        /// are, and the padding spaces in the list limit hits to separated words.
        /// </summary>
        private void ChangeAllKeywordsToUpperCase()
        {
            foreach (string kw in _sqlKeywordList)
            {
                string csQueryString = QueryString.ToUpper();
                int index = csQueryString.IndexOf(kw);
                if (index < 0) continue;

                string subString = QueryString.Substring(index, kw.Length);
                // A hit that is already upper case needs no replace.
                if (subString == kw) continue;
                QueryString = QueryString.Replace(subString, kw);
            }
        } // end ChangeAllKeywordsToUpperCase

        /// <summary>
        /// Replaces each space inside [...] with "~_~" and keeps the brackets, so "[My Table].Col"
        /// becomes "[My~_~Table].Col". This matters because the WHERE parser splits on blanks. Each
        /// pass moves the text up to the next ']' into the builder and carries on with the rest.
        /// </summary>
        private void NormalizeTableNames()
        {
            if (!this.QueryString.Contains('[')) return; // File does not have table names containing spaces

            string inputString = this.QueryString;
            StringBuilder sb = new StringBuilder();

            while (inputString.Contains('['))
            {
                int startIndex = inputString.IndexOf('[');
                int endIndex = inputString.IndexOf(']');
                string tableName = inputString.Substring(startIndex + 1, endIndex - startIndex - 1);

                string subStr = inputString.Substring(0, endIndex + 1);
                inputString = inputString.Substring(endIndex + 1);

                string newTableName = tableName.Replace(" ", "~_~");
                subStr = subStr.Replace(tableName, newTableName);

                sb.Append(subStr);
            }

            sb.Append(inputString);
            this.QueryString = sb.ToString();
        } // end NormalizeTableNames
        /// <summary>
        /// The tagname is quoted for DataTable.Select by doubling single quotes, and null is
        /// searched as an empty name. No match gives a default COID; with several matches only the
        /// first row's OID is used.
        /// </summary>
        private COID GetOIDFromTagname(string tagname)
        {
            DataRow[] dRows = _dataItemTable.Select("Tagname = '" + (tagname ?? "").Replace("'", "''") + "'");
            return dRows.Length == 0 ? new COID() : new COID((string)dRows[0]["OID"], COID.OIDType.DALSALIA);
        } // end GetOIDFromTagname

        /// <summary>
        /// Processes the select statement of the SQL query string.  Splits each selected field into a CSqlParam.  
        /// </summary>
        private List<CSqlParam> ParseSelectList(ref string csExpr)
        {
            List<CSqlParam> SelList = new List<CSqlParam>();

            string csSel = GetFields("SELECT", ref csExpr);
            if (csSel == "") return SelList;

            // Splits on every comma, so a comma inside a field expression also splits that field.
            string[] csArray = csSel.Split(',');
            for (int i=0;i<csArray.Length;i++)
            {
                CSqlParam sp = new CSqlParam(SqlItemType.Select, csArray[i],i);
                SelList.Add(sp);                             
            }

            // Get Item type and OID from Misc
            string[] tagsArr = _queryMisc.FromNames.Split(',');
            // Names are taken by position, so FromNames needs at least as many comma entries as
            // there are fields, or tagsArr[i] throws IndexOutOfRangeException; extra names are
            // ignored.
            for  (int i=0; i<SelList.Count;i++)
            {
                SelList[i].ItemName = CSqlParam.NormalizeItemName(tagsArr[i].Trim());                

                SelList[i].ItemOID = GetOIDFromTagname(SelList[i].ItemName);
            }
            return SelList;
        } // end ParseSelectList

        /// <summary>
        /// Processes the where statement of the SQL query string.  Splits each parameter into a CSqlParam.
        /// </summary>
        private List<CSqlParam> ParseWhereList(ref string csExpr)
        {
            List<CSqlParam> WhereList = new List<CSqlParam>();
            
            string csWhere = GetFields("WHERE",ref csExpr);
            if (csWhere == "") return WhereList;

            csWhere = csWhere.Replace(";", "");  // Remove semi-colon
            // Splits on any whitespace. "T.A = ::=x AND T.B > ::=y" gives 7 tokens and (7+1)/4 = 2
            // conditions, with "AND" as the fourth token of the first. A lone condition has 3
            // tokens and gives 1.
            string[] csArray = csWhere.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Integer division drops an incomplete trailing group; 5 tokens give (5+1)/4 = 1
            // condition.
            int numParams = (csArray.Length + 1) / 4;

            for (int i = 0; i < numParams; i++)  // [Field Name] [And/Or] [ST8DL_Value::=Var]
            {
                string csParam = csArray[i * 4] + " " + csArray[i * 4 + 1] + " " + csArray[i * 4 + 2];
                if (i < numParams - 1) csParam += " " + csArray[i * 4 + 3];  // Add OR/AND modifier (except for the last one)
                CSqlParam sp = new CSqlParam(SqlItemType.Where, csParam, i);
                WhereList.Add(sp);
            }

            // Get Item types and OIDs from Misc
            string[] tagsArr = _queryMisc.WhereNames.Split(',');
            // Positional from WhereNames, with the same length rule as SELECT; unlike SELECT
            // names, these are only trimmed and not passed through NormalizeItemName.
            for (int i = 0; i < WhereList.Count; i++)
            {
                WhereList[i].ItemName = tagsArr[i].Trim();

                WhereList[i].ItemOID = GetOIDFromTagname(WhereList[i].ItemName);
            }
            return WhereList;
        } // end ParseWhereList

        /// <summary>
        /// Processes the values statement of the SQL query string.  Splits each value into a CSqlParam.
        /// </summary>
        private List<CSqlParam> ParseValueList(ref string csExpr)
        {
            List<CSqlParam> ValList = new List<CSqlParam>();

            string csValues = GetFields("VALUES",ref csExpr);
            if (csValues == "") return ValList;

            // Every parenthesis is removed, including any inside a value, before splitting on
            // commas.
            csValues = csValues.Replace("(", "");  // Remove parentheses
            csValues = csValues.Replace(")", "");
            string[] csArray = csValues.Split(',');

            for (int i = 0; i < csArray.Length; i++)
            {
                CSqlParam sp = new CSqlParam(SqlItemType.Value, csArray[i], i);
                ValList.Add(sp);
            }

            foreach (CSqlParam sp in ValList) sp.ItemOID = GetOIDFromTagname(sp.ItemName); // Need to do this one at a time for insert statement
            return ValList;
        } // end ParseValueList

        /// <summary>
        /// Processes the set statement of the SQL query string.  Splits each parameter into a CSqlParam.
        /// </summary>
        private List<CSqlParam> ParseSetList(ref string csExpr)
        {
            List<CSqlParam> SetList = new List<CSqlParam>();
            string csSet = GetFields("SET",ref csExpr);
            if (csSet == "") return SetList;

            csSet = csSet.Replace(";", "");  // Remove semi-colon
            string[] csArray = csSet.Split(',');
            for (int i = 0; i < csArray.Length; i++)
            {
                CSqlParam sp = new CSqlParam(SqlItemType.Set, csArray[i],i);
                SetList.Add(sp);
            }

            foreach (CSqlParam sp in SetList) sp.ItemOID = GetOIDFromTagname(sp.ItemName);
            return SetList;
        } // end ParseSetList

        /// <summary>
        /// keyword is FROM for SELECT and DELETE and UPDATE for UPDATE; every entry gets
        /// SqlItemType.From either way.
        /// </summary>
        private List<CSqlParam> ParseTableList(ref string csExpr,string keyword)
        {
            List<CSqlParam> TabList = new List<CSqlParam>();
            string csTable = GetFields(keyword, ref csExpr);
            if (csTable == "") return TabList;

            string[] csArray = csTable.Split(',');
            for (int i = 0; i < csArray.Length; i++)
            {
                CSqlParam sp = new CSqlParam(SqlItemType.From, csArray[i],i);
                TabList.Add(sp);
            }
            return TabList;
        } // end ParseTableList

        private List<CSqlParam> ParseOrderList(ref string csExpr)
        {
            List<CSqlParam> OrdList = new List<CSqlParam>();
            // As a regex, "ORDER BY" matches only when a single space separates the two words.
            string csOrder = GetFields("ORDER BY",ref csExpr);
            if (csOrder == "") return OrdList;

            csOrder = csOrder.Replace(";", "");  // Remove semi-colon
            string[] csArray = csOrder.Split(',');
            for (int i = 0; i < csArray.Length; i++)
            {
                CSqlParam sp = new CSqlParam(SqlItemType.Order, csArray[i],i);
                OrdList.Add(sp);
            }
            return OrdList;
        } // end ParseOrderList

        /// <summary>
        /// Expects text such as "INSERT INTO tbl (a, b)" with VALUES already cut off. GetFields
        /// gives "tbl (a, b)", and dropping ")" gives "tbl (a, b". The '(' is at index 4, so
        /// tableData is "tbl", and "a, b" is split on commas.
        /// </summary>
        private List<CSqlParam> ParseIntoList(ref string csExpr)
        {
            List<CSqlParam> IntList = new List<CSqlParam>();
            string csInto = GetFields("INTO",ref csExpr);
            if (csInto == "") return IntList;

            csInto = csInto.Replace(")", "").Trim();  // Remove parentheses
            int index = csInto.IndexOf('(');
            // Stopping at index - 1 assumes one character, a space, between the name and '('. With
            // no '(' at all, index is -1 and Substring throws.
            string tableData = csInto.Substring(0, index - 1).Trim();
            string tableName = CSqlParam.NormalizeTableName(tableData);
            csInto = csInto.Substring(index + 1);
            if (csInto == "") return IntList;

            string[] csArray = csInto.Split(',');
            for (int i = 0; i < csArray.Length; i++)
            {
                CSqlParam sp = new CSqlParam(SqlItemType.Into, csArray[i].Trim(),i);
                // The check that each column belongs to the INTO table runs only in debug builds.
                Debug.Assert(sp.TableName.ToLower() == tableName.ToLower());
                IntList.Add(sp);
            }
            return IntList;
        } // end ParseIntoList

        // ---=== GetQueryString functions ===---

        /// <summary>
        /// Creates the function block expression based upon its attributes
        /// </summary>
        /// <returns>A string of its block expression</returns>
        public string GetBlockExpression()
        {
            // Produces "SQL($q,$f,$n,$s,$si,$wi)" from the HexValue of all six OID properties, in
            // that fixed order.
            StringBuilder sb = new StringBuilder();
            sb.Append("SQL($"+QueryOID.HexValue+",");
            sb.Append("$" + RetFlagOID.HexValue + ",");
            sb.Append("$" + RetNumberOID.HexValue + ",");
            sb.Append("$" + RetStringOID.HexValue + ",");
            sb.Append("$" + SelectIndexOID.HexValue + ",");
            sb.Append("$" + WhereIndexOID.HexValue + ")");
            return sb.ToString();
        } // end GetBlockExpression

        /// <summary>
        /// Creates the query string from its parameter lists.
        /// </summary>
        /// <returns></returns>
        public string GetQueryString()
        {
            StringBuilder sb = new StringBuilder();

            // FreeForm appends nothing, so the result is an empty string.
            switch (QueryType)
            {
                case SqlQueryType.Select:
                    GetSelectQuery(sb);
                    break;
                case SqlQueryType.Insert:
                    GetInsertQuery(sb);
                    break;
                case SqlQueryType.Update:
                    GetUpdateQuery(sb);
                    break;
                case SqlQueryType.Delete:
                    GetDeleteQuery(sb);
                    break;
                case SqlQueryType.FreeForm:
                    break;
            }
            return sb.ToString().Trim();
        } // end GetQueryString

        /// <summary>
        /// Each clause ends on a trailing space, and the final line overwrites it with ';'. For
        /// field "T.C", item "Tag1", table "T" and no WHERE: "SELECT T.C = ::=Tag1, " loses ", ",
        /// then "FROM T, " loses ", ", giving "SELECT T.C = ::=Tag1 FROM T;". The Length -= 2 steps
        /// assume both lists are non-empty.
        /// </summary>
        private void GetSelectQuery(StringBuilder sb)
        {
            sb.Append("SELECT ");
            foreach (CSqlParam sp in SelectList) sb.Append(sp.Field + " = " + TagID + sp.ItemName + ", ");

            sb.Length -= 2;
            sb.Append(" ");
            sb.Append("FROM ");
            foreach (CSqlParam sp in TableList) sb.Append(sp.TableName + ", ");

            sb.Length -= 2;
            sb.Append(" ");

            GetWhereClause(sb);
            GetOrderClause(sb);
            sb[sb.Length-1] = ';';
        } // end GetSelectQuery

        /// <summary>
        /// With columns a, b and items x, y this gives "INSERT INTO T (a, b) VALUES (::=x, ::=y);".
        /// </summary>
        private void GetInsertQuery(StringBuilder sb)
        {
            sb.Append("INSERT ");
            GetIntoClause(sb);
            GetValueClause(sb);
            sb[sb.Length-1] = ';';
        } // end GetInsertQuery

        private void GetUpdateQuery(StringBuilder sb)
        {
            // The table name comes from the first SET entry, not from TableList; the assert runs
            // only in debug builds.
            Debug.Assert(SetList.Count > 0);
            sb.Append("UPDATE " + SetList[0].TableName + " ");
            GetSetClause(sb);
            GetWhereClause(sb);
            sb[sb.Length-1] = ';';
        } // end GetUpdateQuery

        private void GetDeleteQuery(StringBuilder sb)
        {
            // Only the first table in TableList is written.
            Debug.Assert(TableList.Count > 0);
            sb.Append("DELETE FROM " + TableList[0].TableName + " ");
            if (WhereList.Count > 0) GetWhereClause(sb);
            sb[sb.Length-1] = ';';
        } // end GetDeleteQuery

        /// <summary>
        /// The operator and the AND/OR connector are both taken from sp.Modifier through its masks;
        /// a masked value missing from Modifier2String throws KeyNotFoundException. The connector
        /// follows every condition but the last, matching ParseWhereList.
        /// </summary>
        private void GetWhereClause(StringBuilder sb)
        {
            if (WhereList.Count == 0) return;

            sb.Append("WHERE ");

            for (int i = 0; i < WhereList.Count; i++)
            {
                CSqlParam sp = WhereList[i];
                sb.Append(sp.TableName + "." + sp.Column + " ");
                sb.Append(CSqlQuery.Modifier2String[sp.Modifier & SqlModifier.OperatorMask] + " ");
                sb.Append(TagID+sp.ItemName + " ");
                if (i < WhereList.Count - 1) sb.Append(CSqlQuery.Modifier2String[sp.Modifier & SqlModifier.AndOrMask] + " ");
            }
        } // end GetWhereClause

        private void GetOrderClause(StringBuilder sb)
        {
            if (OrderList.Count == 0) return;

            sb.Append("ORDER BY ");

            foreach (CSqlParam sp in OrderList)
            {
                // The column is qualified with its table name, and the masked modifier supplies
                // ASC or DESC.
                sb.Append(sp.TableName + "." + sp.Column + " ");
                sb.Append(CSqlQuery.Modifier2String[sp.Modifier & SqlModifier.OrderMask] + ", ");
            }
            sb.Length -= 2;
            sb.Append(" ");
        } // end GetOrderClause

        private void GetIntoClause(StringBuilder sb)
        {
            if (IntoList.Count == 0) return;

            // The table name comes from the first INTO entry; the columns are listed in list
            // order.
            sb.Append("INTO " + IntoList[0].TableName + " (");
            foreach (CSqlParam sp in IntoList)
            {
                sb.Append(sp.Column + ", ");
            }
            sb.Length -= 2;
            sb.Append(") ");
        } // end GetIntoClause

        private void GetValueClause(StringBuilder sb)
        {
            if (ValueList.Count == 0) return;

            // Values are written in list order only, so they line up with the INTO columns by
            // position.
            sb.Append("VALUES (");
            foreach (CSqlParam sp in ValueList)
            {
                sb.Append(TagID + sp.ItemName + ", ");
            }
            sb.Length -= 2;
            sb.Append(") ");
        } // end GetValueClause

        private void GetSetClause(StringBuilder sb)
        {
            if (SetList.Count == 0) return;

            sb.Append("SET ");
            foreach (CSqlParam sp in SetList)
            {
                sb.Append(sp.Column + " = " + TagID + sp.ItemName + ", ");
            }
            sb.Length -= 2;
            sb.Append(" ");
        } // end GetSetClause

        // ---=== Helper functions ===---

        private string GetFields(string csSearch,ref string csExpr)
        {
            // Only a whole word counts, so a name such as SETTINGS does not match SET.
            Match match = Regex.Match(csExpr, @"(?<!\w)" + csSearch + @"(?!\w)");
            int index = match.Success ? match.Index : -1;
            if (index < 0) return "";

            // Skips the keyword plus one separating character. For "SELECT a FROM t WHERE x =
            // ::=v", "WHERE" returns "x = ::=v" and leaves "SELECT a FROM t". Only the first
            // whole-word hit counts, and a keyword at the very end of the text makes Substring
            // throw.
            string csRetVal = csExpr.Substring(index + csSearch.Length + 1);
            csExpr = csExpr.Substring(0, index).Trim();
            return csRetVal;
        } // end GetFields

        #region Enumerator Dictionaries

        /// <summary>
        /// Lookups pass values already narrowed with a mask, so each key is a single modifier.
        /// </summary>
        public static Dictionary<SqlModifier, string> Modifier2String = new Dictionary<SqlModifier, string>
        {
            {SqlModifier.None,""},
            {SqlModifier.ASC,"ASC"},
            {SqlModifier.DESC,"DESC"},
            {SqlModifier.EQ,"="},
            {SqlModifier.NE,"<>"},
            {SqlModifier.LT,"<"},
            {SqlModifier.GT,">"},
            {SqlModifier.LTEQ,"<="},
            {SqlModifier.GTEQ,">="},
            {SqlModifier.LIKE,"LIKE"},
            {SqlModifier.AND,"AND"},
            {SqlModifier.OR,"OR"}
        };

        #endregion

    } // End of Class CSqlQuery
} // End of LANTALOR.Net.DataAccessLayer Namespace
