/*
 * Wraps a native library's cdecl, ANSI exports for loading and storing an IO map container at a
 * given file path; each public method copies the path into a StringBuilder and returns the native
 * call's Boolean result unchanged.
 */
using System.Runtime.InteropServices;
using System.Text;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.Project
{
    public sealed class IODll32
    {
        const string _iodll32DLL = @".\IODLL32.dll";

        [DllImport(_iodll32DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "LoadIOMapContainer")]
        static extern bool iodll32Load(StringBuilder tioFilePath,
                                  ref int rtidChangeCount);

        public bool LoadIOMap(string tioFilePath, out int rtidChangeCount)
        {
            StringBuilder tioFilenamePath = new StringBuilder(tioFilePath);
            // The count is set to zero before being passed by reference, so callers read zero
            // unless the native load writes another value.
            rtidChangeCount = 0;
            return iodll32Load(tioFilenamePath, ref rtidChangeCount);
        }

        [DllImport(_iodll32DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_iodll32UpdateRTIDForMappings")]
        static extern uint iodll32UpdateRTID();

        [DllImport(_iodll32DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "StoreIOMapContainer")]
        static extern bool iodll32Save(StringBuilder tioFilePath);

        public bool SaveIOMap(string tioFilePath)
        {
            StringBuilder tioFilenamePath = new StringBuilder(tioFilePath);
            return iodll32Save(tioFilenamePath);
        }
    }
}
