/*
 * Runs configured SQL statements on demand for a data table, with one polling thread per SqlQuery
 * trigger item. Main counts the trigger items and starts a thread for each. It then waits scan
 * after scan until the data table stops being valid, and clears the shared _isValid flag so the
 * threads leave their loops. Each thread moves its trigger through the SqlTriggerType handshake: a
 * request raises the block's return flag and marks the query in process, and on the following pass
 * DoQuery runs it and marks it complete. DoQuery picks OLE DB, MySQL or ODBC from the connection
 * string, substitutes live item values into the text with ParameterizeQuery, and writes result
 * columns, row counts and status text back to data items through SaveResultValue and
 * ClearResultValues.
 */
using System;
using LantalorDataTable;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataTables;
using System.Data.Odbc;

namespace melriVik
{
	public class melriVik
	{
		/// <summary>
		/// Values of a SqlQuery item that form the handshake with whatever requests a query. Only 1
		/// starts work here, and this code writes only 2 and 3. States 0 and 3 are left alone, so
		/// the item stays at 3 until another writer changes it.
		/// </summary>
		public enum SqlTriggerType
		{
			InactiveQuery = 0,//                  Query that is either complete or waiting to start
			RequestToExecuteQuery = 1,//          Waiting to start query
			QueryInProcess = 2,//                 Query executing
			QueryIsComplete = 3//                 Query completed
		 };

		/// <summary>
		/// Carries the trigger index into ExecuteSql, since a parameterized thread start hands over
		/// a single object.
		/// </summary>
		class SqlParam
		{
			public int SqlNumber { get; set; }

			public SqlParam(int sql)
			{
				SqlNumber = sql;
			}
		}

		/// <summary>
		/// Shared run flag read by every query thread. Main sets it false only after the data table
		/// reports invalid, and each thread then exits once it finishes its current pass.
		/// </summary>
		private static bool _isValid;
		/// <summary>
		/// One log shared by Main and all query threads, so each entry carries the thread name as a
		/// prefix.
		/// </summary>
		public static EventLog _eventLog;
		/// <summary>
		/// Configuration read by all threads: SqlDataBlocks is keyed by trigger number and
		/// SqlParamBlocks by query OID.
		/// </summary>
		private static SqlData _sqlData;

		static void Main(string[] args)
		{
			_eventLog = new EventLog("melriVik");

			_eventLog.AddEvent("----------------------------------------------");
			_eventLog.AddEvent("Starting melriVik 1.0.0.3 20231002");
			_isValid = true;
			// Built before any thread starts, so every thread sees the same blocks.
			_sqlData = new SqlData(_eventLog);

			int numSqls = 0;
			// Counts trigger items by reading SqlQuery indexes from 0 upward until the first read
			// fails. With indexes 0 to 4 readable and 5 failing, numSqls is 5. A gap stops the
			// count, so items after it get no thread.
			while (true)
			{
				int val = 0;
				var rtn = LantalorDataTable.lantalorDataTable.ReadDataItem(DataItemType.SqlQuery, numSqls, out val);
				if (rtn != 0)
					break;
				numSqls++;
			}

			_eventLog.AddEvent(string.Format("NumSqls = {0}", numSqls));

			for (int ii = 0; ii < numSqls; ii++)
			{
				// Threads are foreground by default, so the process keeps running until each has
				// seen _isValid false and returned.
				System.Threading.Thread th = new System.Threading.Thread(ExecuteSql);
				th.Name = string.Format("Sql Thread {0}", ii);
				// The name is rebuilt from SqlNumber inside ExecuteSql, so log prefixes from Main
				// and from the thread match.
				th.Start(new SqlParam(ii));

				_eventLog.AddEvent(th.Name + " Starting thread");
			}


			_isValid = true;
			// Main only idles here; all query work happens on the threads.
			while (lantalorDataTableIsValid())
			{
				lantalorDataTableWaitForScan(1000);
			}

			// Stops the threads; a thread inside DoQuery finishes that query first.
			_isValid = false;
			_eventLog.AddEvent("Ending melriVik");
			_eventLog.AddEvent("----------------------------------------------");
		}

