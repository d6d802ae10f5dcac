/*
 * Holds one SQL query bound to a data item and converts it between statement text and a list of
 * SqlParam entries. UpdateFromAuxInfo splits a five-line block (name, connect string, DSN, select
 * type, statement) and hands the statement to ParseSqlStatement. ParseSqlStatement normalizes
 * keywords and whitespace, then cuts clauses off the end of the text one by one into ParamList.
 * GetQueryString rebuilds statement text from ParamList, and GetAuxInfo writes the same five lines
 * back, so the two form a round trip. All instances share the static DataWorks, which must be set
 * before construction.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataWorks
{
    public class SqlQuery
    {
        /// <summary>
        /// Written before item names in the display and runtime text ("::=" + ItemName);
        /// ParseSqlStatement strips every occurrence and records whether any were present in
        /// AuxInfoUpdated.
        /// </summary>
        const string TagID = "::=";

        /// <summary>
        /// Shared by every instance; each constructor copies it into SqlParam.DataWorks, and the
        /// OID constructor calls FindByOID on it, so it must be assigned first.
        /// </summary>
        public static CDataWorks DataWorks;
        public static LantalorDataSet LantalorDS;

        /// <summary>
        /// ForExpression writes "$" + hex OID item markers; ForDisplay and ForRuntime take the same
        /// other branch in every builder, writing "::=" + ItemName instead, or the bare field in
        /// the SELECT column list.
        /// </summary>
        public enum StringOptions
        {
            ForDisplay,
            ForExpression,
            ForRuntime,
        }

        #region Privates

        private COID _queryOID;
        private string _queryName;
        private string _connectString;
        private string _dsn;
        private SqlQueryType _queryType;
        private SqlSelectType _selectType;

        CDataItem _queryDI = null;
        #endregion

        #region Publics

        public string Provider;
        public COID OID { get { return _queryOID; } }
        public string Name { get { return _queryName; } set { _queryName = value; } }

        public string ConnectString
        {
            get { return _connectString; }
            set { _connectString = value; }
        }
        public string DSN { get { return _dsn; } }

        public SqlQueryType QueryType
        {
            get { return _queryType; }
            // Changing the type drops all params. ParseSqlStatement and ClearQuery assign the
            // field directly and so bypass this clearing.
            set
            {
                _queryType = value;
                ParamList.Clear();
            }
        }
        public SqlSelectType SelectType { get { return _selectType; } set { _selectType = value; } }

        /// <summary>
        /// True when the last parsed statement contained TagID markers, meaning it was in the
        /// display/runtime form rather than the $-marker form.
        /// </summary>
        public bool AuxInfoUpdated { get; private set; }
        public string ValidateMessage { get; private set; }
        public Severity ValidateSeverity { get; private set; }

        /// <summary>
        /// Holds entries of every clause kind, told apart by Type and ordered by Sequence within a
        /// kind. The INSERT and UPDATE builders and Validate read their columns from Select-type
        /// entries.
        /// </summary>
        public List<SqlParam> ParamList { get; } = new List<SqlParam>();

        /// <summary>
        /// Maps modifier values to SQL text. The WHERE and ORDER BY builders index it with a masked
        /// Modifier, so the masked value must equal exactly one key or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<SqlModifier, string> Modifier2String = new Dictionary<SqlModifier, string>()
         {
            { SqlModifier.None,  "" },
            { SqlModifier.ASC,   "ASC" },
            { SqlModifier.DESC,  "DESC" },
            { SqlModifier.EQ,    "=" },
            { SqlModifier.NE,   "<>" },
            { SqlModifier.LT,    "<" },
            { SqlModifier.GT,    ">" },
            { SqlModifier.LTEQ,   "<=" },
            { SqlModifier.GTEQ,   ">=" },
            { SqlModifier.LIKE,  "LIKE" },
            { SqlModifier.AND,   "AND" },
            { SqlModifier.OR,    "OR" },
         };

        #endregion

        /// <summary>
        /// Only passes the shared DataWorks on; name, connection and params stay empty until set or
        /// parsed.
        /// </summary>
        public SqlQuery()
        {
            SqlParam.DataWorks = DataWorks;
        }

        /// <summary>
        /// _queryOID is set before parsing because ParseSqlStatement stamps it onto every new
        /// param.
        /// </summary>
        public SqlQuery(COID queryOID, string auxInfo)
        {
            SqlParam.DataWorks = DataWorks;

            _queryOID = queryOID;
            _queryDI = DataWorks.FindByOID(_queryOID);          // get the DataItem

            UpdateFromAuxInfo(auxInfo);
        }

        /// <summary>
        /// Expects at least five '\n'-separated lines: name, connect string, DSN, select type name
        /// and statement; lines past the fifth are ignored. With fewer lines every field is reset
        /// and the param list emptied. Provider becomes the connect string up to its first ';'
        /// ("A=1;B=2" gives "A=1") and is changed only when the connect string is non-empty.
        /// </summary>
        public void UpdateFromAuxInfo(string auxInfo)
        {
            string[] parts = auxInfo.Split('\n');
            if (parts.Length >= 5)
            {
                _queryName = parts[0].Trim();
                _connectString = parts[1].Trim();
                _dsn = parts[2].Trim();
                // The line must name a SqlSelectType member, as GetAuxInfo writes it, or
                // Enum.Parse throws.
                _selectType = (SqlSelectType)Enum.Parse(typeof(SqlSelectType), parts[3]);
                string statement = parts[4].Trim();
                if (_connectString != "")
                    Provider = _connectString.Contains(';') ? _connectString.Substring(0, _connectString.IndexOf(';')) : _connectString;

                ParseSqlStatement(statement);
            }
            else
            {
                _queryName = "";
                _connectString = "";
                _dsn = "";
                _selectType = SqlSelectType.Single;
                string statement = "";

                ParseSqlStatement(statement);
            }
        }

        /// <summary>
        /// Inverse of UpdateFromAuxInfo: the statement line is regenerated from ParamList in
        /// ForExpression form, so item references are stored as $-markers rather than as the text
        /// originally parsed.
        /// </summary>
        public string GetAuxInfo()
        {
            string queryString = GetQueryString(StringOptions.ForExpression);
            return _queryName + "\n" +
                   _connectString + "\n" +
                   _dsn + "\n" +
                   _selectType.ToString() + "\n" +
                   queryString;
         }

        /// <summary>
        /// The statement must begin with SELECT, INSERT, UPDATE or DELETE once keywords are
        /// uppercased; otherwise _queryType keeps its previous value and that type's parsers run.
        /// Clauses are cut from the end of the text backwards, each parser shortening csExpr, so a
        /// later clause must be removed before an earlier one is read.
        /// </summary>
        public void ParseSqlStatement(string queryString)
        {
            ParamList.Clear();
            if (queryString == "")
                return;

            List<SqlParam> columnList = new List<SqlParam>();
            List<SqlParam> whereList  = new List<SqlParam>();
            List<SqlParam> orderList  = new List<SqlParam>();
            List<SqlParam> fromList   = new List<SqlParam>();

            // Needed before any clause search, because FindKeyword matches case-sensitively.
            queryString = ChangeAllKeywordsToUpperCase(queryString);

            // embedded blank space(s) in table name can confuse the parser so change the spaces to underscores
            queryString = NormalizeTableNames(queryString);

            // Tabs and line breaks become spaces and runs of spaces are collapsed, so the WHERE
            // split sees single spaces only.
            queryString = queryString.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
            while (queryString.Contains("  "))
                queryString = queryString.Replace("  ", " ");           // make sure all single spaces b/w fields

            if (queryString.StartsWith("SELECT"))
                _queryType = SqlQueryType.Select;
            else if (queryString.StartsWith("INSERT"))
                _queryType = SqlQueryType.Insert;
            else if (queryString.StartsWith("UPDATE"))
                _queryType = SqlQueryType.Update;
            else if (queryString.StartsWith("DELETE"))
                _queryType = SqlQueryType.Delete;

            string csExpr = queryString.Trim();
            if (csExpr[csExpr.Length - 1] == ';')           // remove a trailing ';' if any
                csExpr = csExpr.Substring(0, csExpr.Length - 1).Trim();

            // Tested before the tags are removed on the next step.
            AuxInfoUpdated = csExpr.Contains(TagID);

            csExpr = csExpr.Replace(TagID, "");             // remove the ParamIDTags from the string

            switch (_queryType)
            {
                // E.g. "SELECT a FROM t WHERE a = 1 ORDER BY a": ORDER BY takes "a" and leaves
                // "SELECT a FROM t WHERE a = 1"; then WHERE takes "a = 1", FROM takes "t" and
                // SELECT takes "a".
                case SqlQueryType.Select:
                    orderList = ParseOrderClause(ref csExpr);
                    whereList = ParseWhereClause(ref csExpr);
                    fromList = ParseFromClause(ref csExpr);
                    columnList = ParseSelectClause(ref csExpr);
                    break;

                // VALUES is cut first, leaving "INSERT INTO t (a, b)" for ParseIntoClause.
                case SqlQueryType.Insert:
                    List<SqlParam> valueList = ParseValueClause(ref csExpr);
                    List<SqlParam> intoList = ParseIntoClause(ref csExpr);

                    // INSERT columns and values are paired by position, so pairs are made only
                    // when both lists are the same length.
                    Debug.Assert(valueList.Count == intoList.Count);

                    if (valueList.Count == intoList.Count)
                        for (int i = 0; i < valueList.Count; i++)
                            columnList.Add(new SqlParam(valueList[i], intoList[i]));
                    break;

                case SqlQueryType.Update:
                    // WHERE is removed first so the SET text ends at the last assignment.
                    whereList = ParseWhereClause(ref csExpr);
                    columnList = ParseSetClause(ref csExpr);
                    break;

                case SqlQueryType.Delete:
                    // WHERE is removed first so the FROM text holds only table names.
                    whereList = ParseWhereClause(ref csExpr);
                    fromList = ParseFromClause(ref csExpr);
                    break;

                case SqlQueryType.FreeForm:
                    break;
            }

            // Parsed params replace those of an earlier parse, cleared on entry.
            ParamList.AddRange(columnList);
            ParamList.AddRange(whereList);
            ParamList.AddRange(orderList);
            ParamList.AddRange(fromList);

            // Stamps every param with the owning query's OID.
            foreach (SqlParam param in ParamList)
                param.QueryOID = _queryOID;

            // just for debuggimg purpose
            csExpr = GetQueryString(StringOptions.ForExpression);
        }

        /// <summary>
        /// For each keyword, finds its first case-insensitive match. If that spelling differs from
        /// the keyword, every occurrence of that exact spelling is replaced with the uppercase
        /// keyword. E.g. "select a from t" becomes "SELECT a FROM t". Other spellings of the same
        /// keyword elsewhere in the text are left unchanged.
        /// </summary>
        private static string ChangeAllKeywordsToUpperCase(string queryString)
        {
            List<string> keywordList = new List<string>
            {
                "SELECT ", "INSERT ", "UPDATE ", "DELETE ", " FROM ", " WHERE ",
                " ORDER BY ", " INTO ", " VALUES ", " SET ", " ASC", " DESC",
                " AND ", " OR ",
            };
            foreach (string keyword in keywordList)             // take care of the typos too
            {
                string uc = queryString.ToUpper();
                int index = uc.IndexOf(keyword);
                if (index >= 0)
                {
                    string result = queryString.Substring(index, keyword.Length);
                    if (result == keyword)                  // no need to change the case
                        continue;
                    queryString = queryString.Replace(result, keyword);
                }
            }
            return queryString;
        }

        /// <summary>
        /// Rewrites spaces inside each [..] name to "~_~" so the space-based WHERE split keeps the
        /// name whole: "SELECT [My Tab].a" becomes "SELECT [My~_~Tab].a". Each '[' must be followed
        /// by a ']'. The name's text is replaced throughout the prefix ending at its ']', not only
        /// inside the brackets.
        /// </summary>
        private static string NormalizeTableNames(string queryString)
        {
            if (!queryString.Contains('['))
                return queryString;

            string qs = queryString;
            StringBuilder sb = new StringBuilder();

            while (qs.Contains('['))
            {
                int leftBracket = qs.IndexOf('[');              // assume exprStr is a valid SQL statement
                int rightBracket = qs.IndexOf(']');
                string table = qs.Substring(leftBracket + 1, rightBracket - leftBracket - 1);
                string newTable = qs.Substring(0, rightBracket + 1);
                qs = qs.Substring(rightBracket + 1);
                string table_ = table.Replace(" ", "~_~");
                newTable = newTable.Replace(table, table_);
                sb.Append(newTable);
            }
            sb.Append(qs);      // add in the tail end

            return sb.ToString();
        }

        /// <summary>
        /// Columns are split at commas without trimming, so all but the first keep a leading space;
        /// Sequence counts from 1 in statement order.
        /// </summary>
        private static List<SqlParam> ParseSelectClause(ref string csExpr)
        {
            List<SqlParam> columnList = new List<SqlParam>();

            string columnStr = ParseFields("SELECT", ref csExpr);
            if (columnStr == "")
                return columnList;

            string[] columns = columnStr.Split(',');
            for (int i = 0; i < columns.Length; i++)
            {
                string column = columns[i];

                SqlParam param = new SqlParam(SqlItemType.Select, i+1, column);
                columnList.Add(param);
            }
            return columnList;
        }

        /// <summary>
        /// Drops every parenthesis before splitting, so "($1, $2)" yields "$1" and " $2"; values
        /// are not trimmed.
        /// </summary>
        private static List<SqlParam> ParseValueClause(ref string csExpr)
        {
            List<SqlParam> valueList = new List<SqlParam>();

            string valueStr = ParseFields("VALUES", ref csExpr);
            if (valueStr == "")
                return valueList;

            valueStr = valueStr.Replace("(", "");
            valueStr = valueStr.Replace(")", "");
            string[] values = valueStr.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                SqlParam param = new SqlParam(SqlItemType.Value, i+1, values[i]);
                valueList.Add(param);
            }
            return valueList;
        }

        /// <summary>
        /// Takes the first word after UPDATE as the table and prefixes it to each assignment.
        /// "UPDATE t SET a = $1, b = $2" yields "t.a = $1" and "t.b = $2", stored as Select-type
        /// entries that GetSetClause reads back. Text after UPDATE with no space in it makes
        /// IndexOf return -1 and Substring throw.
        /// </summary>
        private static List<SqlParam> ParseSetClause(ref string csExpr)
        {
            List<SqlParam> setList = new List<SqlParam>();

            Debug.Assert(csExpr.StartsWith("UPDATE"));
            csExpr = csExpr.Substring("UPDATE".Length);
            csExpr = csExpr.Trim();
            if (csExpr == "")
                return setList;

            string table = csExpr.Substring(0, csExpr.IndexOf(' '));                        // get the first string of csExpr

            string updateStr = ParseFields("SET", ref csExpr);
            if (updateStr == "")
                return setList;

            string[] fields = updateStr.Split(',');
            for (int i = 0; i < fields.Length; i++)
            {
                string field = table + "." + fields[i].Trim();
                SqlParam param = new SqlParam(SqlItemType.Select, i + 1, field);
                setList.Add(param);
            }
            return setList;
        }

        /// <summary>
        /// Splits at single spaces and takes four words per condition: field, operator, value,
        /// connector. "a = 1 AND b &gt; 2" gives "a = 1 AND" (Sequence 1) and "b &gt; 2 AND"
        /// (Sequence 2), the last condition getting AND by default. Each condition must be three
        /// space-free words; a final group shorter than three words throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static List<SqlParam> ParseWhereClause(ref string csExpr)
        {
            List<SqlParam> whereList = new List<SqlParam>();

            string whereStr = ParseFields("WHERE", ref csExpr);
            if (whereStr == "")
                return whereList;

            string[] fields = whereStr.Split(' ');                              // split at blank space

            int fldLen = fields.Length;
            for (int i = 0; i < fldLen; i += 4)                                 // 4 words per segment
            {
                string whereClause = fields[i] + " " + fields[i + 1] + " " + fields[i + 2];

                if (fldLen - i >= 4)
                    whereClause += " " + fields[i + 3];
                else                                                            // the default connector AND
                    whereClause += " " + "AND";

                SqlParam param = new SqlParam(SqlItemType.Where, i / 4 + 1, whereClause);
                whereList.Add(param);
            }
            return whereList;
        }

        /// <summary>
        /// Strips ';' and trims each comma-separated item; an item keeps any ASC or DESC word that
        /// follows its column.
        /// </summary>
        private static List<SqlParam> ParseOrderClause(ref string csExpr)
        {
            List<SqlParam> orderList = new List<SqlParam>();

            string orderStr = ParseFields("ORDER BY", ref csExpr);
            if (orderStr == "")
                return orderList;

            orderStr = orderStr.Replace(";", "");                                       // just in case

            string[] orders = orderStr.Split(',');
            for (int i = 0; i < orders.Length; i++)
            {
                SqlParam param = new SqlParam(SqlItemType.Order, i+1, orders[i].Trim());
                orderList.Add(param);
            }
            return orderList;
        }

        /// <summary>
        /// Table names are split at commas without trimming.
        /// </summary>
        private static List<SqlParam> ParseFromClause(ref string csExpr)
        {
            List<SqlParam> tableList = new List<SqlParam>();

            string fromStr = ParseFields("FROM", ref csExpr);
            if (fromStr == "")
                return tableList;

            string[] fromStrs = fromStr.Split(',');
            for (int i = 0; i < fromStrs.Length; i++)                                   // take care of multiple tables
            {
                SqlParam param = new SqlParam(SqlItemType.From, i + 1, fromStrs[i]);
                tableList.Add(param);
            }
            return tableList;
        }

        /// <summary>
        /// Input is the text after INTO once VALUES was cut. "t (a, b)" becomes "t (a, b", giving
        /// table "t" and trimmed columns "a" and "b", each tagged with Table "t".
        /// </summary>
        private static List<SqlParam> ParseIntoClause(ref string csExpr)
        {
            List<SqlParam> columnList = new List<SqlParam>();

			string columnStr = ParseFields("INTO", ref csExpr);

            if (columnStr == "")
                return columnList;

            // Removes every ')' and splits off the table name before the first '('; with no '('
            // there is no column list and no columns are returned.
            columnStr = columnStr.Replace(")", "").Trim();
            int index = columnStr.IndexOf('(');
            if (index < 0) return columnList;
            string table = columnStr.Substring(0, index).Trim();

            columnStr = columnStr.Substring(index+1);
            if (columnStr == "") return columnList;

            string[] columns = columnStr.Split(',');
            for (int i = 0; i < columns.Length; i++)
            {
                SqlParam param = new SqlParam(SqlItemType.Into, i+1, columns[i].Trim());
                param.Table = table;
				columnList.Add(param);
            }
            return columnList;
        }

        /// <summary>
        /// Returns everything after the first whole-word occurrence of csSearch, skipping the keyword and one
        /// following space, and truncates csExpr to the trimmed text before it. Example: "SELECT a
        /// FROM t" with "FROM" returns "t" and leaves "SELECT a". Returns "" with csExpr untouched
        /// when the keyword is absent.
        /// </summary>
        private static string ParseFields(string csSearch, ref string csExpr)
        {
            int index = FindKeyword(csExpr, csSearch);
            if (index < 0)
                return "";

            // A keyword at the very end of the text leaves nothing after it, and this Substring
            // throws ArgumentOutOfRangeException.
            string result = csExpr.Substring(index + csSearch.Length + 1);      // query parameter formats
            csExpr = csExpr.Substring(0, index).Trim();
            return result;
        }

        /// <summary>
        /// Returns the first occurrence of csSearch not inside a longer word, where letters, digits
        /// and '_' count as word characters. E.g. "FROM" in "FROMDATE FROM t" is skipped at 0 and
        /// found at 9. Returns -1 when no occurrence qualifies.
        /// </summary>
        private static int FindKeyword(string csExpr, string csSearch)
        {
            int index = csExpr.IndexOf(csSearch);
            while (index >= 0)
            {
                int end = index + csSearch.Length;
                bool before = index == 0 || !(char.IsLetterOrDigit(csExpr[index - 1]) || csExpr[index - 1] == '_');
                bool after = end >= csExpr.Length || !(char.IsLetterOrDigit(csExpr[end]) || csExpr[end] == '_');
                if (before && after)
                    return index;
                index = csExpr.IndexOf(csSearch, index + 1);
            }
            return -1;
        }

        /// <summary>
        /// Leaves ValidateMessage empty when no problem is found; severity is Error in Build mode
        /// and Warning otherwise. SELECT, INSERT and UPDATE all need Select-type entries because
        /// their columns are kept there. DELETE needs a From entry, and FreeForm is not checked.
        /// </summary>
        public void Validate(ValidateMode mode)
        {
            ValidateMessage = "";

            switch (QueryType)
            {
                case SqlQueryType.None:
                    ValidateMessage = "No query type selected.";
                    ValidateSeverity = (mode == ValidateMode.Build) ? Severity.Error : Severity.Warning;
                    break;
                case SqlQueryType.Select:
                case SqlQueryType.Insert:
                case SqlQueryType.Update:
                    if (GetParams(SqlItemType.Select).Count == 0)
                    {
                        ValidateSeverity = (mode == ValidateMode.Build) ? Severity.Error : Severity.Warning;
                        ValidateMessage = "No fields are selected in the " + QueryType.ToString().ToUpper() + " query.";
                    }
                    break;
                case SqlQueryType.Delete:
                    if (GetParams(SqlItemType.From).Count == 0)
                    {
                        ValidateSeverity = (mode == ValidateMode.Build) ? Severity.Error : Severity.Warning;
                        ValidateMessage = "No table is selected in the DELETE query.";
                    }
                    break;
            }

            // A param whose item was deleted in IOView names its field.
            SqlParam lost = ParamList.Find(o => o.ItemOID?.IsEmpty == false && DataWorks.FindByOID(o.ItemOID) == null);
            // Checked last, so a missing item's message replaces any message set by the switch;
            // only params with a non-empty ItemOID are looked up.
            if (lost != null)
            {
                ValidateSeverity = (mode == ValidateMode.Build) ? Severity.Error : Severity.Warning;
                ValidateMessage = "The data item of " + lost.Field + " no longer exists.";
            }
        }

        /// <summary>
        /// Puts each ';'-separated part on its own line: "A=1;B=2" becomes "A=1;", then a new line
        /// with "  B=2".
        /// </summary>
        public string GetConnectDisplayString()
        {
            return string.Join(";" + Environment.NewLine + "  ", _connectString.Split(new char[] { ';' }));
        }

        /// <summary>
        /// Retrieve parameters from ParamList by type.  The returned list
        /// will be sorted in the order specifed in the query.
        /// </summary>
        public List<SqlParam> GetParams(SqlItemType type)
        {
            List<SqlParam> paramList = ParamList.FindAll(o => { return o.Type == type; });
            // Sequence is 1-based within each clause, as the parsers assign it.
            paramList.Sort((o1, o2) => o1.Sequence.CompareTo(o2.Sequence));
            return paramList;
        }

        /// <summary>
        /// Replaces all params in the same clause order ParseSqlStatement uses; this method does
        /// not set QueryOID on the new entries.
        /// </summary>
        public void UpdateParams(List<SqlParam> mappingList, List<SqlParam> whereList,
                                            List<SqlParam> orderList, List<SqlParam> fromList)
        {
            ParamList.Clear();
            ParamList.AddRange(mappingList);
            ParamList.AddRange(whereList);
            ParamList.AddRange(orderList);
            ParamList.AddRange(fromList);
        }

        public List<string> GetReferencedTables()
        {
            // Collects the distinct Table values of all params, in first-seen order.
            List<string> tableList = new List<string>();
            foreach (SqlParam param in ParamList)
            {
                if (!tableList.Contains(param.Table))
                    tableList.Add(param.Table);
            }
            return tableList;
        }

        /// <summary>
        /// Used to delete a param from the param list.
        /// </summary>
        public void DeleteParam(SqlParam param)
        {
            ParamList.Remove(param);
        }

        /// <summary>
        /// Used to clear all the params in the object and reset the query to a scalar SELECT.
        /// </summary>
        public void ClearQuery()
        {
            ParamList.Clear();

            // Assigned directly, since the QueryType setter would clear ParamList a second time.
            _queryType = SqlQueryType.Select;
            _selectType = SqlSelectType.Single;
        }

        public void GenerateXRef(CXref xref)
        {
            // Adds one xref record per param whose ItemOID differs from COID.EmptyOID, linking
            // this query to that item; repeated items are not filtered.
            foreach (SqlParam param in ParamList)
            {
                if (param.ItemOID != COID.EmptyOID)
                    xref.AddDataSetRecord(_queryOID, param.ItemOID);
            }
        }

        public void Delete()
        {
            ParamList.Clear();
        }

        public void UpdateRTIDs(CDataWorks dataWorks)
        {
            foreach (SqlParam param in ParamList)
                param.UpdateRTID(dataWorks);
        }

        /// <summary>
        /// Builders leave a trailing space, which becomes the terminating ';'. An empty result (no
        /// SELECT columns, or FreeForm) stays empty. A ForExpression SELECT reads like "SELECT f1 =
        /// $X, f2 = $Y FROM t WHERE t.c = $Z;".
        /// </summary>
        public string GetQueryString(StringOptions options)
        {
            StringBuilder sb = new StringBuilder();

            switch (_queryType)
            {
                case SqlQueryType.Select:
                    GetSelectQuery(sb, options);
                    break;
                case SqlQueryType.Insert:
                    GetInsertQuery(sb, options);
                    break;
                case SqlQueryType.Update:
                    GetUpdateQuery(sb, options);
                    break;
                case SqlQueryType.Delete:
                    GetDeleteQuery(sb, options);
                    break;
                case SqlQueryType.FreeForm:
                    break;
            }

            if (sb.Length > 0)
                sb[sb.Length - 1] = ';';
            return sb.ToString();
        }

        private string GetItemString(SqlParam param)
        {
            // The $-prefixed hex OID is the item marker written into ForExpression text.
            return "$" + param.ItemOID.HexValue;
        }

        /// <summary>
        /// Each "sb.Length -= 2" drops the ", " left after a list. The FROM list holds the distinct
        /// tables of the selected columns only.
        /// </summary>
        private void GetSelectQuery(StringBuilder sb, StringOptions options)
        {
            List<SqlParam> columnList = ParamList.FindAll(o => { return o.Type == SqlItemType.Select; });
            if (columnList.Count == 0)
                return;

            sb.Append("SELECT ");

            foreach (SqlParam param in columnList)
            {
                if (options == StringOptions.ForExpression)
                    sb.Append(param.Field + " = " + GetItemString(param) + ", ");
                else
                    sb.Append(param.Field + ", ");
            }
            sb.Length -= 2;
            sb.Append(" ");

            List<string> tableList = GetTableList(columnList);
            sb.Append("FROM ");
            foreach (string table in tableList)
                sb.Append(table + ", ");

            sb.Length -= 2;
            sb.Append(" ");

            GetWhereClause(sb, options);
            GetOrderClause(sb);
            sb[sb.Length - 1] = ';';
        }

        private void GetInsertQuery(StringBuilder sb, StringOptions options)
        {
            sb.Append("INSERT ");
            GetIntoClause(sb);
            GetValueClause(sb, options);
            sb[sb.Length - 1] = ';';
        }

        private void GetUpdateQuery(StringBuilder sb, StringOptions options)
        {
            sb.Append("UPDATE ");
            GetSetClause(sb, options);
            GetWhereClause(sb, options);
            sb[sb.Length - 1] = ';';
        }

        /// <summary>
        /// Emits only the first From entry's table; with no From entries, GetQueryString turns the
        /// lone "DELETE " into "DELETE;".
        /// </summary>
        private void GetDeleteQuery(StringBuilder sb, StringOptions options)
        {
            sb.Append("DELETE ");

            List<SqlParam> tableList = ParamList.FindAll(o => { return o.Type == SqlItemType.From; });
            if (tableList.Count == 0)
                return;

            sb.Append("FROM " + tableList[0].Table + " ");  // There should be only one table when it's a delete query

            GetWhereClause(sb, options);
            sb[sb.Length - 1] = ';';
        }

        /// <summary>
        /// Each condition is rendered from Table, Column and the comparison bits of Modifier. A
        /// condition's AND/OR bits join it to the next one, so the last condition's connector is
        /// never written. E.g. a param holding EQ and AND, then one holding GT, give "WHERE t.a =
        /// $X AND t.b &gt; $Y ".
        /// </summary>
        private void GetWhereClause(StringBuilder sb, StringOptions options)
        {
            List<SqlParam> whereList = ParamList.FindAll(o => { return o.Type == SqlItemType.Where; });
            if (whereList.Count == 0)
                return;

            sb.Append("WHERE ");

            for (int i = 0; i < whereList.Count; i++)
            {
                SqlParam param = whereList[i];

                sb.Append(param.Table + "." + param.Column + " ");
                sb.Append(Modifier2String[param.Modifier & (SqlModifier.EQ | SqlModifier.NE | SqlModifier.LT | SqlModifier.GT | SqlModifier.LTEQ | SqlModifier.GTEQ | SqlModifier.LIKE)] + " ");

                if (options == StringOptions.ForExpression)
                    sb.Append(GetItemString(param) + " ");
                else
                    sb.Append(TagID + param.ItemName + " ");

                if (i < whereList.Count - 1)
                    sb.Append(Modifier2String[param.Modifier & (SqlModifier.AND | SqlModifier.OR)] + " ");
            }
        }

        /// <summary>
        /// Each entry is "Table.Column" followed by the ASC/DESC text of its masked modifier,
        /// comma-separated.
        /// </summary>
        private void GetOrderClause(StringBuilder sb)
        {
            List<SqlParam> orderList = ParamList.FindAll(o => { return o.Type == SqlItemType.Order; });
            if (orderList.Count == 0)
                return;

            sb.Append("ORDER BY ");
            foreach (SqlParam param in orderList)
            {
                sb.Append(param.Table + "." + param.Column + " ");
                sb.Append(Modifier2String[param.Modifier & (SqlModifier.ASC | SqlModifier.DESC)] + ", ");
            }
            sb.Length -= 2;
            sb.Append(" ");
        }

        /// <summary>
        /// Uses the first column's Table for the whole list, giving e.g. "INTO t (a, b) ".
        /// </summary>
        private void GetIntoClause(StringBuilder sb)
        {
            List<SqlParam> columnList = ParamList.FindAll(o => { return o.Type == SqlItemType.Select; });
            if (columnList.Count == 0)
                return;

            sb.Append("INTO " + columnList[0].Table + " (");
            foreach (SqlParam param in columnList)
            {
                sb.Append(param.Column + ", ");
            }
            sb.Length -= 2;
            sb.Append(") ");
        }

        /// <summary>
        /// Walks the same Select-type entries in the same order as GetIntoClause, so columns and
        /// values line up: "VALUES ($X, $Y) " in ForExpression form.
        /// </summary>
        private void GetValueClause(StringBuilder sb, StringOptions options)
        {
            List<SqlParam> columnList = ParamList.FindAll(o => { return o.Type == SqlItemType.Select; });
            if (columnList.Count == 0)
                return;

            sb.Append("VALUES (");

            foreach (SqlParam param in columnList)
            {
                if (options == StringOptions.ForExpression)
                    sb.Append(GetItemString(param) + ", ");
                else
                    sb.Append(TagID + param.ItemName + ", ");
            }
            sb.Length -= 2;
            sb.Append(") ");
        }

        /// <summary>
        /// Writes e.g. "t SET a = $X, b = $Y " using the first column's table.
        /// </summary>
        private void GetSetClause(StringBuilder sb, StringOptions options)
        {
            List<SqlParam> columnList = ParamList.FindAll(o => { return o.Type == SqlItemType.Select; });
            if (columnList.Count == 0)
                return;

            sb.Append(columnList[0].Table + " SET ");

            foreach (SqlParam param in columnList)
            {
                if (options == StringOptions.ForExpression)
                    sb.Append(param.Column + " = " + GetItemString(param) + ", ");
                else
                    sb.Append(param.Column + " = " + TagID + param.ItemName + ", ");
            }
            sb.Length -= 2;
            sb.Append(" ");
        }

        private static List<string> GetTableList(List<SqlParam> paramList)
        {
            // Distinct table names in first-seen order.
            List<string> tableList = new List<string>();
            foreach (SqlParam param in paramList)
            {
                if (!tableList.Contains(param.Table))
                    tableList.Add(param.Table);
            }
            return tableList;
        }

        public void Dump()
        {
        }
    }
}
