/*
 * Loads the project's SQL definitions at construction. It locates a file named after the project
 * with a .css extension in the project directory, reads it as an XML DataSet with inline schema,
 * and turns its tables into lookup dictionaries. Rows of the Query table become SqlDataBlocks
 * keyed by QueryRTIDIndex. Rows of the Param table become SqlParamBlocks grouped by QueryOID, with
 * each group ordered by name length, longest first. File read failures and duplicate query keys
 * are logged to the supplied EventLog rather than thrown, so the dictionaries may end up empty or
 * partial.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.Utilities.DataTables;

namespace melriVik
{
    internal class SqlData
    {
        /// <summary>
        /// Log supplied by the caller; each loading step, including every block read, is written to
        /// it.
        /// </summary>
        private EventLog _eventLog;

        public Dictionary<int, SqlDataBlock> SqlDataBlocks { get; set; }
        /// <summary>
        /// Each list holds all parameters sharing a QueryOID, sorted longest ItemName first once
        /// the Param table has been read.
        /// </summary>
        public Dictionary<UInt64, List<SqlParamBlock>> SqlParamBlocks { get; set; }

        private DataSet _lantalorSqlDataSet;

        public SqlData(EventLog eventLog)
        {
            _eventLog = eventLog;
            SqlDataBlocks = new Dictionary<int, SqlDataBlock>();
            SqlParamBlocks = new Dictionary<ulong, List<SqlParamBlock>>();

            string projectDirectory = LantalorDataTable.lantalorDataTable.ReadProjectDirectory(eventLog);
            string projectFileName = LantalorDataTable.lantalorDataTable.ReadProjectFileName(eventLog);
            string sqlFilePath = Path.Combine(projectDirectory, projectFileName + ".css");
            _eventLog.AddEvent("LantalorSqlDataSet file = " + sqlFilePath);

            _lantalorSqlDataSet = new LantalorSqlDataSet();
            try
            {
                // FileMode.Open throws if the file is missing; the catch below logs that, and
                // construction continues with whatever the data set holds.
                using (FileStream fileStreamXml = new FileStream(sqlFilePath, FileMode.Open))
                {
                    using (XmlTextReader XmlTextReaderXml = new XmlTextReader(fileStreamXml))
                    {
                        _lantalorSqlDataSet.ReadXml(XmlTextReaderXml, XmlReadMode.ReadSchema);
                        // Important: Make sure to close the file and release resources
                        // used by the reader.
                        XmlTextReaderXml.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLog.AddEvent("LantalorSqlDataSet - Exception = " + ex.Message);
            }

            foreach (DataTable dataTable in _lantalorSqlDataSet.Tables)
            {
                _eventLog.AddEvent(String.Format("LantalorSqlDataSet table = {0}, rows = {1}", dataTable.TableName, dataTable.Rows.Count));

                // Table names are compared case-sensitively, and any table other than Query and
                // Param is only logged.
                if (dataTable.TableName == "Query")
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        SqlDataBlock sqlDataBlock = new SqlDataBlock(dataRow);
                        // The first row with a given QueryRTIDIndex wins; later duplicates are
                        // logged and dropped.
                        if (!SqlDataBlocks.ContainsKey(sqlDataBlock.QueryRTIDIndex))
                        {
                            SqlDataBlocks.Add(sqlDataBlock.QueryRTIDIndex, sqlDataBlock);
                            _eventLog.AddEvent("sqlDataBlock = " + sqlDataBlock.ToString());
                        }
                        else
                        {
                            _eventLog.AddEvent("sqlDataBlock - duplicate block = " + sqlDataBlock.ToString());
                        }
                    }
                }
                if (dataTable.TableName == "Param")
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        SqlParamBlock sqlParamBlock = new SqlParamBlock(dataRow);
                        if (!SqlParamBlocks.ContainsKey(sqlParamBlock.QueryOID))
                        {
                            SqlParamBlocks.Add(sqlParamBlock.QueryOID, new List<SqlParamBlock>());
                        }
                        SqlParamBlocks[sqlParamBlock.QueryOID].Add(sqlParamBlock);
                        _eventLog.AddEvent("sqlParamBlock = " + sqlParamBlock.ToString());
                    }
                    // Sorting runs after all Param rows are added, so each list is ordered once it
                    // is complete.
                    foreach (List<SqlParamBlock> sqlParamList in SqlParamBlocks.Values)
                    {
                        SqlParamBlockComparer sqlParamBlockComparer = new SqlParamBlockComparer();
                        sqlParamList.Sort(sqlParamBlockComparer);
                    }
                }
            }

        }

        private class SqlParamBlockComparer : IComparer<SqlParamBlock>
        {
            /// <summary>
            /// Orders by ItemName length only, descending: the names "Amount", "Id" and "Total"
            /// sort as "Amount", "Total", "Id". Equal lengths compare as 0, and List.Sort is not
            /// stable, so their relative order is not guaranteed.
            /// </summary>
            public int Compare(SqlParamBlock x, SqlParamBlock y)
            {
                // longest string (descending)
                if (x.ItemName.Length > y.ItemName.Length)
                    return -1;
                else if (x.ItemName.Length < y.ItemName.Length)
                    return 1;
                else
                    return 0;
            }
        }

    }
}
