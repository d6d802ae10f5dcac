// Stands in for the OPC server program (a third-party OPC DA/UA server, not in the repository)
// that loads the plug-in NSPluginNet4.dll: it loads the plug-in in DA mode (or UA with --ua), has
// it create its items, and takes commands on its input as the server's clients would:
//   list                     every item of the server's cache: id = value (quality, access)
//   write <ItemId> <value>   a client write (arrays: comma-separated values)
//   quit                     the server shuts down (also at the end of the input)
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using NSPlugin;

namespace NSPluginHostStandIn
{
    static class HostProgram
    {
        static object _plugin;

        static int Main(string[] args)
        {
            GenericServer.IsUA = args.Contains("--ua");
            GenericServer.ClientCount = 1;
            GenericServer.RefreshRate = 100;
            GenericServer.RefreshRateUnits = 'm';
            string path = args.FirstOrDefault(a => a != "--ua") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NSPluginNet4.dll");

            Type pluginType = Assembly.LoadFrom(path).GetType("NSPlugin.AppPlugin", true);
            _plugin = Activator.CreateInstance(pluginType);
            Call("GetModeDefinitions", new object[8]);
            Call("CreateServerItems", "");
            Console.WriteLine("{0} loaded ({1} mode): {2} items", Path.GetFileName(path), GenericServer.IsUA ? "UA" : "DA", GenericServer.Items.Count);

            string command;
            while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
            {
                string[] words = command.Trim().Split(new[] { ' ' }, 3);
                if (words[0] == "list")
                {
                    foreach (ServerItem item in GenericServer.Items)
                        Console.WriteLine("{0} = {1} ({2}, {3})", item.ItemId, Format(item.Value), (OPCQuality)item.Quality, (OPCAccess)item.AccessRights);
                }
                else if (words[0] == "write" && words.Length == 3)
                {
                    Console.WriteLine(Write(words[1], words[2]));
                }
                else if (words[0] != "")
                {
                    Console.WriteLine("error: unknown command " + words[0]);
                }
            }
            Call("ShutdownSignal");
            Console.WriteLine("shut down");
            return 0;
        }

        static object Call(string method, params object[] args)
        {
            return _plugin.GetType().GetMethod(method).Invoke(_plugin, args);
        }

        static string Write(string itemId, string text)
        {
            ServerItem item = GenericServer.FindItem(itemId);
            if (item == null)
                return "error: no item " + itemId;
            object value;
            try
            {
                // A client's value comes in as the item's own data type.
                Type type = item.CanonicalType;
                value = type.IsArray
                    ? ToArray(type.GetElementType(), text.Split(','))
                    : Convert(type, text);
            }
            catch (FormatException e)
            {
                return "error: " + e.Message;
            }
            var args = new object[] { 1, new[] { new DeviceItemValue { Handle = item.Handle, Value = value } }, null };
            Call("WriteItems", args);
            int error = ((int[])args[2])[0];
            return error == 0 ? "ok" : string.Format("error 0x{0:X8}", error);
        }

        static Array ToArray(Type elementType, string[] texts)
        {
            Array array = Array.CreateInstance(elementType, texts.Length);
            for (int i = 0; i < texts.Length; i++)
                array.SetValue(Convert(elementType, texts[i].Trim()), i);
            return array;
        }

        static object Convert(Type type, string text)
        {
            if (type == typeof(bool))
                return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type == typeof(string))
                return text;
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static string Format(object value)
        {
            if (value is Array array)
                return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
