/*
 * Wraps one open database connection behind a single set of schema queries. The provider type
 * picks which of three connection kinds is used, and every later method branches on that same
 * type. MySQL and ODBC are queried with SHOW and information_schema SQL, while OLE DB uses its
 * schema tables. The constructor opens the connection and reports the outcome only through
 * ConnectionOpen. Close disposes the connection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs
{
  public class dbCon
  {
    /// <summary>
    /// At most one of these three fields is set, chosen by _dbProvider.Type.
    /// </summary>
    private System.Data.OleDb.OleDbConnection _dbCon;
    private MySqlConnector.MySqlConnection    _dbMySqlConnection;
    private System.Data.Odbc.OdbcConnection   _dbOdbc;

    private DataBase_Controls.DbProvider _dbProvider;

    /// <summary>
    /// Stays false when opening fails or when no OLE DB connection is made under Mono.
    /// </summary>
    public bool ConnectionOpen;

    public dbCon(DataBase_Controls.DbProvider dbProvider)
    {
      _dbProvider = dbProvider;

      if (dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        try
        {
          _dbMySqlConnection = new MySqlConnector.MySqlConnection();
          // MySQL and ODBC take GetConnectionStringNoProvider, while the OLE DB branch below takes
          // GetConnectionString.
          _dbMySqlConnection.ConnectionString = dbProvider.GetConnectionStringNoProvider();
          _dbMySqlConnection.Open();
          ConnectionOpen = true;
        }
        catch (Exception)
        {
          // Exceptions are swallowed, so callers must check ConnectionOpen instead of catching.
          ConnectionOpen = false;
        }
      }
      else if (dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        try
        {
          _dbOdbc = new System.Data.Odbc.OdbcConnection();
          var connectionString = dbProvider.GetConnectionStringNoProvider();
          _dbOdbc.ConnectionString = connectionString;
          _dbOdbc.Open();
          ConnectionOpen = true;
        }
        catch (Exception)
        {
          ConnectionOpen = false;
        }
      }
      else if (Type.GetType("Mono.Runtime") == null)
      {
        // Under Mono the OleDbConnection constructor throws and its finalizer then ends the
        // process, so an OLE DB provider stays "Not Connected" there.
        try
        {
          _dbCon = new System.Data.OleDb.OleDbConnection();
          _dbCon.ConnectionString = dbProvider.GetConnectionString();
          _dbCon.Open();
          ConnectionOpen = true;
        }
        catch (Exception)
        {
          ConnectionOpen = false;
        }
      }
    }

    public void Close()
    {
      // This is cleared first, so the flag reads false even if disposing throws.
      ConnectionOpen = false;

      if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        _dbMySqlConnection.Dispose();
        _dbMySqlConnection = null;
      }
      else if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        _dbOdbc.Dispose();
        _dbOdbc = null;
      }
      else
      {
        // The null-conditional covers the Mono case, where no OLE DB connection was ever created.
        _dbCon?.Dispose();
        _dbCon = null;
      }
    }

    public System.Data.DataTable GetSchema(string schema)
    {
      if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        // The same collection name is passed straight to whichever connection is in use.
        return _dbMySqlConnection.GetSchema(schema);
      }
      else if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        return _dbOdbc.GetSchema(schema);
      }

      return _dbCon.GetSchema(schema);
    }

    public System.Collections.Generic.List<string> Tables()
    {
      var al = new System.Collections.Generic.List<string>();

      if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        DataTable t = new DataTable();
        // The database name is quoted with QuoteIdentifier because it is concatenated into the
        // SQL. Column 0 of the SHOW TABLES result holds the table name.
        MySqlConnector.MySqlDataAdapter adapter = new MySqlConnector.MySqlDataAdapter("Show TABLES from " + QuoteIdentifier(_dbMySqlConnection.Database), _dbMySqlConnection);
        adapter.Fill(t);
        foreach (DataRow tr in t.Rows)
        {
          al.Add((string)tr[0]);
        }
      }
      else if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        DataTable t = new DataTable();
        // If the connection reports no database, or the literal text "null", the provider's
        // Database property is used instead.
        string dbName = !string.IsNullOrEmpty(_dbOdbc.Database) && !_dbOdbc.Database.Equals("null")
            ? _dbOdbc.Database
            : _dbProvider.GetProperty(DataBase_Controls.DbProvider.PropertyID.Database);
        System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter("Show TABLES from " + QuoteIdentifier(dbName), _dbOdbc);
        adapter.Fill(t);
        foreach (DataRow tr in t.Rows)
        {
          al.Add((string)tr[0]);
        }
      }
      else
      {
        var schema = _dbCon.GetSchema("Tables");
        foreach (DataRow row in schema.Rows)
        {
          var tn = (string)row["TABLE_NAME"];
          var tp = (string)row["TABLE_TYPE"];
          // Rows with any other TABLE_TYPE value are skipped.
          if (tp == "TABLE")
            al.Add(tn);
        }
      }

      return al;
    }

    public System.Data.DataTable Columns()
    {
      if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        System.Data.DataTable t = new System.Data.DataTable();
        // DATABASE() limits the rows to the connection's current schema.
        MySqlConnector.MySqlDataAdapter adapter = new MySqlConnector.MySqlDataAdapter("SELECT * FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()", _dbMySqlConnection);
        adapter.Fill(t);
        return (t);
      }
      else if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        System.Data.DataTable t = new System.Data.DataTable();
        string dbName = !string.IsNullOrEmpty(_dbOdbc.Database) && !_dbOdbc.Database.Equals("null")
            ? _dbOdbc.Database
            : _dbProvider.GetProperty(DataBase_Controls.DbProvider.PropertyID.Database);
        // ODBC parameters are positional, so the "?" receives dbName and the "@db" name plays no
        // part in matching.
        System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter("SELECT * FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = ?", _dbOdbc);
        adapter.SelectCommand.Parameters.AddWithValue("@db", dbName);
        adapter.Fill(t);
        return (t);
      }
      else
      {
        return _dbCon.GetSchema("Columns");
      }
    }

    public System.Collections.Generic.List<string> ColumnNames(string tableName)
    {
      var al = new System.Collections.Generic.List<string>();

      if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        DataTable t = new DataTable();
        // Column 0 of SHOW COLUMNS is the field name, and the names come back in the order the
        // server lists them.
        MySqlConnector.MySqlDataAdapter adapter = new MySqlConnector.MySqlDataAdapter("Show COLUMNS from " + QuoteIdentifier(_dbMySqlConnection.Database) + "." + QuoteIdentifier(tableName), _dbMySqlConnection);
        adapter.Fill(t);
        foreach (DataRow tr in t.Rows)
          al.Add((string)tr[0]);
      }
      else if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        DataTable t = new DataTable();
        string dbName = !string.IsNullOrEmpty(_dbOdbc.Database) && !_dbOdbc.Database.Equals("null")
            ? _dbOdbc.Database
            : _dbProvider.GetProperty(DataBase_Controls.DbProvider.PropertyID.Database);
        System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter("Show COLUMNS from " + QuoteIdentifier(dbName) + "." + QuoteIdentifier(tableName), _dbOdbc);
        adapter.Fill(t);
        foreach (DataRow tr in t.Rows)
          al.Add((string)tr[0]);
      }
      else
      {
        var schema = _dbCon.GetSchema("Columns");
        var expr = "TABLE_NAME = '" + EscapeFilterValue(tableName) + "'";
        // DataTable.Select filters this table to one name and sorts the result by COLUMN_NAME.
        var rows = schema.Select(expr, "COLUMN_NAME");
        foreach (var row in rows)
          al.Add((string)row["COLUMN_NAME"]);
      }

      return al;
    }

    public int DataType(string tableName, string columnName)
    {
      if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.MySqlConnector)
      {
        DataTable t = new DataTable();
        MySqlConnector.MySqlDataAdapter adapter = new MySqlConnector.MySqlDataAdapter("Show COLUMNS from " + QuoteIdentifier(_dbMySqlConnection.Database) + "." + QuoteIdentifier(tableName), _dbMySqlConnection);
        adapter.Fill(t);

        foreach (DataRow c in t.Rows)
        {
          if ((string)c[0] == columnName)
          {
            // The type text is upper-cased and tested in a fixed order, so the first match wins.
            // "VARCHAR(255)" gives 130, "DECIMAL(10,2)" gives 2, "BIGINT" gives 2, and
            // "TINYINT(1)" also gives 2 because INT is tested before BOOL. A matching name whose
            // type fits no test lets the loop continue.
            var upper = ((string)c[1]).ToUpper();

            if (upper.Contains("INT")) return 2;
            if (upper.Contains("DECIMAL")) return 2;
            if (upper.Contains("NUMERIC")) return 2;
            if (upper.Contains("MONEY")) return 2;
            if (upper.Contains("FLOAT")) return 5;
            if (upper.Contains("REAL")) return 5;
            if (upper.Contains("DOUBLE")) return 5;
            if (upper.Contains("BIT")) return 11;
            if (upper.Contains("BOOL")) return 11;
            if (upper.Contains("CHAR")) return 130;
            if (upper.Contains("TEXT")) return 130;
            if (upper.Contains("BINARY")) return 130;
          }
        }

        // Reached when no column of that name exists or none of its type tests match.
        return 0;
      }
      else if (_dbProvider.Type == DataBase_Controls.DbProvider.ProviderType.ODBC)
      {
        DataTable t = new DataTable();
        string dbName = !string.IsNullOrEmpty(_dbOdbc.Database) && !_dbOdbc.Database.Equals("null")
            ? _dbOdbc.Database
            : _dbProvider.GetProperty(DataBase_Controls.DbProvider.PropertyID.Database);
        System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter("Show COLUMNS from " + QuoteIdentifier(dbName) + "." + QuoteIdentifier(tableName), _dbOdbc);
        adapter.Fill(t);

        foreach (DataRow c in t.Rows)
        {
          // This is the same name match and type mapping as the MySQL branch, run over the ODBC
          // connection.
          if ((string)c[0] == columnName)
          {
            var upper = ((string)c[1]).ToUpper();

            if (upper.Contains("INT")) return 2;
            if (upper.Contains("DECIMAL")) return 2;
            if (upper.Contains("NUMERIC")) return 2;
            if (upper.Contains("MONEY")) return 2;
            if (upper.Contains("FLOAT")) return 5;
            if (upper.Contains("REAL")) return 5;
            if (upper.Contains("DOUBLE")) return 5;
            if (upper.Contains("BIT")) return 11;
            if (upper.Contains("BOOL")) return 11;
            if (upper.Contains("CHAR")) return 130;
            if (upper.Contains("TEXT")) return 130;
            if (upper.Contains("BINARY")) return 130;
          }
        }

        return 0;
      }
      else
      {
        var schema = _dbCon.GetSchema("Columns");
        var row = schema.Select("TABLE_NAME = '" + EscapeFilterValue(tableName) + "' and COLUMN_NAME = '" + EscapeFilterValue(columnName) + "'");
        // DATA_TYPE from the first matching schema row is returned as it is.
        return (int)row[0]["DATA_TYPE"];
      }
    }

    private static string QuoteIdentifier(string name)
    {
      // Wraps the name in backticks and doubles any backtick inside it, so my`tab becomes
      // `my``tab`; null yields an empty quoted name.
      return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
    }

    private static string EscapeFilterValue(string value)
    {
      // Doubles single quotes for a DataTable.Select filter literal, so O'Brien becomes O''Brien.
      return (value ?? string.Empty).Replace("'", "''");
    }
  }
}
