/*
 * Wraps three database drivers (SqlClient for SQL Server, OLE DB and MySqlConnector) behind
 * classes that each open one connection in the constructor and run plain-text queries on it until
 * Dispose closes it. A failed open is logged to melriVik._eventLog rather than thrown, so callers
 * get an object either way and must rely on what the query methods return. The OLE DB and MySQL
 * classes null the connection on failure and report it through an errorCode of -1. The SqlClient
 * class keeps the unopened connection and skips queries by checking its state. Dispose nulls the
 * connection, after which every query takes the no-connection path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Diagnostics;

using MySqlConnector;

namespace melriVik
{
	/// <summary>
	/// Supports SqlClient access for MS-SQL
	/// </summary>
	public class DBAccess: IDisposable
	{
		private string m_connectionString;
		private SqlConnection m_connection;
		/// <summary>
		/// Command timeout handed to each SqlCommand, counted in seconds as
		/// SqlCommand.CommandTimeout counts it, so a query may run for up to 1000 seconds.
		/// </summary>
		private int m_timeout = 1000;

		/// Constructor
		/// The database name is not required
		/// The username and password are not required if the database uses a trusted connection
		public DBAccess(string server, string database, string userName, string password)
		{
			Init();

			// Because of Trim, a user name of only spaces also selects integrated security, and a
			// null user name throws here. For example, server "srv", database "db" and user ""
			// give "Data Source=srv;Initial Catalog=db;Integrated Security=SSPI;", and the
			// password is ignored.
			if( userName.Trim().Length == 0 )
			{
				m_connectionString = string.Format( "Data Source={0};Initial Catalog={1};Integrated Security=SSPI;", server, database );
			}
			else
			{
				m_connectionString = string.Format( "Server={0};Database={1};User ID={2};Password={3};Trusted_Connection=False;", server, database, userName, password );
			}

			m_connection = new SqlConnection();
			m_connection.ConnectionString = m_connectionString;
			try
			{
				m_connection.Open();
			}
			catch(Exception exception)
			{
				// The exception is not rethrown and m_connection stays set but not open, so the
				// query methods below see a state other than Open and do nothing.
				melriVik._eventLog.AddEvent( "DBAccess Open Exception " + exception.Message );
			}
		}

		public void Init()
		{
		}

		public void Dispose()
		{
			if( m_connection != null )
			{
				try
				{
					m_connection.Close();
				}
				catch(Exception ex)
				{
					System.Diagnostics.Debug.WriteLine( "Database dispose exception = " + ex.Message );
				}
				// Nulling makes a second Dispose a no-op and sends later queries down their
				// no-connection path.
				m_connection = null;
			}
		}

		public void Query_ExecuteNonQuery( string query )
		{
			if( m_connection != null )
			{
				// A closed or never-opened connection makes this a silent no-op, but exceptions
				// from ExecuteNonQuery itself are not caught and reach the caller.
				if( m_connection.State == ConnectionState.Open )
				{
					using ( SqlCommand command = new SqlCommand() )
					{
						command.CommandType = CommandType.Text;
						command.CommandTimeout = m_timeout;
						command.CommandText = query;
						command.Connection = m_connection;
						command.Transaction = null;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		public DataSet Query_ExecuteQuery( string query )
		{
			// Created before the checks so that a closed or missing connection yields an empty
			// DataSet rather than null; exceptions from Fill still propagate.
			DataSet dataSet = new DataSet();
			if( m_connection != null )
			{
				if( m_connection.State == ConnectionState.Open )
				{

					using ( SqlCommand command = new SqlCommand() )
					{
						command.CommandType = CommandType.Text;
						command.CommandTimeout = m_timeout;
						command.CommandText = query;
						command.Connection = m_connection;
						command.Transaction = null;

						using ( SqlDataAdapter adapter = new SqlDataAdapter() )
						{
							adapter.SelectCommand = command;
							// Fill adds one table per result set the query returns, so a batch of
							// several SELECTs gives several tables.
							adapter.Fill( dataSet );
						}
					}
				}
			}
			return dataSet;
		}
	}

	/// <summary>
	/// Database access using oledb
	/// </summary>
	public class OleDBAccess: IDisposable
	{
		private OleDbConnection m_connection;
		private string m_connectionString;

		/// Constructor
		public OleDBAccess( string connectionString )
		{ 
			m_connectionString = connectionString;

			// Under Mono the OleDbConnection constructor throws and the half-made object's
			// finalizer then ends the process, so none is made there: as when Open fails below.
			if (Type.GetType("Mono.Runtime") != null)
			{
				melriVik._eventLog.AddEvent("OLE DB is not available under Mono; no connection for " + connectionString);
				return;
			}

			m_connection = new OleDbConnection();
			m_connection.ConnectionString = m_connectionString;
			// On failure the connection is disposed and nulled, so later queries return 0 or an
			// empty table with errorCode set to -1.
			try
			{
				m_connection.Open();
			}
			catch (Exception exception)
			{
				melriVik._eventLog.AddEvent( "OleDBAccess Open Exception " + exception.Message );
				m_connection.Dispose();
				m_connection = null;
			}
		}

		public void Dispose()
		{
			if( m_connection != null )
			{
				try
				{
					m_connection.Close();
					m_connection.Dispose();
				}
				catch(Exception ex)
				{
					System.Diagnostics.Debug.WriteLine( "Database dispose exception = " + ex.Message );
				}
				m_connection = null;
			}
		}

		/// <summary>
		/// Returns the affected row count, or 0 with errorCode -1 when there is no connection or the
		/// command throws.
		/// </summary>
		public Int32 Query_ExecuteNonQuery( string query, out Int32 errorCode )
		{
			// Callers must read errorCode, since a return of 0 is also what a successful statement
			// that touches no rows gives.
			errorCode = m_connection != null ? 0 : -1;
			if( m_connection != null )
			{
				try
				{
					OleDbCommand cmd = new OleDbCommand( query, m_connection );
					return cmd.ExecuteNonQuery();
				}
				catch( Exception exception )
				{
					melriVik._eventLog.AddEvent( "Query_ExecuteNonQuery Exception " + exception.Message );
					errorCode = -1;
				}
			}
			return 0;
		}

		public DataTable Query_ExecuteQuery( string query, out Int32 errorCode )
		{
			errorCode = m_connection != null ? 0 : -1;
			DataTable dataTable = new DataTable();
			if( m_connection != null )
			{
				try
				{
					OleDbCommand cmd = new OleDbCommand( query, m_connection );

					using(OleDbDataReader reader = cmd.ExecuteReader())
					{
						// When the result has no rows Load is skipped, so the returned table then
						// has no columns either, while errorCode stays 0.
						if( reader.HasRows )
						{
							dataTable.Load( reader );
						}
					}
				}
				catch( Exception exception )
				{
					melriVik._eventLog.AddEvent( "Query_ExecuteQuery Exception " + exception.Message );
					errorCode = -1;
				}
			}
			return dataTable;
		}
	}

	/// <summary>
	/// Database access using MySqlConnector (NuGet library)
	/// </summary>
	public class MySqlAccess : IDisposable
	{
		private MySqlConnection m_connection;
		private string m_connectionString;

		/// Constructor
		public MySqlAccess(string connectionString)
		{
			m_connectionString = connectionString;

			// Unlike OleDBAccess there is no Mono check here; a failed open disposes and nulls the
			// connection the same way, leaving errorCode -1 for every later query.
			m_connection = new MySqlConnection();
			m_connection.ConnectionString = m_connectionString;
			try
			{
				m_connection.Open();
			}
			catch (Exception exception)
			{
				melriVik._eventLog.AddEvent("MySqlAccess Open Exception " + exception.Message);
				m_connection.Dispose();
				m_connection = null;
			}
		}

		public void Dispose()
		{
			if (m_connection != null)
			{
				try
				{
					m_connection.Close();
					m_connection.Dispose();
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine("Database dispose exception = " + ex.Message);
				}
				m_connection = null;
			}
		}

		public Int32 Query_ExecuteNonQuery(string query, out Int32 errorCode)
		{
			// Same contract as OleDBAccess: 0 is returned both on failure and when no rows are
			// affected, so errorCode decides which.
			errorCode = m_connection != null ? 0 : -1;
			if (m_connection != null)
			{
				try
				{
					MySqlCommand cmd = new MySqlCommand(query, m_connection);
					return cmd.ExecuteNonQuery();
				}
				catch (Exception exception)
				{
					melriVik._eventLog.AddEvent("Query_ExecuteNonQuery Exception " + exception.Message);
					errorCode = -1;
				}
			}
			return 0;
		}

		public DataTable Query_ExecuteQuery(string query, out Int32 errorCode)
		{
			errorCode = m_connection != null ? 0 : -1;
			DataTable dataTable = new DataTable();
			if (m_connection != null)
			{
				try
				{
					// https://mysqlconnector.net/api/mysqlconnector/mysqldataadapter/
					MySqlDataAdapter mySqlDataAdapter = new MySqlDataAdapter(query, m_connection);
					// The adapter fills the table straight from the query, without the HasRows
					// check the OLE DB version makes.
					mySqlDataAdapter.Fill(dataTable);

				}
				catch (Exception exception)
				{
					melriVik._eventLog.AddEvent("Query_ExecuteQuery Exception " + exception.Message);
					errorCode = -1;
				}
			}
			return dataTable;
		}
	}
}