		/// <summary>
		/// Thread method to executes the configured sqlNumber
		/// </summary>
		/// <param name="param"></param>
		static void ExecuteSql(object param)
		{
			// SqlNumber picks both the SqlQuery trigger item and the SqlDataBlock for this thread.
			SqlParam sqlParam = param as SqlParam;
			string threadName = string.Format("Sql Thread {0}", sqlParam.SqlNumber);

			_eventLog.AddEvent(threadName + " thread started");
			while (_isValid)
			{

				// The trigger is read again on each pass after one WaitForScan(1000) call. A
				// request therefore takes at least two passes: one to move it to QueryInProcess
				// and one to run it.
				switch ((SqlTriggerType)lantalorDataTableReadDataItem(DataItemType.SqlQuery, sqlParam.SqlNumber))
				{
					case SqlTriggerType.InactiveQuery:
						break;
					case SqlTriggerType.RequestToExecuteQuery:
						// The return flag is raised before the state changes to QueryInProcess and
						// is cleared only after DoQuery returns, so it stays set for the whole
						// run.
						SetReturnFlag(sqlParam.SqlNumber);
						_eventLog.AddEvent(threadName + " QueryInProcess");
						// Marks the item in process; the query itself runs on the next pass.
						lantalorDataTableWriteDataItem(DataItemType.SqlQuery, sqlParam.SqlNumber, (int)SqlTriggerType.QueryInProcess);
						break;
					case SqlTriggerType.QueryInProcess:
						// Any time the thread sees state 2 the query runs, including a value
						// already 2 when the thread starts. QueryIsComplete is written only after
						// DoQuery and the flag clear, so the next pass sees 3 and does nothing.
						SqlDataBlock sqlDataBlock = _sqlData.SqlDataBlocks[sqlParam.SqlNumber];
						DoQuery(sqlDataBlock, threadName);
						ClearReturnFlag(sqlParam.SqlNumber);
						_eventLog.AddEvent(threadName + " QueryIsComplete");
						lantalorDataTableWriteDataItem(DataItemType.SqlQuery, sqlParam.SqlNumber, (int)SqlTriggerType.QueryIsComplete);
						break;
					case SqlTriggerType.QueryIsComplete:
						break;
				}
				// Every pass waits for one scan, whatever the state, before reading the trigger
				// again.
				lantalorDataTableWaitForScan(1000);
			}
			_eventLog.AddEvent(threadName + " thread is ending");
		}

		/// <summary>
		/// Executes the query in the sqlDataBlock and saves results in RTID user parameters
		/// </summary>
		/// <param name="sqlDataBlock"></param>
		/// <param name="name"></param>
		static void DoQuery(SqlDataBlock sqlDataBlock, string name)
		{
			// Both indexes are read from Number items at run time; a block whose index type is not
			// Number gets 0.
			int selectIndex = ParameterValue(sqlDataBlock.SelectIndexRTIDType, sqlDataBlock.SelectIndexRTIDIndex);
			int whereIndex = ParameterValue(sqlDataBlock.WhereIndexRTIDType, sqlDataBlock.WhereIndexRTIDIndex);
			_eventLog.AddEvent(string.Format("{0} selectIndex = {1}", name, selectIndex));
			_eventLog.AddEvent(string.Format("{0} whereIndex = {1}", name, whereIndex));
			string query = sqlDataBlock.QueryString;
			// Substitution uses the live values of this moment, so the same block can run
			// different text on each request.
			string parameterizeQuery = ParameterizeQuery(query, sqlDataBlock.QueryOID, whereIndex, selectIndex);

			_eventLog.AddEvent(name + " query = " + query);
			_eventLog.AddEvent(name + " parameterizeQuery = " + parameterizeQuery);

			// The provider is chosen by case-sensitive substring. A connect string containing
			// neither MySqlConnector nor ODBC goes to OLE DB unchanged. One containing
			// MySqlConnector goes to MySQL even if it also contains ODBC.
			if (!sqlDataBlock.ConnectString.Contains("MySqlConnector") && !sqlDataBlock.ConnectString.Contains("ODBC"))
			{
				using (OleDBAccess oleDBAccess = new OleDBAccess(sqlDataBlock.ConnectString))
				{
					// Statement kind is tested on the unsubstituted text, case-sensitively, with
					// SELECT checked first. Text containing none of the four words executes
					// nothing and writes no status.
					if (query.Contains("SELECT"))
					{
						int errorCode = 0;
						System.Data.DataTable dataTable = oleDBAccess.Query_ExecuteQuery(parameterizeQuery, out errorCode);

						_eventLog.AddEvent(string.Format("{0} Query result = {1}, errorCode = {2}", name, dataTable.Rows.Count, errorCode));
						string colNames = "";
						foreach (System.Data.DataColumn dataColumn in dataTable.Columns)
						{
							// Commas go only between entries, so columns a and b log as a,b.
							colNames = colNames + (colNames == "" ? "" : ",") + dataColumn.ColumnName;
						}

						_eventLog.AddEvent(name + " - Column Names = " + colNames);

						bool indexError = false;
						// Type 0 selects multi-row mode, where row n goes to array slot n. Three
						// rows fill slots 0, 1 and 2, and the status number becomes 3.
						if (sqlDataBlock.SelectIndexRTIDType == 0)
						{
							int selectIndexMulti = 0;
							foreach (System.Data.DataRow dataRow in dataTable.Rows)
							{
								string colValues = "";
								for (int ii = 0; ii < dataTable.Columns.Count; ii++)
								{
									colValues = colValues + (colValues == "" ? "" : ",") + dataRow[ii].ToString();
									object column = dataRow[ii];
									// indexError is overwritten by every call, so after the loops
									// it reflects only the last column of the last row.
									SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndexMulti, column, out indexError);
								}
								selectIndexMulti++;
								_eventLog.AddEvent(name + " - Column Values = " + colValues + " - Store Multiple");
							}

							// With no rows, every scalar select item is reset and array items are
							// reset only at slot 0.
							if (dataTable.Rows.Count == 0)
							{
								ClearResultValues(sqlDataBlock.QueryOID, 0);
							}

							// Multi-row mode discards any array index error, so the status becomes
							// the row count or the error code.
							indexError = false;
						}
						else
						{
							// Single mode writes every row to the same selectIndex slot, so with
							// several rows the last row's values remain.
							foreach (System.Data.DataRow dataRow in dataTable.Rows)
							{
								string colValues = "";
								for (int ii = 0; ii < dataTable.Columns.Count; ii++)
								{
									colValues = colValues + (colValues == "" ? "" : ",") + dataRow[ii].ToString();
									object column = dataRow[ii];
									SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndex, column, out indexError);
								}

								_eventLog.AddEvent(name + " - Column Values = " + colValues + " - Store Single");
							}

							if (dataTable.Rows.Count == 0)
							{
								// With no rows, array select items are reset at selectIndex rather
								// than slot 0.
								ClearResultValues(sqlDataBlock.QueryOID, selectIndex);
							}
						}

						// An index error takes precedence over errorCode: the status number
						// becomes -2 even if the query also reported an error code.
						if (indexError)
						{
							// Each status item is written only when its RTID is nonzero, and the
							// value goes to the matching Index field.
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, -2);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete,  array index error");
						}
						else if (errorCode == 0)
						{
							// On success the number status is the row count, for example 0 for an
							// empty result.
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, dataTable.Rows.Count);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

					}
					else if (query.Contains("INSERT") || query.Contains("UPDATE") || query.Contains("DELETE"))
					{
						int errorCode = 0;
						// retVal is stored as the status number only when errorCode is 0;
						// otherwise errorCode is stored in its place.
						int retVal = oleDBAccess.Query_ExecuteNonQuery(parameterizeQuery, out errorCode);
						if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, retVal);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

