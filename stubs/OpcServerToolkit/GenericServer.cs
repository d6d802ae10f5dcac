// Stands in for the OPC server toolkit's GenericServer (the base class of a plug-in; the toolkit,
// a third-party OPC DA/UA server program, is not in the repository) and the OPC types the
// plug-in NSPlugin uses. The server's item cache does the real work: items added by the plug-in,
// with their access rights, values (copied), qualities and time stamps, which the host lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NSPlugin
{
    /// <summary>OPC access rights of an item.</summary>
    public enum OPCAccess
    {
        READABLE = 1,
        WRITEABLE = 2,
        READWRITEABLE = 3
    }

    /// <summary>OPC quality codes.</summary>
    public enum OPCQuality
    {
        NOT_CONNECTED = 0x08,
        OUT_OF_SERVICE = 0x1C,
        GOOD = 0xC0
    }

    public enum OpcServerState
    {
        RUNNING = 1
    }

    /// <summary>A value a client writes to an item (Handle is the plug-in's item handle).</summary>
    public class DeviceItemValue
    {
        public int Handle;
        public object Value;
    }

    /// <summary>The client request that calls the plug-in.</summary>
    public class ServerInstanceInfo
    {
    }

    /// <summary>One item of the server's cache.</summary>
    public class ServerItem
    {
        public int Handle;
        public string ItemId;
        public int AccessRights;
        /// <summary>The data type the item was added with (its initial value's type).</summary>
        public Type CanonicalType;
        public object Value;
        public short Quality;
        public DateTime Timestamp;
        public int ScanRate;
    }

    public class GenericServer
    {
        const int S_OK = 0;
        const int E_FAIL = unchecked((int)0x80004005);

        static readonly object _lock = new object();
        static readonly Dictionary<int, ServerItem> _items = new Dictionary<int, ServerItem>();

        /// <summary>True when the server program runs as an OPC UA server, false for OPC DA.</summary>
        public static bool IsUA { get; set; }

        /// <summary>Number of connected clients.</summary>
        public static int ClientCount { get; set; }

        /// <summary>The cache's items by handle.</summary>
        public static List<ServerItem> Items
        {
            get { lock (_lock) return _items.Values.OrderBy(i => i.Handle).ToList(); }
        }

        public static ServerItem FindItem(string itemId)
        {
            lock (_lock) return _items.Values.FirstOrDefault(i => i.ItemId == itemId);
        }

        public static int AddItem(int appItemHandle, string itemId, int accessRights, object initValue, short quality, DateTime timestamp, int scanRate)
        {
            lock (_lock)
            {
                if (_items.ContainsKey(appItemHandle))
                    return E_FAIL;
                _items[appItemHandle] = new ServerItem
                {
                    Handle = appItemHandle, ItemId = itemId, AccessRights = accessRights, CanonicalType = initValue?.GetType(),
                    Value = Copy(initValue), Quality = quality, Timestamp = timestamp, ScanRate = scanRate
                };
                return S_OK;
            }
        }

        public static int SetItemValue(int appItemHandle, object value, short quality, DateTime timestamp)
        {
            lock (_lock)
            {
                if (!_items.TryGetValue(appItemHandle, out ServerItem item))
                    return E_FAIL;
                item.Value = Copy(value);
                item.Quality = quality;
                item.Timestamp = timestamp;
                return S_OK;
            }
        }

        static object Copy(object value)
        {
            return value is Array array ? array.Clone() : value;
        }

        /// <summary>The refresh rate the server runs with, in RefreshRateUnits.</summary>
        public static int RefreshRate { get; set; }

        /// <summary>The unit of RefreshRate ('m' for milliseconds).</summary>
        public static char RefreshRateUnits { get; set; }

        /// <summary>
        /// The server's parameters: its refresh rate and unit, and the number of items it already
        /// holds in its cache (0 at a first start). reserved is 0.
        /// </summary>
        public int GetServerParameters(out int refreshRate, out int numItems, out int reserved, out char refreshRateUnits)
        {
            refreshRate = RefreshRate;
            lock (_lock) numItems = _items.Count;
            reserved = 0;
            refreshRateUnits = RefreshRateUnits;
            return S_OK;
        }

        public static int GetServerInstanceInfo(int instanceHandle, out ServerInstanceInfo[] info)
        {
            info = new[] { new ServerInstanceInfo() };
            return S_OK;
        }

        public static int GetServerInfo(out OpcServerState state, out int clientCount, out int[] bandwidths)
        {
            state = OpcServerState.RUNNING;
            clientCount = ClientCount;
            bandwidths = new int[0];
            return S_OK;
        }
    }
}
