/*
 * Holds a database connection string as a map from property ids to values, plus an order list, and
 * turns them back into text. It is filled either by parsing a string, which records the properties
 * in the order they appear, or from a provider type, which sets that provider's order and default
 * values. GetConnectionString walks the order list and writes each stored property as name=value;
 * using the static name maps that the static constructor fills once. Only properties in the order
 * list are written, so a property that is stored but not ordered stays out of the text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using LANTALOR.Net.Utilities;
// ReSharper disable UnusedMember.Global

namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
    public class DbProvider
    {
        /// <summary>
        /// None is the fallback for an empty or unknown provider name; it has no entry in
        /// Provider2Name or Provider2Desc, so Name and the type constructor throw
        /// KeyNotFoundException for it.
        /// </summary>
        public enum ProviderType
        {
            None,
            OleDbACE,
            OleDbJet,
            OleDbOracle,
            OleDbSQLServer,
            OleDbODBC,
            OleDbSimple,
            MySqlConnector,
            ODBC
        };

        /// <summary>
        /// Each id needs a matching text name in both property maps of InitializeMaps; the last
        /// four are the keys of an ODBC DSN string.
        /// </summary>
        public enum PropertyID
        {
            Provider,
            DataSource,
            UserID,
            Password,
            Location,
            Locale,
            Mode,
            InitialCatalog,     // save the current / default database
            ExtProperties,
            SecurityInfo,
            IntegratedSecurity,
            Port,
            // For ODBC
            DataSourceName,
            Database,
            Uid,
            Pwd,
        };

        /// <summary>
        /// Decides which properties are written and in what order; Parse and SetDefaultProperties
        /// replace it rather than merge into it.
        /// </summary>
        public List<PropertyID> PropertyOrder;
        /// <summary>
        /// Keyed by id, so each property is held at most once.
        /// </summary>
        public Dictionary<PropertyID, string> PropertyBag;
        
        /// <summary>
        /// PropertyId2Name gives the text written to the string, and Name2PropertyId reads that
        /// text back in Parse, so the two must stay exact mirrors.
        /// </summary>
        public static readonly Dictionary<PropertyID, string> PropertyId2Name;
        public static readonly Dictionary<string, PropertyID> Name2PropertyId;
        public static readonly Dictionary<ProviderType, string> Provider2Name;
        public static readonly Dictionary<ProviderType, string> Provider2Desc;

        /// <summary>
        /// Set by the type constructor and ChangeType, or worked out from the Provider value by
        /// Parse.
        /// </summary>
        public ProviderType Type { get; private set; }
        public string Name => Provider2Name[Type];
        public string DataSource => GetProperty(PropertyID.DataSource);

        /// <summary>
        /// Creates the maps and then fills them, so they are ready before any instance or static
        /// member is used.
        /// </summary>
        static DbProvider()
        {
            PropertyId2Name = new Dictionary<PropertyID, string>();
            Name2PropertyId = new Dictionary<string, PropertyID>();
            Provider2Name = new Dictionary<ProviderType, string>();
            Provider2Desc = new Dictionary<ProviderType, string>();
            
            InitializeMaps();
        }

        /// <summary>
        /// When false, properties with a null or empty value are left out of the text.
        /// SetDefaultProperties sets it to true for Jet, MySqlConnector and ODBC, and nothing sets
        /// it back to false, so it stays on for the life of the instance.
        /// </summary>
        bool _includeBlanks;

        /// <summary>
        /// Throws LantalorParseException on null and, as Parse does, on a duplicate or unknown
        /// property name.
        /// </summary>
        public DbProvider(string connectionString)
        {
            Parse(connectionString);
        }

        /// <summary>
        /// The Provider value is stored before SetDefaultProperties, and each of its order lists
        /// starts with Provider, so it is the first pair written.
        /// </summary>
        public DbProvider(ProviderType type)
        {
            Type = type;
            PropertyBag = new Dictionary<PropertyID, string>();
            SetProperty(PropertyID.Provider, Provider2Name[type]);
            SetDefaultProperties();
        }

        /// <summary>
        /// Drops every earlier value, including the data source and credentials, and starts again
        /// from the new type's defaults.
        /// </summary>
        public void ChangeType(ProviderType type)
        {
            PropertyBag.Clear();
            Type = type;
            PropertyBag.Add(PropertyID.Provider, Provider2Name[type]);
            SetDefaultProperties();
        }

        public string GetConnectionString()
        {
            var sb = new StringBuilder();
            foreach (var name in PropertyOrder)
            {
                if (!PropertyBag.ContainsKey(name)) continue;
                var val = PropertyBag[name];
                if (!_includeBlanks && string.IsNullOrEmpty(val)) continue;
                sb.Append(PropertyId2Name[name] + "=" + val + ";");
            }
                
            return sb.ToString();
        }

        /// <summary>
        /// Same walk as GetConnectionString, but it leaves out the Provider pair; the other pairs
        /// keep their order.
        /// </summary>
        public string GetConnectionStringNoProvider()
        {
            var sb = new StringBuilder();
            foreach (var name in PropertyOrder)
            {
                if (!PropertyBag.ContainsKey(name)) continue;
                if(name == PropertyID.Provider) continue;
                var val = PropertyBag[name];
                if (!_includeBlanks && string.IsNullOrEmpty(val)) continue;
                sb.Append(PropertyId2Name[name] + "=" + val + ";");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Returns an empty string for a missing id, so callers cannot tell a missing value from a
        /// blank one.
        /// </summary>
        public string GetProperty(PropertyID id)
        {
            return PropertyBag.ContainsKey(id) ? PropertyBag[id] : "";
        }

        /// <summary>
        /// Adds or overwrites and always returns true; it does not touch PropertyOrder, so a
        /// property outside the order list is stored but never written.
        /// </summary>
        public bool SetProperty(PropertyID id, string value)
        {
            if(!PropertyBag.ContainsKey(id))    PropertyBag.Add(id, value);
            else                                PropertyBag[id] = value;
            return true;
        }

        /// <summary>
        /// Unlike SetProperty, this keeps an existing value and returns null; otherwise it returns
        /// the value just stored.
        /// </summary>
        public string AddProperty(PropertyID id, string name, string value)
        {
            if (PropertyBag.ContainsKey(id)) return null;
            PropertyBag.Add(id, value);
            return PropertyBag[id];
        }

        /// <summary>
        /// Removing an absent id does nothing.
        /// </summary>
        public void RemoveProperty(PropertyID id)
        {
            PropertyBag.Remove(id);
        }

        /// <summary>
        /// Parse replaces PropertyBag and PropertyOrder before it can fail, so after a false result
        /// they hold only the pairs read before the bad one.
        /// </summary>
        public bool TryParse(string connectionString)
        {
            try
            {
                Parse(connectionString);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        // Parse connectionString into a propoerty dictionary, remember the 
        // order of properties as parsed.
        public void Parse(string connectionString)
        {
            // Null is an error, but an empty string gives an empty bag and order with Type None.
            if(connectionString == null)
                throw new LantalorParseException("Connection string cannot be null");

            PropertyBag = new Dictionary<PropertyID, string>();
            PropertyOrder = new List<PropertyID>();

            if(connectionString == "")
                return;

            // Each name=value chunk between semicolons is one property, and empty chunks come from
            // a trailing or doubled semicolon. A chunk with no '=' or with more than one is
            // skipped, so a value that contains '=' is dropped.
            var params_ = connectionString.Split(';');
            foreach (var param in params_)
            {
                if (param == "")
                    continue;

                var nvp = param.Split('=');
                if (nvp.Length != 2)
                    continue;

                // Names must match the map text exactly, case and spaces included. The assert
                // checks only debug builds; otherwise the lookup throws KeyNotFoundException for
                // an unknown name, and Add throws ArgumentException when a name repeats.
                Debug.Assert(Name2PropertyId.ContainsKey(nvp[0]));
                var id = Name2PropertyId[nvp[0]];
                PropertyOrder.Add(id);
                PropertyBag.Add(id, nvp[1]);
            }

            // Parsing never applies defaults or sets _includeBlanks, and the type comes only from
            // the Provider value. For example, Provider=MSOLEDBSQL;Data Source=srv; gives the
            // order Provider, DataSource and Type OleDbSQLServer.
            Type = ParseProviderType(GetProperty(PropertyID.Provider));
        }

        /// <summary>
        /// Sets the order list for Type and seeds the values that provider starts with; for None,
        /// PropertyOrder is left as it was.
        /// </summary>
        void SetDefaultProperties()
        {
            switch (Type)
            {
                case ProviderType.None:
                    break;
                // Jet keeps blank values in the text, so Data Source and Password are written even
                // when they are empty.
                case ProviderType.OleDbJet:
                    PropertyOrder = new List<PropertyID> {
                        PropertyID.Provider,
                        PropertyID.DataSource,
                        PropertyID.UserID,
                        PropertyID.Password,
                    };
                    SetProperty(PropertyID.DataSource, "");
                    SetProperty(PropertyID.UserID, "admin");
                    SetProperty(PropertyID.Password, "");
                    _includeBlanks = true;
                    break;
                // These types share one order and seed no values, so only what the caller sets
                // later is written, and blanks are left out unless an earlier type on this
                // instance turned blanks on.
                case ProviderType.OleDbACE:
                case ProviderType.OleDbOracle:
                case ProviderType.OleDbSQLServer:
                case ProviderType.OleDbODBC:
                case ProviderType.OleDbSimple:
                    PropertyOrder = new List<PropertyID> {
                        PropertyID.Provider,
                        PropertyID.DataSource,
                        PropertyID.InitialCatalog,
                        PropertyID.UserID,
                        PropertyID.Password,
                        PropertyID.IntegratedSecurity,
                    };
                    break;
                case ProviderType.MySqlConnector:
                    PropertyOrder = new List<PropertyID> {
                        PropertyID.Provider,
                        PropertyID.DataSource,
                        PropertyID.Port,
                        PropertyID.UserID,
                        PropertyID.Password,
                        PropertyID.InitialCatalog,
                    };
                    SetProperty(PropertyID.DataSource, "127.0.0.1");
                    SetProperty(PropertyID.Port, "3306");
                    SetProperty(PropertyID.UserID, "root");
                    SetProperty(PropertyID.Password, "");
                    SetProperty(PropertyID.InitialCatalog, "");
                    _includeBlanks = true;
                    break;
                case ProviderType.ODBC:
                    PropertyOrder = new List<PropertyID> {
                        PropertyID.Provider,
                        PropertyID.DataSourceName,
                        PropertyID.Uid,
                        PropertyID.Pwd,
                        PropertyID.Database
                    };
                    SetProperty(PropertyID.DataSourceName, "");
                    SetProperty(PropertyID.Uid, "");
                    SetProperty(PropertyID.Pwd, "");
                    SetProperty(PropertyID.Database, "");
                    _includeBlanks = true;
                    break;
            }
        }

        /// <summary>
        /// Matches by case-sensitive substring and the first hit wins, so the order of the tests
        /// matters: a name containing Enumerator is None whatever else it holds. Each Provider2Name
        /// value maps back to its own type; for example, Microsoft.ACE.OLEDB.16.0 gives OleDbACE,
        /// while Microsoft.ACE.OLEDB.12.0 matches nothing and gives None.
        /// </summary>
        public static ProviderType ParseProviderType(string providerName)
        {
            if (string.IsNullOrEmpty(providerName))
                return ProviderType.None;

            if (providerName.Contains("Enumerator"))
                return ProviderType.None;

            if (providerName.Contains("ACE.OLEDB.16.0"))
                return ProviderType.OleDbACE;
            if (providerName.Contains("Jet.OLEDB.4.0"))
                return ProviderType.OleDbJet;
            if (providerName.Contains("MSOLEDBSQL"))
                return ProviderType.OleDbSQLServer;
            if (providerName.Contains("MSDASQL"))
                return ProviderType.OleDbODBC;
            if (providerName.Contains("MSDAORA"))
                return ProviderType.OleDbOracle;
            if (providerName.Contains("MySqlConnector"))
                return ProviderType.MySqlConnector;
            if (providerName.Contains("ODBC"))
                return ProviderType.ODBC;

            return ProviderType.None;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each id and each name can be listed only
        /// once; a PropertyID added to the enum needs lines in both property maps, or writing or
        /// parsing it throws.
        /// </summary>
        static void InitializeMaps()
        {
            PropertyId2Name.Add(PropertyID.Provider, "Provider");
            PropertyId2Name.Add(PropertyID.DataSource, "Data Source");
            PropertyId2Name.Add(PropertyID.UserID, "User ID");
            PropertyId2Name.Add(PropertyID.Password, "Password");
            PropertyId2Name.Add(PropertyID.Location, "Location");
            PropertyId2Name.Add(PropertyID.Locale, "Local ID");
            PropertyId2Name.Add(PropertyID.Mode, "Mode");
            PropertyId2Name.Add(PropertyID.InitialCatalog, "Initial Catalog");
            PropertyId2Name.Add(PropertyID.ExtProperties, "Extended Properties");
            PropertyId2Name.Add(PropertyID.SecurityInfo, "Persist Security Info");
            PropertyId2Name.Add(PropertyID.IntegratedSecurity, "Integrated Security");
            PropertyId2Name.Add(PropertyID.Port, "Port");
            PropertyId2Name.Add(PropertyID.DataSourceName, "DSN");
            PropertyId2Name.Add(PropertyID.Database, "Database");
            PropertyId2Name.Add(PropertyID.Uid, "UID");
            PropertyId2Name.Add(PropertyID.Pwd, "PWD");


            Name2PropertyId.Add("Provider", PropertyID.Provider);
            Name2PropertyId.Add("Data Source", PropertyID.DataSource);
            Name2PropertyId.Add("User ID", PropertyID.UserID);
            Name2PropertyId.Add("Password", PropertyID.Password);
            Name2PropertyId.Add("Location", PropertyID.Location);
            Name2PropertyId.Add("Local ID", PropertyID.Locale);
            Name2PropertyId.Add("Mode", PropertyID.Mode);
            Name2PropertyId.Add("Initial Catalog", PropertyID.InitialCatalog);
            Name2PropertyId.Add("Extended Properties", PropertyID.ExtProperties);
            Name2PropertyId.Add("Persist Security Info", PropertyID.SecurityInfo);
            Name2PropertyId.Add("Integrated Security", PropertyID.IntegratedSecurity);
            Name2PropertyId.Add("Port", PropertyID.Port);
            Name2PropertyId.Add("DSN", PropertyID.DataSourceName);
            Name2PropertyId.Add("Database", PropertyID.Database);
            Name2PropertyId.Add("UID", PropertyID.Uid);
            Name2PropertyId.Add("PWD", PropertyID.Pwd);

            // These are the Provider values written by the type constructor and ChangeType, and
            // ParseProviderType has to recognise each of them.
            Provider2Name.Add(ProviderType.OleDbACE, "Microsoft.ACE.OLEDB.16.0");
            Provider2Name.Add(ProviderType.OleDbJet, "Microsoft.Jet.OLEDB.4.0");
            Provider2Name.Add(ProviderType.OleDbSQLServer, "MSOLEDBSQL");
            Provider2Name.Add(ProviderType.OleDbODBC, "MSDASQL");
            Provider2Name.Add(ProviderType.OleDbOracle, "MSDAORA");
            Provider2Name.Add(ProviderType.MySqlConnector, "MySqlConnector");
            Provider2Name.Add(ProviderType.ODBC, "ODBC");

            Provider2Desc.Add(ProviderType.OleDbACE, "Microsoft.ACE.OLEDB.16.0 (*.mdb, *.accdb)");
            Provider2Desc.Add(ProviderType.OleDbJet, "Microsoft.Jet.OLEDB.4.0 (*.mdb)");
            Provider2Desc.Add(ProviderType.OleDbSQLServer, "MSOLEDBSQL (SQL Server)");
            Provider2Desc.Add(ProviderType.OleDbODBC, "MSDASQL (ODBC Database)");
            Provider2Desc.Add(ProviderType.OleDbOracle, "MSDAORA {Oracle)");
            Provider2Desc.Add(ProviderType.MySqlConnector, "MySqlConnector (MySQL)");
            Provider2Desc.Add(ProviderType.ODBC, "ODBC DSN (Data Source Name)");
        }
    }
}
