/*
 * Keeps an in-memory runtime SQL data set of query rows and their parameter rows, and writes it to
 * disk as indented XML. Open must run before the save, remove and update methods, since they all
 * use the data set it creates. UpdateQuery replaces one query's rows through RemoveQuery and then
 * saves the whole set, and Close saves it once more. The constructor hands the data works object
 * to SqlQuery and SqlParam as a static, so the last manager built sets it for all of them.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataWorks
{
	/// <summary>
	/// Summary description for CSqlManager.
	/// </summary>
	public class CSqlManager
	{
        private const int CurrentSqlSchema = 1; 
        private const string ItemTag = "::=";

		public CSqlManager(CDataWorks dataWorks)
		{
			SqlQuery.DataWorks = dataWorks;
			SqlParam.DataWorks = dataWorks;
		}

        /// <summary>
        /// True once Open has run; Close does not clear the data set, so this stays true
        /// afterwards.
        /// </summary>
        public bool IsOpen => _rtSqlDS != null;

        public void Open()
        {
            _rtSqlDS = new LantalorSqlDataSet();
            _rtSqlDS.Schema.AddSchemaRow(CurrentSqlSchema);
        }

        public void Close()
        {
            SaveRuntimeDataSet();
        }

        public void SaveRuntimeDataSet()
        {
            foreach (LantalorSqlDataSet.QueryRow queryRow in _rtSqlDS.Query)
            {
                string csQueryString = queryRow.QueryString;
                // Every "~_~" in a stored query string becomes a space before writing, and
                // AcceptChanges then commits these edits as current values.
                csQueryString = csQueryString.Replace("~_~", " ");
                queryRow.QueryString = csQueryString;
            }
            
            _rtSqlDS.AcceptChanges();

            // The runtime directory, project name and ".css" are joined directly, so RuntimeDir
            // must already end with a separator; FileMode.Create overwrites any earlier file.
            string csFileName = App.ProjInfo.RuntimeDir + App.ProjInfo.Name + ".css";
            FileStream fs = new FileStream(csFileName, FileMode.Create);
            XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.Unicode);
            xtw.Formatting = Formatting.Indented;
            xtw.Indentation = 1;
            xtw.IndentChar = '\t';
            _rtSqlDS.WriteXml(xtw);
            xtw.Close();
        }

        private void RemoveQuery(COID queryOID)
        {
            // Matches rows in both tables by the hex text of the query OID; AcceptChanges after
            // the deletes removes them outright instead of leaving them marked deleted.
            DataRow[] aDataRows = _rtSqlDS.Query.Select("QueryOID = '" + queryOID.HexValue + "'");
            foreach (DataRow row in aDataRows)
                row.Delete();

            DataRow[] aParamRows = _rtSqlDS.Param.Select("QueryOID = '" + queryOID.HexValue + "'");
            foreach (DataRow row in aParamRows)
                row.Delete();
            _rtSqlDS.AcceptChanges();
        }

        public void UpdateQuery(SqlQuery query, CRTID queryRTID, 
                                    CDataItem retFlag, CDataItem retNumber, CDataItem retString, 
                                    CDataItem selectIndex, CDataItem whereIndex)
        {
            // Removing first means a repeated update for the same query replaces its rows instead
            // of adding a second copy; below, an absent data item is stored as the RTID text "0".
            RemoveQuery(query.OID);

            LantalorSqlDataSet.QueryRow row = _rtSqlDS.Query.NewQueryRow();
            row.QueryOID = query.OID.HexValue;
            row.QueryName = query.Name;
            row.ConnectString = query.ConnectString;
            row.DSN = query.DSN;
            row.QueryString = query.GetQueryString(SqlQuery.StringOptions.ForRuntime);
            row.QueryRTID = queryRTID.HexValue;
            row.RetFlagRTID = retFlag == null ? "0" : retFlag.RTID.HexValue;
            row.RetNumberRTID = retNumber == null ? "0" : retNumber.RTID.HexValue;
            row.RetStringRTID = retString == null ? "0" : retString.RTID.HexValue;
            row.SelectIndexRTID = selectIndex == null ? "0" : selectIndex.RTID.HexValue;
            row.WhereIndexRTID = whereIndex == null ? "0" : whereIndex.RTID.HexValue;
            _rtSqlDS.Query.Rows.Add(row);

            foreach (SqlParam param in query.ParamList)
            {
                if (param.ItemRTID == null)
                    continue;

                LantalorSqlDataSet.ParamRow paramRow = _rtSqlDS.Param.NewParamRow();
                paramRow.QueryOID = param.QueryOID.HexValue;
                paramRow.Sequence = param.Sequence;
                paramRow.ItemType = (int)param.Type;
                paramRow.ItemName = ItemTag + param.ItemName;
                paramRow.ItemRTID = param.ItemRTID.HexValue;
                _rtSqlDS.Param.Rows.Add(paramRow);
            }
            _rtSqlDS.AcceptChanges();

            SaveRuntimeDataSet();
        }

        private LantalorSqlDataSet _rtSqlDS;
	}
}