						_eventLog.AddEvent(string.Format("{0} NonQuery result = {1}, errorCode = {2}", name, retVal, errorCode));
					}
				}
			}
			else if (sqlDataBlock.ConnectString.Contains("MySqlConnector"))
			{
				// Removes the provider marker exactly as written, semicolon included, before the
				// string reaches MySqlAccess.
				string connectString = sqlDataBlock.ConnectString.Replace("Provider=MySqlConnector;", "");
				string dbName = "";
				string[] strParts = connectString.Split(';');
				foreach (string strPart in strParts)
				{
					// Takes the text after the first '=' of any part containing Initial Catalog=.
					// In Provider=MySqlConnector;Server=s;Initial Catalog=plant; dbName becomes
					// plant. A later matching part overwrites an earlier one, and with none dbName
					// stays empty.
					if (strPart.Contains("Initial Catalog="))
					{
						string[] vals = strPart.Split('=');
						if (vals.Length >= 2)
						{
							dbName = vals[1];
						}
					}
				}

				using (MySqlAccess mySqlAccess = new MySqlAccess(connectString))
				{
					// The database is selected inside the statement text, so the example above
					// runs as USE plant; SELECT .... The SELECT test below still looks at the
					// original query.
					parameterizeQuery = "USE " + dbName + "; " + parameterizeQuery;

					// From here the result handling follows the OLE DB branch step for step.
					if (query.Contains("SELECT"))
					{
						int errorCode = 0;
						System.Data.DataTable dataTable = mySqlAccess.Query_ExecuteQuery(parameterizeQuery, out errorCode);

						_eventLog.AddEvent(string.Format("{0} Query result = {1}, errorCode = {2}", name, dataTable.Rows.Count, errorCode));
						string colNames = "";
						foreach (System.Data.DataColumn dataColumn in dataTable.Columns)
						{
							colNames = colNames + (colNames == "" ? "" : ",") + dataColumn.ColumnName;
						}

						_eventLog.AddEvent(name + " - Column Names = " + colNames);

						bool indexError = false;

						if (sqlDataBlock.SelectIndexRTIDType == 0)
						{
							int selectIndexMulti = 0;
							foreach (System.Data.DataRow dataRow in dataTable.Rows)
							{
								string colValues = "";
								for (int ii = 0; ii < dataTable.Columns.Count; ii++)
								{
									colValues = colValues + (colValues == "" ? "" : ",") + dataRow[ii].ToString();
									object column = dataRow[ii];
									SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndexMulti, column, out indexError);
								}
								selectIndexMulti++;
								_eventLog.AddEvent(name + " - Column Values = " + colValues + " - Store Multiple");
							}

							if (dataTable.Rows.Count == 0)
							{
								ClearResultValues(sqlDataBlock.QueryOID, 0);
							}

							indexError = false;
						}
						else
						{
							foreach (System.Data.DataRow dataRow in dataTable.Rows)
							{
								string colValues = "";
								for (int ii = 0; ii < dataTable.Columns.Count; ii++)
								{
									colValues = colValues + (colValues == "" ? "" : ",") + dataRow[ii].ToString();
									object column = dataRow[ii];
									SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndex, column, out indexError);
								}

								_eventLog.AddEvent(name + " - Column Values = " + colValues + " - Store Single");
							}

							if (dataTable.Rows.Count == 0)
							{
								ClearResultValues(sqlDataBlock.QueryOID, selectIndex);
							}
						}

						if (indexError)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, -2);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete,  array index error");
						}
						else if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, dataTable.Rows.Count);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

					}
					else if (query.Contains("INSERT") || query.Contains("UPDATE") || query.Contains("DELETE"))
					{
						int errorCode = 0;
						int retVal = mySqlAccess.Query_ExecuteNonQuery(parameterizeQuery, out errorCode);
						if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, retVal);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

						_eventLog.AddEvent(string.Format("{0} NonQuery result = {1}, errorCode = {2}", name, retVal, errorCode));
					}

				}
			}
			else if (sqlDataBlock.ConnectString.Contains("ODBC"))
			{
				// Removes the Provider=ODBC; marker, exact case and semicolon included, before the
				// string reaches OdbcConnection.
				string connectString = sqlDataBlock.ConnectString.Replace("Provider=ODBC;", "");
				using (System.Data.Odbc.OdbcConnection odbcConnection = new System.Data.Odbc.OdbcConnection(connectString))
				{
					if (query.Contains("SELECT"))
					{
						int errorCode = 0;
						System.Data.DataTable dataTable = new System.Data.DataTable();
						// The adapter opens and closes the connection itself during Fill, so no
						// explicit Open is needed here.
						System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter(parameterizeQuery, odbcConnection);

						try
						{
							// Failures are caught and turned into errorCode -1 with the message
							// logged, so the result handling below still runs on the table as Fill
							// left it.
							adapter.Fill(dataTable);
						}
						catch (Exception ex)
						{
							_eventLog.AddEvent(name + " Query exception = " + ex.Message);
							errorCode = -1;
						}

						_eventLog.AddEvent(string.Format("{0} Query result = {1}, errorCode = {2}", name, dataTable.Rows.Count, errorCode));
						string colNames = "";
						foreach (System.Data.DataColumn dataColumn in dataTable.Columns)
						{
							colNames = colNames + (colNames == "" ? "" : ",") + dataColumn.ColumnName;
						}

						_eventLog.AddEvent(name + " - Column Names = " + colNames);

						bool indexError = false;
						if (sqlDataBlock.SelectIndexRTIDType == 0)
						{
							int selectIndexMulti = 0;
							foreach (System.Data.DataRow dataRow in dataTable.Rows)
							{
								string colValues = "";
								for (int ii = 0; ii < dataTable.Columns.Count; ii++)
								{
									colValues = colValues + (colValues == "" ? "" : ",") + dataRow[ii].ToString();
									object column = dataRow[ii];
									SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndexMulti, column, out indexError);
								}
								selectIndexMulti++;
								_eventLog.AddEvent(name + " - Column Values = " + colValues + " - Store Multiple");
							}

							if (dataTable.Rows.Count == 0)
							{
								ClearResultValues(sqlDataBlock.QueryOID, 0);
							}

							indexError = false;
						}
						else
						{
							foreach (System.Data.DataRow dataRow in dataTable.Rows)
							{
								string colValues = "";
								for (int ii = 0; ii < dataTable.Columns.Count; ii++)
								{
									colValues = colValues + (colValues == "" ? "" : ",") + dataRow[ii].ToString();
									object column = dataRow[ii];
									SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndex, column, out indexError);
								}

								_eventLog.AddEvent(name + " - Column Values = " + colValues + " - Store Single");
							}

							if (dataTable.Rows.Count == 0)
							{
								ClearResultValues(sqlDataBlock.QueryOID, selectIndex);
							}
						}

						// Same order of checks as the other providers: index error first, then the
						// -1 set by the catch, then success.
						if (indexError)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, -2);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete,  array index error");
						}
						else if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, dataTable.Rows.Count);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

					}
					else if (query.Contains("INSERT") || query.Contains("UPDATE") || query.Contains("DELETE"))
					{
						int errorCode = 0;
						System.Data.Odbc.OdbcCommand odbcCommand = new OdbcCommand(parameterizeQuery, odbcConnection);
						int retVal = 0;

						try
						{
							// Unlike Fill, ExecuteNonQuery needs an open connection. If it throws,
							// Close is skipped and the using block disposes the connection.
							odbcConnection.Open();
							retVal = odbcCommand.ExecuteNonQuery();
							odbcConnection.Close();
						}
						catch (Exception ex)
						{
							_eventLog.AddEvent(name + " Query exception = " + ex.Message);
							// retVal keeps 0 and the status number becomes -1.
							errorCode = -1;
						}


						if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, retVal);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

						_eventLog.AddEvent(string.Format("{0} NonQuery result = {1}, errorCode = {2}", name, retVal, errorCode));
					}
				}
			}

		}

		/// <summary>
		/// Connect, execute query, disconnect for each query and show the return values from the query
		/// </summary>
		static void DebugRunAllWQueries()
		{
			// Runs every configured block once in turn on the calling thread, without the trigger
			// handshake or the return flag.
			foreach (SqlDataBlock sqlDataBlock in _sqlData.SqlDataBlocks.Values)
			{
				int selectIndex = ParameterValue(sqlDataBlock.SelectIndexRTIDType, sqlDataBlock.SelectIndexRTIDIndex);
				int whereIndex = ParameterValue(sqlDataBlock.WhereIndexRTIDType, sqlDataBlock.WhereIndexRTIDIndex);
				_eventLog.AddEvent(string.Format("selectIndex = {0}", selectIndex));
				_eventLog.AddEvent(string.Format("whereIndex = {0}", whereIndex));
				string query = sqlDataBlock.QueryString;
				string parameterizeQuery = ParameterizeQuery(query, sqlDataBlock.QueryOID, whereIndex, selectIndex);

				_eventLog.AddEvent("query = " + query);
				_eventLog.AddEvent("parameterizeQuery = " + parameterizeQuery);

				// Always uses OLE DB, whatever provider the connect string names.
				using (OleDBAccess oleDBAccess = new OleDBAccess(sqlDataBlock.ConnectString))
				{
					if (query.Contains("SELECT"))
					{
						int errorCode = 0;
						System.Data.DataTable dataTable = oleDBAccess.Query_ExecuteQuery(parameterizeQuery, out errorCode);
						string colNames = "";
						foreach (System.Data.DataColumn dataColumn in dataTable.Columns)
						{
							// Every name gets a leading comma, so columns a and b log as ,a,b.
							colNames = colNames + "," + dataColumn.ColumnName;
						}

						_eventLog.AddEvent("Column Names = " + colNames);

						int dataIndex = selectIndex;
						bool indexError = false;
						foreach (System.Data.DataRow dataRow in dataTable.Rows)
						{
							string colValues = "";
							for (int ii = 0; ii < dataTable.Columns.Count; ii++)
							{
								colValues = colValues + "," + dataRow[ii].ToString();
								object column = dataRow[ii];
								// Each row writes to selectIndex. dataIndex only counts rows and
								// is used below just when there are none, and then it still equals
								// selectIndex.
								SaveResultValue(sqlDataBlock.QueryOID, ii, selectIndex, column, out indexError);
							}
							dataIndex++;
							_eventLog.AddEvent("Column values = " + colValues);
						}

						if (dataTable.Rows.Count == 0)
						{
							ClearResultValues(sqlDataBlock.QueryOID, dataIndex);
						}

						// Status depends only on errorCode here; indexError is not consulted.
						if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, dataTable.Rows.Count);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

					}
					else if (query.Contains("INSERT") || query.Contains("UPDATE") || query.Contains("DELETE"))
					{
						int errorCode = 0;
						int retVal = oleDBAccess.Query_ExecuteNonQuery(parameterizeQuery, out errorCode);
						if (errorCode == 0)
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, retVal);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Request complete");
						}
						else
						{
							if (sqlDataBlock.RetNumberRTID != 0)
								SaveResultValue(sqlDataBlock.RetNumberRTIDIndex, errorCode);

							if (sqlDataBlock.RetStringRTID != 0)
								SaveResultValue(sqlDataBlock.RetStringRTIDIndex, "Query exception");
						}

						_eventLog.AddEvent(string.Format("NonQuery result = {0}, errorCode = {1}", retVal, errorCode));
					}
				}
			}
		}

		/// <summary>
		/// Sets the return flag 
		/// </summary>
		/// <param name="sqlNumber"></param>
		static void SetReturnFlag(int sqlNumber)
		{
			// Writes the flag only when the block has a nonzero RetFlagRTID; a missing block is
			// logged and the thread carries on.
			if (_sqlData.SqlDataBlocks.ContainsKey(sqlNumber))
			{
				if (_sqlData.SqlDataBlocks[sqlNumber].RetFlagRTID != 0)
				{
					lantalorDataTableWriteDataItem(DataItemType.Flag, _sqlData.SqlDataBlocks[sqlNumber].RetFlagRTIDIndex, 1);
				}
			}
			else
			{
				_eventLog.AddEvent(string.Format("Missing SqlDataBlock for SqlNumber {0}", sqlNumber));
			}
		}

		/// <summary>
		/// Clears the return flag
		/// </summary>
		/// <param name="sqlNumber"></param>
		static void ClearReturnFlag(int sqlNumber)
		{
			if (_sqlData.SqlDataBlocks.ContainsKey(sqlNumber))
			{
				if (_sqlData.SqlDataBlocks[sqlNumber].RetFlagRTID != 0)
				{
					// Writes 0 to the same Flag item that SetReturnFlag set to 1.
					lantalorDataTableWriteDataItem(DataItemType.Flag, _sqlData.SqlDataBlocks[sqlNumber].RetFlagRTIDIndex, 0);
				}
			}
			else
			{
				_eventLog.AddEvent(string.Format("Missing SqlDataBlock for SqlNumber {0}", sqlNumber));
			}
		}

		/// <summary>
		/// Converts the query into executable query
		/// </summary>
		/// <param name="query"></param>
		/// <param name="queryOID"></param>
		/// <param name="whereIndex"></param>
		/// <param name="selectIndex"></param>
		/// <returns></returns>
		static string ParameterizeQuery(string query, ulong queryOID, int whereIndex, int selectIndex)
		{
			// Every param block of this OID, Where and Select alike, replaces all occurrences of
			// its ItemName. An OID with no blocks returns the query unchanged.
			string parameterizeQuery = query;
			if (_sqlData.SqlParamBlocks.ContainsKey(queryOID))
			{
				// Replacements run in list order, so a name that is a prefix of another matters:
				// replacing @P1 with 7 before @P10 turns @P10 into 70.
				foreach (SqlParamBlock sqlParamBlock in _sqlData.SqlParamBlocks[queryOID])
				{
					// The index only affects Array items: Where items read at whereIndex and all
					// others at selectIndex.
					int index = sqlParamBlock.ItemType == SqlItemType.Where ? whereIndex : selectIndex;
					switch ((DataItemType)sqlParamBlock.ItemRTIDType)
					{
						case DataItemType.Flag:
							parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadDataItem(DataItemType.Flag, sqlParamBlock.ItemRTIDIndex).ToString());
							break;
						case DataItemType.Real:
							parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadDataItem(DataItemType.Real, sqlParamBlock.ItemRTIDIndex).ToString());
							break;
						case DataItemType.Number:
							parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadDataItem(DataItemType.Number, sqlParamBlock.ItemRTIDIndex).ToString());
							break;
						case DataItemType.Float:
							// Concatenation formats the double with the current culture, so 2.5
							// may appear as 2,5 under a comma-decimal culture.
							parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadFloatDataItem(sqlParamBlock.ItemRTIDIndex) + "");
							break;
						case DataItemType.String:
							// String values are wrapped in single quotes after escaping, so the
							// placeholder must appear unquoted in the query text.
							parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, "'" + EscapeSqlString(lantalorDataTableReadStringDataItem(sqlParamBlock.ItemRTIDIndex)) + "'");
							break;
						case DataItemType.Array:
							if (lantalorDataTableIsArrayStringArray(sqlParamBlock.ItemRTIDIndex))
							{
								parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, "'" + EscapeSqlString(lantalorDataTableReadStringArrayDataItem(sqlParamBlock.ItemRTIDIndex, index)) + "'");
							}
							else if (lantalorDataTableIsArrayFloatArray(sqlParamBlock.ItemRTIDIndex))
							{
								parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadFloatArrayDataItem(sqlParamBlock.ItemRTIDIndex, index) + "");
							}
							else
							{
								parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadArrayDataItem(sqlParamBlock.ItemRTIDIndex, index).ToString());
							}
							break;
						case DataItemType.CurrentTime:
							parameterizeQuery = parameterizeQuery.Replace(sqlParamBlock.ItemName, lantalorDataTableReadDataItem(DataItemType.CurrentTime, sqlParamBlock.ItemRTIDIndex).ToString());
							break;
						default:
							break;
					}
				}
			}

			return parameterizeQuery;
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL string literal
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		static string EscapeSqlString(string value)
		{
			// Example: it's becomes it''s. Null comes back as null, which the caller's
			// concatenation turns into ''.
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns the parameter value for the SelectParameter
		/// </summary>
		/// <param name="rtidType"></param>
		/// <param name="rtidIndex"></param>
		/// <returns></returns>
		static int ParameterValue(int rtidType, int rtidIndex)
		{
			// Only Number items can supply an index; any other type, including 0, yields index 0.
			switch ((DataItemType)rtidType)
			{
				case DataItemType.Number:
					return lantalorDataTableReadDataItem(DataItemType.Number, rtidIndex);
				default:
					break;
			}

			return 0;
		}

		/// <summary>
		/// Saves the result value to the RTID
		/// </summary>
		/// <param name="rtidIndex"></param>
		/// <param name="value"></param>
		static void SaveResultValue(int rtidIndex, int value)
		{
			// Numeric status values always go to a Number item, whatever type the configured return
			// item has.
			lantalorDataTableWriteDataItem(DataItemType.Number, rtidIndex, value);
		}

		/// <summary>
		/// Saves the result value to the RTID
		/// </summary>
		/// <param name="rtidIndex"></param>
		/// <param name="value"></param>
		static void SaveResultValue(int rtidIndex, string value)
		{
			// Writes to a String item at rtidIndex; used for the status text.
			lantalorDataTableWriteStringDataItem(rtidIndex, value);
		}

		/// <summary>
		/// Saves the column value to the RTID of the matching select parameter
		/// </summary>
		/// <param name="queryOID"></param>
		/// <param name="column"></param>
		/// <param name="selectIndex"></param>
		/// <param name="value"></param>
		static void SaveResultValue(ulong queryOID, int column, int selectIndex, object value, out bool indexError)
		{
			// Reset first so a call that finds no matching array item reports no error.
			indexError = false;
			foreach (SqlParamBlock sqlParamBlock in _sqlData.SqlParamBlocks[queryOID])
			{
				// Columns are 0-based and Sequence is 1-based, so column 0 matches Sequence 1.
				// Every Select block with that Sequence receives the value, and a column with none
				// is dropped.
				if (sqlParamBlock.ItemType == SqlItemType.Select && (column + 1) == sqlParamBlock.Sequence)
				{
					int intSave = 0;
					string strSave = "";
					double fltSave = 0;

					// Values are typed per driver type, so only the matching variable is set. For
					// example, a string column written to a Flag item stores 0, and a DBNull value
					// falls to the unsupported branch and writes zeros.
					if (value is int)
						intSave = (int)value;
					else if (value is decimal)
					{
						// A decimal sets both, with the int truncated toward zero: 3.7 gives
						// fltSave 3.7 and intSave 3.
						fltSave = (double)(decimal)value;
						intSave = (int)(decimal)value;
					}
					else if (value is string)
						strSave = (string)value;
					else if (value is double)
						fltSave = (double)value;
					else if (value is float)
						fltSave = (float)value;
					else if (value is bool)
						intSave = (bool)value ? 1 : 0;
					else if (value is byte)
						intSave = (byte)value;
					else if (value is short)
						intSave = (short)value;
					else if (value is long)
						intSave = (int)(long)value;
					else if (value is DateTime)
						fltSave = ((DateTime)value).ToBinary();
					else
					{
						// Any type not listed only logs its type name, and the switch below still
						// writes the zero or empty defaults.
						Type type = value.GetType();
						_eventLog.AddEvent("SaveResultValue unsupported value type=" + type.Name);
					}

					// The target item type, not the column type, decides which of the three values
					// is written.
					switch ((DataItemType)sqlParamBlock.ItemRTIDType)
					{
						case DataItemType.Flag:
							lantalorDataTableWriteDataItem(DataItemType.Flag, sqlParamBlock.ItemRTIDIndex, intSave);
							break;
						case DataItemType.Real:
							// A Real target gets the int value, so a double column such as 2.5 is
							// written as 0 here because only fltSave was set.
							lantalorDataTableWriteDataItem(DataItemType.Real, sqlParamBlock.ItemRTIDIndex, intSave);
							break;
						case DataItemType.Number:
							lantalorDataTableWriteDataItem(DataItemType.Number, sqlParamBlock.ItemRTIDIndex, intSave);
							break;
						case DataItemType.Float:
							lantalorDataTableWriteFloatDataItem(sqlParamBlock.ItemRTIDIndex, fltSave);
							break;
						case DataItemType.String:
							lantalorDataTableWriteStringDataItem(sqlParamBlock.ItemRTIDIndex, strSave);
							break;
						case DataItemType.Array:
							// A slot at or past the array's first dimension is not written and
							// sets indexError; for an array of 10, selectIndex 10 is rejected.
							if (lantalorDataTableIsArrayIndexCheck(sqlParamBlock.ItemRTIDIndex, selectIndex))
							{
								indexError = true;
							}
							else if (lantalorDataTableIsArrayStringArray(sqlParamBlock.ItemRTIDIndex))
							{
								lantalorDataTableWritedStringArrayDataItem(sqlParamBlock.ItemRTIDIndex, selectIndex, strSave);
							}
							else if (lantalorDataTableIsArrayFloatArray(sqlParamBlock.ItemRTIDIndex))
							{
								lantalorDataTableWritedFloatArrayDataItem(sqlParamBlock.ItemRTIDIndex, selectIndex, fltSave);
							}
							else
							{
								lantalorDataTableWritedArrayDataItem(sqlParamBlock.ItemRTIDIndex, selectIndex, intSave);
							}
							break;
						case DataItemType.CurrentTime:
							lantalorDataTableWriteDataItem(DataItemType.CurrentTime, sqlParamBlock.ItemRTIDIndex, intSave);
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Sets the data to default values for empty sql
		/// </summary>
		/// <param name="queryOID"></param>
		/// <param name="selectIndex"></param>
		static void ClearResultValues(ulong queryOID, int selectIndex)
		{
			// Resets every Select item of the OID, not only the columns a query returned. Scalars
			// go to 0 or empty, and arrays are reset only at selectIndex.
			foreach (SqlParamBlock sqlParamBlock in _sqlData.SqlParamBlocks[queryOID])
			{
				if (sqlParamBlock.ItemType == SqlItemType.Select)
				{
					switch ((DataItemType)sqlParamBlock.ItemRTIDType)
					{
						case DataItemType.Flag:
							lantalorDataTableWriteDataItem(DataItemType.Flag, sqlParamBlock.ItemRTIDIndex, 0);
							break;
						case DataItemType.Real:
							lantalorDataTableWriteDataItem(DataItemType.Real, sqlParamBlock.ItemRTIDIndex, 0);
							break;
						case DataItemType.Number:
							lantalorDataTableWriteDataItem(DataItemType.Number, sqlParamBlock.ItemRTIDIndex, 0);
							break;
						case DataItemType.Float:
							lantalorDataTableWriteFloatDataItem(sqlParamBlock.ItemRTIDIndex, 0);
							break;
						case DataItemType.String:
							lantalorDataTableWriteStringDataItem(sqlParamBlock.ItemRTIDIndex, "");
							break;
						case DataItemType.Array:
							if (lantalorDataTableIsArrayStringArray(sqlParamBlock.ItemRTIDIndex))
							{
								lantalorDataTableWritedStringArrayDataItem(sqlParamBlock.ItemRTIDIndex, selectIndex, "");
							}
							else if (lantalorDataTableIsArrayFloatArray(sqlParamBlock.ItemRTIDIndex))
							{
								lantalorDataTableWritedFloatArrayDataItem(sqlParamBlock.ItemRTIDIndex, selectIndex, 0);
							}
							else
							{
								lantalorDataTableWritedArrayDataItem(sqlParamBlock.ItemRTIDIndex, selectIndex, 0);
							}
							break;
						case DataItemType.CurrentTime:
							lantalorDataTableWriteDataItem(DataItemType.CurrentTime, sqlParamBlock.ItemRTIDIndex, 0);
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Main's wait loop ends as soon as this returns false.
		/// </summary>
		static bool lantalorDataTableIsValid()
		{
			return LantalorDataTable.lantalorDataTable.IsValid();
		}

		/// <summary>
		/// A failed read is logged, and whatever the library left in the out argument is still
		/// returned to the caller.
		/// </summary>
		static int lantalorDataTableReadDataItem(DataItemType dataItemType, int index)
		{
			int value = 0;
			if (LantalorDataTable.lantalorDataTable.ReadDataItem(dataItemType, index, out value) != 0)
				_eventLog.AddEvent(string.Format("Unable to read type={0}, index={1}", dataItemType, index));

			return value;
		}

		static double lantalorDataTableReadFloatDataItem(int index)
		{
			double value = 0;
			if (LantalorDataTable.lantalorDataTable.ReadFloatDataItem(index, out value) != 0)
				_eventLog.AddEvent(string.Format("Unable to read float, index={0}", index));

			return value;
		}

		static void lantalorDataTableWriteDataItem(DataItemType dataItemType, int index, int newValue)
		{
			if (LantalorDataTable.lantalorDataTable.WriteDataItem(dataItemType, index, newValue) != 0)
				_eventLog.AddEvent(string.Format("Unable to write type={0}, index={1}", dataItemType, index));
		}

		static void lantalorDataTableWriteFloatDataItem(int index, double newValue)
		{
			if (LantalorDataTable.lantalorDataTable.WriteFloatDataItem(index, newValue) != 0)
				_eventLog.AddEvent(string.Format("Unable to write float, index={0}", index));
		}


		static string lantalorDataTableReadStringDataItem(int index)
		{
			string value = "";
			if (LantalorDataTable.lantalorDataTable.ReadStringDataItem(index, out value) != 0)
				_eventLog.AddEvent(string.Format("Unable to read string, index={0}", index));

			return value;
		}

		static void lantalorDataTableWriteStringDataItem(int index, string value)
		{
			if (LantalorDataTable.lantalorDataTable.WriteStringDataItem(index, value) != 0)
				_eventLog.AddEvent(string.Format("Unable to write string, index={0}", index));
		}

		/// <summary>
		/// Returns true when index is out of range for the first dimension (index &gt;= wDim1), not
		/// when the check passes.
		/// </summary>
		static bool lantalorDataTableIsArrayIndexCheck(int array, int index)
		{
			// The array number is narrowed to ushort for GetArrayInfo.
			LantalorDataTable.lantalorDataTable.ArrayInfo arrayInfo = LantalorDataTable.lantalorDataTable.GetArrayInfo((ushort)array);
			return index >= arrayInfo.wDim1;
		}

		static bool lantalorDataTableIsArrayStringArray(int array)
		{
			LantalorDataTable.lantalorDataTable.ArrayInfo arrayInfo = LantalorDataTable.lantalorDataTable.GetArrayInfo((ushort)array);
			// The element type is compared with the byte value of the library's String item type;
			// Float is tested the same way below.
			return arrayInfo.btType == (byte)LANTALOR.Net.Utilities.DataItemType.String;
		}

		static bool lantalorDataTableIsArrayFloatArray(int array)
		{
			LantalorDataTable.lantalorDataTable.ArrayInfo arrayInfo = LantalorDataTable.lantalorDataTable.GetArrayInfo((ushort)array);
			return arrayInfo.btType == (byte)LANTALOR.Net.Utilities.DataItemType.Float;
		}

		static long lantalorDataTableReadArrayDataItem(int array, int index)
		{
			long value = 0;
			// Both the array number and the element index are narrowed to ushort here.
			if (LantalorDataTable.lantalorDataTable.ReadArrayDataItem((ushort)array, (ushort)index, out value) != 0)
				_eventLog.AddEvent(string.Format("Unable to read array={0}, index={1}", array, index));

			return value;
		}

		static void lantalorDataTableWritedArrayDataItem(int array, int index, long value)
		{
			// The long value is written after narrowing array and index to ushort; int results
			// from SaveResultValue widen to long.
			if (LantalorDataTable.lantalorDataTable.WriteArrayDataItem((ushort)array, (ushort)index, value) != 0)
				_eventLog.AddEvent(string.Format("Unable to write array={0}, index={1}", array, index));
		}

		static string lantalorDataTableReadStringArrayDataItem(int array, int index)
		{
			string value = "";
			if (LantalorDataTable.lantalorDataTable.ReadArrayStringDataItem2W(array, index, out value) != 0)
				_eventLog.AddEvent(string.Format("Unable to read string array={0}, index={1}", array, index));

			return value;
		}

		static void lantalorDataTableWritedStringArrayDataItem(int array, int index, string value)
		{
			if (LantalorDataTable.lantalorDataTable.WriteArrayStringDataItemW(array, index, value) != 0)
				_eventLog.AddEvent(string.Format("Unable to write string array={0}, index={1}", array, index));
		}

		static double lantalorDataTableReadFloatArrayDataItem(int array, int index)
		{
			double value = 0;
			if (LantalorDataTable.lantalorDataTable.ReadArrayFloatDataItem(array, index, out value) != 0)
				_eventLog.AddEvent(string.Format("Unable to read float array={0}, index={1}", array, index));

			return value;
		}

		static void lantalorDataTableWritedFloatArrayDataItem(int array, int index, double value)
		{
			if (LantalorDataTable.lantalorDataTable.WriteArrayFloatDataItem((ushort)array, (ushort)index, value) != 0)
				_eventLog.AddEvent(string.Format("Unable to write float array={0}, index={1}", array, index));
		}

		static void lantalorDataTableWaitForScan(uint time)
		{
			// Passes the wait straight through; Main and every query thread pace their loops with
			// it.
			LantalorDataTable.lantalorDataTable.WaitForScan(time);
		}
	}
}
