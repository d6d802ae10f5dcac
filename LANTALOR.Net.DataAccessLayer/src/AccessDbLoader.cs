using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Linq;
using System.IO;

namespace LANTALOR.Net.DataAccessLayer
{
    public static class AccessDbLoader
    {
        /// <summary>
        /// Returns null when the file does not exist. Otherwise it loads every non-system table in
        /// full into memory.
        /// </summary>
        public static DataSet LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return null;
            // The data set is named after the file, with spaces turned into underscores.
            var dataSet = new DataSet { DataSetName = Path.GetFileNameWithoutExtension(fileName).Replace(" ", "_") };
            fileName = Path.GetFullPath(fileName);

            // Needs the ACE OLE DB provider installed. The path is made absolute first so the
            // provider does not resolve it against another directory.
            string connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";User Id=Admin;Password=";

            // Mono has no OLE DB: its OleDbConnection constructor throws and the finalizer of the
            // half-built object then ends the process, so none is constructed there; the file is
            // read through the MDB Tools ODBC driver instead.
            if (Type.GetType("Mono.Runtime") != null)
                return LoadThroughOdbc(fileName, dataSet);

            using (var connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (OleDbException)
                {
                    throw;
                }

                DataTable dt = connection.GetSchema("Tables");

                // Tables starting with MSys are the file's own system tables and are skipped.
                var tables = dt.AsEnumerable().Select(dr => dr.Field<string>("TABLE_NAME")).Where(dr => !dr.StartsWith("MSys")).ToList();

            
                foreach (string table in tables)
                {
                    // A ']' inside a name is doubled so the bracketed identifier stays intact.
                    using (var command = new OleDbCommand("SELECT * FROM [" + table.Replace("]", "]]") + "]", connection))
                    {
                        using (var adapter = new OleDbDataAdapter(command))
                        {
                            // The DataTable keeps the surrounding brackets in its name, so lookups
                            // must include them.
                            var t = new DataTable("[" + table + "]");
                            adapter.Fill(t);
                            dataSet.Tables.Add(t);
                        }
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// The same load through the MDB Tools ODBC driver (Debian odbc-mdbtools), which names its
        /// user tables with LIST TABLES and quotes names with "" instead of []. Mono's
        /// OdbcConnection.GetSchema does not work, so the table list is not taken from it.
        /// </summary>
        private static DataSet LoadThroughOdbc(string fileName, DataSet dataSet)
        {
            using (var connection = new OdbcConnection("Driver={MDBTools};DBQ=" + fileName))
            {
                connection.Open();
                var tables = new List<string>();
                using (var reader = new OdbcCommand("LIST TABLES", connection).ExecuteReader())
                    while (reader.Read())
                        if (!reader.GetString(0).StartsWith("MSys")) tables.Add(reader.GetString(0));
                // The driver opens a file it cannot read (an empty one, say) without an error and
                // lists no table in it; that is reported as the OLE DB path does, by an exception.
                if (tables.Count == 0)
                    throw new InvalidDataException("Unable to read " + fileName);

                foreach (string table in tables)
                {
                    using (var adapter = new OdbcDataAdapter("SELECT * FROM \"" + table.Replace("\"", "\"\"") + "\"", connection))
                    {
                        var t = new DataTable("[" + table + "]");
                        adapter.Fill(t);
                        dataSet.Tables.Add(t);
                    }
                }
            }

            return dataSet;
        }
    }
}
