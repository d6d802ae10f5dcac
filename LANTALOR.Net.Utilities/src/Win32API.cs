using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LANTALOR.Net.Utilities
{
	public static class Win32API
	{
		// API Constants.
		public const int WM_MOUSEWHEEL		= 0x20A;
		public const int WM_PAINT			= 0x000F;
		public const int WM_PRINTCLIENT		= 0x0318;
		public const int WM_ERASEBKGND		= 0x0014;

		// Constants for providing values to the SystemMetrics calls.
		public const int SM_CXVSCROLL		= 2;
		/// <summary>
		/// These are index values for GetSystemMetrics. They give the scroll bar widths and heights
		/// in pixels.
		/// </summary>
		public const int SM_CYHSCROLL		= 3;

		/// <summary>
		/// This is the RECT structure used extensively in some API Calls.
		/// It is copy and paste as is.
		/// </summary>
		public struct RECT
		{ 
			public int left; 
			public int top; 
			public int right; 
			public int bottom; 
		} 

		/// <summary>
		/// This is the PAINTSTRUCT structure used extensively in some API Calls.
		/// It is copy and paste as is.
		/// </summary>
		public struct PAINTSTRUCT
		{ 
			/// <summary>
			/// The fields must stay in native order. BeginPaint fills this structure, and EndPaint
			/// must receive the same instance for the same window.
			/// </summary>
			public IntPtr    hdc; 
			public int       fErase; 
			public Win32API.RECT  rcPaint; 
			public int       fRestore; 
			public int       fIncUpdate; 
			public int       Reserved1; 
			public int       Reserved2; 
			public int       Reserved3; 
			public int       Reserved4; 
			public int       Reserved5; 
			public int       Reserved6; 
			public int       Reserved7; 
			public int       Reserved8; 
		} 

		// If the length of the above structure != 64 bytes we got a problem.
		// PAINTSTRUCT.Length should be = 64 or we got trouble.

		// For all API calls see http://pinvoke.net/

		/// <summary>
		/// API to get the active window.
		/// </summary>
		[DllImport("User32.DLL",EntryPoint="GetActiveWindow")] 
		public	static extern IntPtr GetActiveWindow(); 

		[DllImport("User32.DLL",EntryPoint="SetForegroundWindow")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// API used to determinate a paritcular size of Window Border.
		/// </summary>
		[DllImport("User32.dll",EntryPoint="GetSystemMetrics")]
		public static extern int GetSystemMetrics(int nIndex);

		/// <summary>
		/// API to get the number of milliseconds since the system was started.
		/// </summary>
		public static long GetTickCount()
		{
			return NativeGetTickCount();
		}

		[DllImport("kernel32.dll",EntryPoint="GetTickCount")]
		private static extern uint NativeGetTickCount();

		/// <summary>
		/// API to paint window.
		/// </summary>
		[DllImport("User32.dll",EntryPoint="GetUpdateRect")] 
		public	static extern int GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);

		/// <summary>
		/// API to get the windows rectangle (position)
		/// </summary>
		[DllImportAttribute("User32.dll", EntryPoint="GetWindowRect", SetLastError=true)] 
		[return:MarshalAs(UnmanagedType.Bool)] 
		public	static extern bool GetWindowRect(IntPtr handle, ref RECT rect);

		/// <summary>
		/// API used for updating. Similar to CWnd->Paint() in MFC.
		/// </summary>
		[DllImport("User32.dll",EntryPoint="BeginPaint")] 
		public	static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct); 

		[DllImport("User32.dll",EntryPoint="EndPaint")] 
		public	static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

		/// <summary>
		/// API to check whether a window is enabled.
		/// </summary>
		[DllImport("user32.dll",EntryPoint="IsWindowEnabled")]
		public static extern bool IsWindowEnabled(IntPtr hWnd);

		/// <summary>
		/// API for Printer Setup.
		/// </summary>
		[DllImport("winspool.drv", EntryPoint="OpenPrinter", CharSet = CharSet.Auto)]
		public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPTStr)] string pPrinterName, out IntPtr phPrinter, IntPtr pDefault); 

		/// <summary>
		/// hPrinter must be a handle obtained from OpenPrinter.
		/// </summary>
		[DllImport("winspool.drv", EntryPoint="PrinterProperties", CharSet = CharSet.Auto)]
		public static extern bool PrinterProperties(IntPtr hWnd, IntPtr hPrinter);

		[DllImport("kernel32.dll", EntryPoint="CloseHandle", SetLastError=true)]
		public static extern int CloseHandle(IntPtr hObject); 


		/// <summary>
		/// Returns the user's "My Documents" path.
		/// </summary>
		public static string GetMyDocFolder()
		{
			// This is a MAX_PATH-sized buffer, the size SHGetPathFromIDList expects to write into.
			// The return codes are not checked, so on failure the result is an empty string.
			int nPathLength = 260;  // MAX_PATH;
			Win32API.FolderID folder = Win32API.FolderID.MyDocuments;
			IntPtr pidl = System.IntPtr.Zero;
			// The active window only serves as the owner for any shell UI. It may be zero.
			System.IntPtr hWnd = GetActiveWindow();
			Win32API.Shell32.SHGetSpecialFolderLocation(hWnd, (int)folder, out pidl);
			StringBuilder sFolderPath = new StringBuilder(nPathLength);
			Win32API.Shell32.SHGetPathFromIDList(pidl, sFolderPath);
			return sFolderPath.ToString();
		}

		/// <summary>
		/// Returns the user's "Application data" path.
		/// </summary>
		public static string GetApplicationDataFolder()
		{
			// This has the same buffer size as GetMyDocFolder. The return codes are also ignored
			// here, so failure yields an empty string.
			int nPathLength = 260;  // MAX_PATH;
			Win32API.FolderID folder = Win32API.FolderID.ApplicationData;
			IntPtr pidl = System.IntPtr.Zero;
			System.IntPtr hWnd = GetActiveWindow();
			Win32API.Shell32.SHGetSpecialFolderLocation(hWnd, (int)folder, out pidl);
			StringBuilder sFolderPath = new StringBuilder(nPathLength);
			Win32API.Shell32.SHGetPathFromIDList(pidl, sFolderPath);
			return sFolderPath.ToString();
		}

		/// <summary>
		/// FolderID values.
		/// </summary>
		public enum FolderID : int
		{
			/// <summary>
			/// These values are passed as the nFolder argument of SHGetSpecialFolderLocation, so
			/// each must equal the shell's own folder number. The order of the entries does not
			/// matter.
			/// </summary>
			Desktop						= 0x0,
			Printers					= 0x4,
			MyDocuments					= 0x5,
			Favorites					= 0x6, 
			Recent						= 0x8,
			SendTo						= 0x9,
			StartMenu					= 0xB,
			MyComputer					= 0x11,
			NetworkNeighborhood			= 0x12, 
			Templates					= 0x15,
			MyPictures					= 0x27,
			ApplicationData				= 0x1A,
			NetAndDialUpConnections		= 0x31
		}

		public class Shell32
		{
			/// <summary>
			/// API for browsing folders
			/// </summary>
			[DllImport("Shell32.DLL",EntryPoint="SHGetMalloc")] 
			public	static extern int SHGetMalloc( out IMalloc ppMalloc); 

			[DllImport("Shell32.DLL",EntryPoint="SHGetSpecialFolderLocation")] 
			public	static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl); 

			[DllImport("Shell32.DLL",EntryPoint="SHGetPathFromIDList")] 
			public	static extern int SHGetPathFromIDList(IntPtr pidl, StringBuilder Path); 

			[DllImport("Shell32.DLL",EntryPoint="SHBrowseForFolder", CharSet=CharSet.Auto)] 
			public	static extern IntPtr SHBrowseForFolder(ref BROWSEINFO bi); 

			// These enumerations are used in the BROWSEINFO structure.
			public delegate int BFFCALLBACK(IntPtr hwnd, uint uMsg, IntPtr lParam, IntPtr lpData) ; 

			[Flags] 
			public enum BffStyles
			{
				RestrictToFilesystem = 0x00000001,
				RestrictToDomain = 0x00000002,
				RestrictToSubfolders = 0x00000008,
				ShowTextBox = 0x00000010,
				ValidateSelection = 0x00000020,
				NewDialogStyle = 0x00000040,
				BrowseForComputer = 0x00001000,
				BrowseForPrinter = 0x00002000,
				BrowseForEverything= 0x00004000
			}; 
		
			/// <summary>
			/// The field order and packing must match the native structure exactly, or the shell
			/// reads the wrong fields.
			/// </summary>
			[StructLayout( LayoutKind.Sequential, Pack=8)] 
			public	struct BROWSEINFO
			{ 
				public	IntPtr hwndOwner; 
				public	IntPtr pidlRoot; 
				public	IntPtr pszDisplayName; 
				[MarshalAs( UnmanagedType.LPTStr)] 
				public	string lpszTitle; 
				public	int ulFlags; 
				/// <summary>
				/// The delegate handed over as a function pointer must be kept referenced while the
				/// dialog runs, or the garbage collector may free it before the callback fires.
				/// </summary>
				[MarshalAs( UnmanagedType.FunctionPtr)] 
				public	BFFCALLBACK lpfn; 
				public	IntPtr lParam; 
				public	int iImage;
			} 
		}

		// Needed for the browse for folder API.
		[ComImport, InterfaceType( ComInterfaceType.InterfaceIsIUnknown),
		 Guid("00000002-0000-0000-C000-000000000046")]
		public interface IMalloc
		{
			/// <summary>
			/// The slot order must match the native interface, because COM calls go through the
			/// vtable by position. Reordering or inserting a method breaks every call after it.
			/// </summary>
			[PreserveSig] IntPtr Alloc([In] int cb);
			[PreserveSig] IntPtr Realloc([In] IntPtr pv, [In] int cb);
			[PreserveSig] void Free([In] IntPtr pv);
			[PreserveSig] int GetSize([In] IntPtr pv);
			[PreserveSig] int DidAlloc(IntPtr pv);
			[PreserveSig] void HeapMinimize();
		}

		/// <summary>
		/// Makes a long value.
		/// </summary>
		private static int MakeLong(int LoWord, int HiWord)
		{
			// The low word is masked so that a negative value cannot spill into the high half.
			// Bits of the high word above 16 are shifted out. For example, (3, 5) gives
			// 0x00050003.
			return (((HiWord<<16)|(LoWord & 0xffff))); 
		}	

		/// <summary>
		/// Makes an IntPtr as output from the specified long value.
		/// </summary>
		private static IntPtr MakeLParam(int LoWord, int HiWord)
		{
			// This uses the same packing as MakeLong, widened to a pointer. A negative high word
			// yields a negative IntPtr.
			return ((System.IntPtr) ((HiWord << 16) | (LoWord & 0xffff)));
		}

		public static int HiWord(int number)  
		{ 
			// The high word is signed here: with the top bit set, the arithmetic shift keeps the
			// sign. For example, 0xFFFE0001 gives -2, so a negative value such as a wheel delta
			// survives. Otherwise 0x00050003 gives 5.
			if((number & 0x80000000)==0x80000000) 
			{
				return number>>16; 
			}
			return (number>>16) & 0xffff; 
		} 
		public static int LoWord(int number)  
		{ 
			// The low word is never sign-extended, so 0x0000FFFF gives 65535, not -1. Callers
			// needing a signed low part must convert it themselves.
			return number & 0xffff; 
		} 
	}
}
