/*
 * Lets managed code call native Windows and C runtime functions directly, and keeps process-wide
 * static state at fixed addresses. Nearly every member is an extern declaration whose body runs in
 * native code: Win32 kernel, registry, service control, event log, security descriptors and ACLs,
 * COM activation, OLE variants and safe arrays, the message loop, and C runtime string, character
 * and memory routines. Arguments are raw pointers, so callers own every buffer and handle they
 * pass in. They must also free whatever these functions allocate, using the matching release call.
 * The fields at the end are static slots for pointers, indexes, counters and Progress values.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Security;
using DisplayClassLibrary;

    /// <summary>
    /// Every member is static, so the class serves only as a holder of native entry points and
    /// shared fields, reachable within its own assembly. DecodePointer undoes EncodePointer within
    /// the same process, so an encoded pointer must be decoded before it is called or dereferenced.
    /// The reliability contract declares that the call will not corrupt state and succeeds inside
    /// constrained execution regions.
    /// </summary>
    internal class Module1
    {
        // Functions
        [DllImport("KERNEL32.dll", EntryPoint="DecodePointer"), SecurityCritical, SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        public static extern unsafe void* DecodePointer(void* _Ptr);
        /// <summary>
        /// Returns an opaque encoding of the pointer that only DecodePointer in the same process
        /// turns back into the original. An encoded value should therefore be compared or used only
        /// after it has been decoded.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint="EncodePointer"), SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* EncodePointer(void* _Ptr);
        /// <summary>
        /// Marked Unmanaged with no DllImport library. PreserveSig returns the uint result exactly
        /// as the native code produces it, with no HRESULT translation.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern uint _wWinMainCRTStartup();
        /// <summary>
        /// Writes the user name of the calling thread's security context into p0. p1 is in/out: the
        /// buffer size in characters on entry, and the count written including the terminator on
        /// return. A zero result means failure; a buffer that is too small fails and reports the
        /// needed size in p1. SetLastError makes the runtime save the error for
        /// Marshal.GetLastWin32Error. SuppressUnmanagedCodeSecurity, used throughout, skips the
        /// runtime stack walk for unmanaged-code permission on each call.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetUserNameW(char* p0, uint* p1);
        /// <summary>
        /// The __Cxx helpers here and below belong to the C++ runtime's exception support. They
        /// take native exception records and frames as untyped pointers, which must stay valid for
        /// the whole call, and they use Cdecl because they are C runtime functions rather than
        /// Win32 APIs.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int __CxxQueryExceptionSize();
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int __CxxDetectRethrow(void* p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
        /// <summary>
        /// Releases one level of ownership. A thread that entered the section several times must
        /// leave it the same number of times before any other thread can enter.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
        /// <summary>
        /// Blocks until the calling thread owns the section. Re-entry by the thread that already
        /// owns it succeeds at once and raises a recursion count. The structure must have gone
        /// through InitializeCriticalSection first.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
        /// <summary>
        /// Returns the calling thread's numeric id. PostThreadMessageW takes such an id as its
        /// first argument to address that thread's queue.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern uint GetCurrentThreadId();
        /// <summary>
        /// Marked Unmanaged with no DllImport library; takes a byte count in p0 and hands back a
        /// raw native pointer unchanged because of PreserveSig.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* NativeNew(uint p0);
        /// <summary>
        /// Copies the null-terminated wide string p2 into p0, where p1 is p0's capacity in
        /// characters including the terminator. For example, L"abc" needs p1 of at least 4. It
        /// returns zero on success. If p2 does not fit, p0 is set to an empty string and the C
        /// runtime's invalid-parameter handling runs.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);
        /// <summary>
        /// Must run once before any Enter or Leave on the same structure. The structure must also
        /// stay at one address until DeleteCriticalSection, because its address is what identifies
        /// the section.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
        /// <summary>
        /// Returns the current time as a 64-bit count of seconds, and also stores it through p0
        /// when p0 is non-null.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe long _time64(long* p0);
        /// <summary>
        /// Returns p0 minus p1 in seconds as a double. For example, _difftime64(1090, 1000) gives
        /// 90.0, so the later time goes first.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern double _difftime64(long p0, long p1);
        /// <summary>
        /// Frees the section's internal resources. It may run only when no thread owns the section,
        /// and the structure must be initialized again before any reuse.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
        /// <summary>
        /// Marked Unmanaged with no DllImport library; takes a native pointer plus a size in p1,
        /// and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void NativeDelete(void* p0, uint p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void delete(void* p0, uint p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void NativeDelete(void* p0);
        /// <summary>
        /// The @ prefix lets the C# keyword new serve as the method name; p0 is a byte count and
        /// the result is a raw native pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* @new(uint p0);
        /// <summary>
        /// Clears p0 first, then deep-copies p1 into it. BSTRs and safe arrays are duplicated and
        /// interface references gain a reference, so both variants must later be cleared
        /// separately. p0 must already hold a valid variant, because the clear step reads it.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
        /// <summary>
        /// Raises a native C++ exception with p0 as the thrown object and p1 describing its type.
        /// Control does not come back normally from this call.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
        /// <summary>
        /// Releases what the variant owns (a BSTR, an interface reference or a safe array) and sets
        /// its type to VT_EMPTY. It returns an HRESULT and fails, for example, when the type field
        /// is invalid.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int VariantClear(tagVARIANT* p0);
        /// <summary>
        /// Only sets the type to VT_EMPTY and frees nothing. It suits fresh variants only; on a
        /// variant that still owns a BSTR or interface, that resource would be lost.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void VariantInit(tagVARIANT* p0);
        /// <summary>
        /// Frees a BSTR. The pointer addresses the first character, with the length prefix stored
        /// just before it, so an ordinary wide string pointer must never be passed here. A null
        /// pointer is accepted and does nothing.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void SysFreeString(char* p0);
        /// <summary>
        /// Copies at most p3 characters of p2 into p0, whose capacity is p1, and always terminates
        /// the result. For example, copying 3 characters of L"hello" into a 10-character buffer
        /// yields L"hel".
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);
        /// <summary>
        /// Allocates a length-prefixed BSTR copy of the null-terminated p0 and returns a pointer to
        /// its first character. It returns null when p0 is null or memory runs out. The caller owns
        /// the result and releases it with SysFreeString.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe char* SysAllocString(char* p0);
        /// <summary>
        /// C runtime classification. The argument must be EOF or fit in an unsigned char; any other
        /// value has undefined behavior.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int isdigit(int p0);
        /// <summary>
        /// Maps a lowercase wide character to uppercase under the current C locale and returns any
        /// other character unchanged. For example, 0x61 'a' becomes 0x41 'A'.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern ushort towupper(ushort p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int iswlower(ushort p0);
        /// <summary>
        /// Returns nonzero for 0-9, a-f and A-F, so 'F' passes and 'g' does not.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int iswxdigit(ushort p0);
        /// <summary>
        /// Suspends the calling thread for p0 milliseconds. A value of 0 gives the rest of the time
        /// slice to ready threads, and 0xFFFFFFFF (INFINITE) never returns.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern void Sleep(uint p0);
        /// <summary>
        /// Converts p1 to the VARTYPE in p3 and writes the result to p0, with p2 as conversion
        /// flags. p0 and p1 may be the same variant for an in-place conversion. Locale-sensitive
        /// conversions use the default locale here; VariantChangeTypeEx takes an explicit LCID
        /// instead.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, ushort p2, ushort p3);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint SafeArrayGetDim(tagSAFEARRAY* p0);
        /// <summary>
        /// Fills the structure with the current time-zone rules. The result says whether standard
        /// time, daylight time or neither is in effect, and is 0xFFFFFFFF on failure.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint GetTimeZoneInformation(_TIME_ZONE_INFORMATION* p0);
        /// <summary>
        /// Signals the event. A manual-reset event stays signaled until ResetEvent is called; an
        /// auto-reset event releases a single waiter and resets itself.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetEvent(void* p0);
        /// <summary>
        /// Reads the high-resolution tick counter. Elapsed seconds are a tick difference divided by
        /// the rate from QueryPerformanceFrequency: 3,000,000 ticks at 10,000,000 per second is 0.3
        /// s.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);
        /// <summary>
        /// The rate is fixed while the system runs, so it can be read once and reused for every
        /// interval.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* p0);
        /// <summary>
        /// Waits up to p1 milliseconds for p0 to become signaled. It returns 0 (WAIT_OBJECT_0) when
        /// signaled, 258 (WAIT_TIMEOUT) when the time runs out, and 0xFFFFFFFF (WAIT_FAILED) on
        /// error. A p1 of 0 only tests the state without waiting.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);
        /// <summary>
        /// p1 nonzero makes a manual-reset event, p2 nonzero creates it already signaled, and p3
        /// names it. It returns null on failure. If an event with that name already exists, its
        /// handle comes back and the last error is ERROR_ALREADY_EXISTS.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);
        /// <summary>
        /// Releases a kernel handle. Each handle from CreateEventW, OpenProcessToken or
        /// OpenThreadToken must be closed exactly once; pseudo-handles need no closing.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CloseHandle(void* p0);
        /// <summary>
        /// p1 is a priority relative to the process class; for example, 0 is normal and 2 is
        /// highest.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetThreadPriority(void* p0, int p1);
        /// <summary>
        /// Blocks until a message arrives for window p1 (null covers all the thread's windows and
        /// thread messages) within the range p2 to p3; both zero means no filter. It returns 0 for
        /// WM_QUIT, -1 on error and nonzero otherwise, so a loop has to tell -1 apart from an
        /// ordinary message.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3);
        /// <summary>
        /// Works like GetMessageW but returns at once. p4 decides whether the message is removed
        /// (PM_REMOVE) or left in the queue. Calling it also makes Windows create the thread's
        /// message queue, which PostThreadMessageW needs.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);
        /// <summary>
        /// Queues message p1, with parameters p2 and p3, to the thread whose id is p0, and returns
        /// without waiting. It fails when that thread has no message queue yet.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int PostThreadMessageW(uint p0, uint p1, uint p2, int p3);
        /// <summary>
        /// Puts the event back to nonsignaled, so later waits on a manual-reset event block again.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int ResetEvent(void* p0);
        /// <summary>
        /// Looks up the sub-block named p1 inside a version resource already loaded into p0 by
        /// GetFileVersionInfoW. p2 receives a pointer into that same buffer and p3 its length, so
        /// the buffer must outlive any use of the result.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int VerQueryValueW(void* p0, char* p1, void** p2, uint* p3);
        /// <summary>
        /// p2 is the size of buffer p3, normally the value GetFileVersionInfoSizeW returned for the
        /// same file path p0. p1 is ignored.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetFileVersionInfoW(char* p0, uint p1, uint p2, void* p3);
        /// <summary>
        /// Returns the number of bytes the version resource of file p0 needs, or 0 when the file
        /// has none; p1 receives zero. This size is the first step of the size, allocate, fill and
        /// query sequence.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint GetFileVersionInfoSizeW(char* p0, uint* p1);
        /// <summary>
        /// Writes the full path of module p0 into p1, a buffer of p2 characters; null means the
        /// current executable. It returns the character count without the terminator. A result
        /// equal to p2 means the path was truncated.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);
        /// <summary>
        /// Loads the type library at path p0. p1 chooses whether it is also registered
        /// (REGKIND_REGISTER) or only loaded (REGKIND_NONE). p2 receives an interface pointer that
        /// the caller must Release.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int LoadTypeLibEx(char* p0, tagREGKIND p1, ITypeLib** p2);
        /// <summary>
        /// Withdraws a class factory, identified by the cookie CoRegisterClassObject wrote to its
        /// p4.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int CoRevokeClassObject(uint p0);
        /// <summary>
        /// Publishes class object p1 for the CLSID p0 so that COM can hand it to clients. p2 is the
        /// server context and p3 the registration flags, which decide whether one client or many
        /// may use it. The cookie written to p4 is the only way to revoke it later.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CoRegisterClassObject(_GUID* p0, IUnknown* p1, uint p2, uint p3, uint* p4);
        /// <summary>
        /// Deletes subkey p1 and its whole subtree in one call. RegDeleteKeyW, by contrast, fails
        /// when the key still has subkeys.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SHDeleteKeyW(HKEY__* p0, char* p1);
        /// <summary>
        /// Only marks the service for deletion. Removal finishes after the service has stopped and
        /// every handle to it is closed, so CloseServiceHandle must follow.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int DeleteService(SC_HANDLE__* p0);
        /// <summary>
        /// Sends control code p1 to the service, for example 1 (SERVICE_CONTROL_STOP), and fills p2
        /// with the status the service last reported.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int ControlService(SC_HANDLE__* p0, uint p1, _SERVICE_STATUS* p2);
        /// <summary>
        /// Closes a handle from OpenSCManagerW, OpenServiceW or CreateServiceW; each must be closed
        /// once.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CloseServiceHandle(SC_HANDLE__* p0);
        /// <summary>
        /// p1 and p2 give an argument count and an array of argument strings, which reach the
        /// service's main function. A count of 0 with null passes none.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int StartServiceW(SC_HANDLE__* p0, uint p1, char** p2);
        /// <summary>
        /// Installs a service in manager p0, with p1 as its name and p2 as its display name. p3 to
        /// p6 are the access wanted, service type, start type and error control. p7 is the binary
        /// path, p8 a load-order group, p9 an optional tag out value and p10 a
        /// double-null-terminated dependency list. p11 and p12 are the account and password; a null
        /// account runs the service as LocalSystem. It returns null on failure, for example when
        /// the name is taken.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe SC_HANDLE__* CreateServiceW(SC_HANDLE__* p0, char* p1, char* p2, uint p3, uint p4, uint p5, uint p6, char* p7, char* p8, uint* p9, char* p10, char* p11, char* p12);
        /// <summary>
        /// Returns null when the service named p1 does not exist or the access in p2 is refused.
        /// The last error tells which.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe SC_HANDLE__* OpenServiceW(SC_HANDLE__* p0, char* p1, uint p2);
        /// <summary>
        /// Closes a handle from RegisterEventSourceW.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int DeregisterEventSource(void* p0);
        /// <summary>
        /// Writes one event log entry. p1 is the type, p2 the category and p3 the event id; p4 is
        /// an optional user SID. p5 is the number of strings in p7, p6 the size of raw data p8.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int ReportEventW(void* p0, ushort p1, ushort p2, uint p3, void* p4, ushort p5, uint p6, char** p7, void* p8);
        /// <summary>
        /// p0 null means the local computer and p1 is the source name. The handle must be released
        /// with DeregisterEventSource.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* RegisterEventSourceW(char* p0, char* p1);
        /// <summary>
        /// Reads the calling thread's last-error value. Any later API call may overwrite it, so it
        /// has to be read straight after the failing call.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern uint GetLastError();
        /// <summary>
        /// p0 null means the local computer and p1 null the active database. p2 is the access
        /// wanted; installing services needs SC_MANAGER_CREATE_SERVICE.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe SC_HANDLE__* OpenSCManagerW(char* p0, char* p1, uint p2);
        /// <summary>
        /// Each successful CoInitialize or CoInitializeEx on a thread, S_FALSE results included,
        /// must be balanced by exactly one call here on that same thread.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern void CoUninitialize();
        /// <summary>
        /// Passes a message from GetMessageW or PeekMessageW to its window procedure. Thread
        /// messages have no window, so they reach no procedure and must be handled in the loop
        /// itself.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int DispatchMessageW(tagMSG* p0);
        /// <summary>
        /// Sets process-wide COM security a single time. It must follow COM initialization and come
        /// before any interface is marshaled; a later or second call fails with RPC_E_TOO_LATE.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CoInitializeSecurity(void* p0, int p1, tagSOLE_AUTHENTICATION_SERVICE* p2, void* p3, uint p4, uint p5, void* p6, uint p7, void* p8);
        /// <summary>
        /// p0 is reserved and must be null, and p1 picks the apartment model. It returns S_OK,
        /// S_FALSE when the thread is already initialized the same way, or RPC_E_CHANGED_MODE when
        /// the thread already uses another model.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CoInitializeEx(void* p0, uint p1);
        /// <summary>
        /// Reports the state in p1 (current state, accepted controls, checkpoint and wait hint) to
        /// the service control manager through status handle p0.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetServiceStatus(SERVICE_STATUS_HANDLE__* p0, _SERVICE_STATUS* p1);
        /// <summary>
        /// Connects the calling thread to the service control manager and returns only when every
        /// service in the table has stopped. The table ends with an entry whose name and procedure
        /// are both null. Run from a console instead of by the manager, it fails with
        /// ERROR_FAILED_SERVICE_CONTROLLER_CONNECT.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int StartServiceCtrlDispatcherW(_SERVICE_TABLE_ENTRYW* p0);
        /// <summary>
        /// Returns the whole command line as one string owned by the process. It must not be freed
        /// or modified.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe char* GetCommandLineW();
        /// <summary>
        /// Returns a 16-bit LANGID whose low 10 bits hold the primary language and whose high 6
        /// bits hold the sublanguage.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern ushort GetUserDefaultLangID();
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern ushort GetSystemDefaultLangID();
        /// <summary>
        /// A null p0 gives the handle of the executable. No reference is added, so the handle is
        /// never freed.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);
        /// <summary>
        /// p0 holds the flags, p2 the message id and p3 the language. With
        /// FORMAT_MESSAGE_ALLOCATE_BUFFER the function allocates the output itself and writes its
        /// address through p4, and that memory is freed with LocalFree. It returns the number of
        /// characters stored, or 0 on failure.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern uint GetSystemDefaultLCID();
        /// <summary>
        /// Returns null when memory cannot be allocated. The block is released with CoTaskMemFree,
        /// the allocator COM also uses for memory it hands out, such as the ProgIDFromCLSID string.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* CoTaskMemAlloc(uint p0);
        /// <summary>
        /// p0 must have been opened with TOKEN_ADJUST_PRIVILEGES, and p1 nonzero disables every
        /// privilege while ignoring p2. A nonzero result does not prove all requested privileges
        /// were enabled, so GetLastError must still be checked for ERROR_NOT_ALL_ASSIGNED.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int AdjustTokenPrivileges(void* p0, int p1, _TOKEN_PRIVILEGES* p2, uint p3, _TOKEN_PRIVILEGES* p4, uint* p5);
        /// <summary>
        /// Translates privilege name p1 on system p0 (null for local) into the LUID that
        /// AdjustTokenPrivileges needs.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int LookupPrivilegeValueW(char* p0, char* p1, _LUID* p2);
        /// <summary>
        /// Removes the ACE at zero-based index p1. Later ACEs move down one place, so a forward
        /// loop that deletes must not advance its index after a deletion.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int DeleteAce(_ACL* p0, uint p1);
        /// <summary>
        /// Returns nonzero when both SIDs match. Both must be valid SIDs.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int EqualSid(void* p0, void* p1);
        /// <summary>
        /// Appends a deny ACE for SID p3 with access mask p2 and revision p1 to the end of the
        /// list. Windows checks ACEs in order, so where an entry sits decides whether it wins over
        /// earlier allow entries.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int AddAccessDeniedAce(_ACL* p0, uint p1, uint p2, void* p3);
        /// <summary>
        /// Inserts a list of ACEs p3, p4 bytes long, at index p2; 0xFFFFFFFF appends at the end.
        /// The ACL must have room left.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int AddAce(_ACL* p0, uint p1, uint p2, void* p3, uint p4);
        /// <summary>
        /// Fills p1, which is p2 bytes, with the data selected by p3; for example, the size class
        /// gives the ACE count and the bytes in use and free.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetAclInformation(_ACL* p0, void* p1, uint p2, _ACL_INFORMATION_CLASS p3);
        /// <summary>
        /// p4 receives the size needed. A first call with a small buffer fails with
        /// ERROR_INSUFFICIENT_BUFFER and reports that size, which is how the buffer for the second
        /// call is sized.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetKernelObjectSecurity(void* p0, uint p1, void* p2, uint p3, uint* p4);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int IsValidSecurityDescriptor(void* p0);
        /// <summary>
        /// p1 receives a pointer into the descriptor itself, not a copy, and p2 whether the value
        /// came from a default. The descriptor must outlive the pointer.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetSecurityDescriptorGroup(void* p0, void** p1, int* p2);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetSecurityDescriptorOwner(void* p0, void** p1, int* p2);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetSecurityDescriptorSacl(void* p0, int p1, _ACL* p2, int p3);
        /// <summary>
        /// p1 receives whether a SACL is present. When it is not, the value in p2 means nothing.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetSecurityDescriptorSacl(void* p0, int* p1, _ACL** p2, int* p3);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int IsValidAcl(_ACL* p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int AddAccessAllowedAce(_ACL* p0, uint p1, uint p2, void* p3);
        /// <summary>
        /// p2 receives a pointer into the ACL itself, valid only while that ACL is unchanged.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetAce(_ACL* p0, uint p1, void** p2);
        /// <summary>
        /// p1 is the whole buffer size in bytes, which must cover the header plus every ACE added
        /// later. Adding past it fails with ERROR_ALLOTTED_SPACE_EXCEEDED.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int InitializeAcl(_ACL* p0, uint p1, uint p2);
        /// <summary>
        /// p1 reports whether a DACL is present. A present but null DACL grants everyone full
        /// access, unlike an empty DACL, which grants nothing.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetSecurityDescriptorDacl(void* p0, int* p1, _ACL** p2, int* p3);
        /// <summary>
        /// Normally called twice. With null buffers it fails with ERROR_INSUFFICIENT_BUFFER and
        /// reports the SID size in p3 and the domain name length in p5. The second call passes
        /// buffers of those sizes.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int LookupAccountNameW(char* p0, char* p1, void* p2, uint* p3, char* p4, uint* p5, _SID_NAME_USE* p6);
        /// <summary>
        /// Uses the same size-query pattern: a call with too small a buffer fails and reports in p4
        /// the byte count that class p1 needs.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetTokenInformation(void* p0, _TOKEN_INFORMATION_CLASS p1, void* p2, uint p3, uint* p4);
        /// <summary>
        /// Returns a pseudo-handle that always means the calling thread, whichever thread uses it,
        /// and needs no closing.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GetCurrentThread();
        /// <summary>
        /// Fails with ERROR_NO_TOKEN when the thread is not impersonating; in that case the process
        /// token applies instead. p2 nonzero checks access against the process context rather than
        /// the thread's.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int OpenThreadToken(void* p0, uint p1, int p2, void** p3);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GetCurrentProcess();
        /// <summary>
        /// p1 is the access wanted on the token. The handle written to p2 must be closed with
        /// CloseHandle.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int OpenProcessToken(void* p0, uint p1, void** p2);
        /// <summary>
        /// Stores the pointer, not a copy of the SID, so the SID must stay allocated as long as the
        /// descriptor is in use.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetSecurityDescriptorGroup(void* p0, void* p1, int p2);
        /// <summary>
        /// p0 is the destination size in bytes, normally taken from GetLengthSid; a smaller buffer
        /// makes the call fail.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CopySid(uint p0, void* p1, void* p2);
        /// <summary>
        /// Returns null when the block cannot be allocated; memory from here is returned with free.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* malloc(uint p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint GetLengthSid(void* p0);
        /// <summary>
        /// Like SetSecurityDescriptorGroup, this keeps a pointer to the SID, so the SID must
        /// outlive the descriptor.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetSecurityDescriptorOwner(void* p0, void* p1, int p2);
        /// <summary>
        /// p1 nonzero marks a DACL as present; present with p2 null gives the null DACL that grants
        /// everyone access. p3 marks it as defaulted.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetSecurityDescriptorDacl(void* p0, int p1, _ACL* p2, int p3);
        /// <summary>
        /// p1 must be SECURITY_DESCRIPTOR_REVISION, which is 1. The result is an absolute
        /// descriptor with no owner, group, DACL or SACL set.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int InitializeSecurityDescriptor(void* p0, uint p1);
        /// <summary>
        /// Releases a block from malloc; a null pointer is ignored.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void free(void* p0);
        /// <summary>
        /// Writes the braced text form of the GUID, 38 characters plus a terminator, into p1, which
        /// is p2 characters long. It returns 39, the count including the terminator, or 0 when p2
        /// is too small.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int StringFromGUID2(_GUID* p0, char* p1, int p2);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int toupper(int p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int islower(int p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int isxdigit(int p0);
        /// <summary>
        /// Converts p3 bytes of p2 from code page p0. A p3 of -1 means the input is
        /// null-terminated, and the terminator is counted. With p5 of 0 it returns the needed
        /// character count without writing, so sizing and converting take two calls.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
        /// <summary>
        /// Mirrors MultiByteToWideChar toward code page p0. p6 and p7 (default character and
        /// whether it was used) must be null for UTF-8 and UTF-7.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern ushort towlower(ushort p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int iswupper(ushort p0);
        /// <summary>
        /// Returns nonzero for space, tab, newline, vertical tab, form feed and carriage return,
        /// and for locale-defined spaces.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int iswspace(ushort p0);
        /// <summary>
        /// Compares at most p2 characters and returns a negative value, zero or a positive value.
        /// For example, "abcX" and "abcY" with p2 of 3 compare equal.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int wcsncmp(char* p0, char* p1, uint p2);
        /// <summary>
        /// Returns a pointer to the first occurrence of p1 in p0, or null when there is none;
        /// searching for the terminator finds the string's end. MarshalAs U2 passes the char as 16
        /// bits.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe char* wcschr(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);
        /// <summary>
        /// p1 is the capacity of the whole destination: existing text, appended text and
        /// terminator. For example, "ab" plus "cd" needs 5.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int wcscat_s(char* p0, uint p1, char* p2);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int _wcsnicmp(char* p0, char* p1, uint p2);
        /// <summary>
        /// Compares without regard to case by folding letters, so "ABC" and "abc" compare equal.
        /// _wcsnicmp does the same for at most p2 characters.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int _wcsicmp(char* p0, char* p1);
        /// <summary>
        /// Returns 0.0 when nothing can be parsed, so "0" and "x" give the same result. wcstod also
        /// reports where parsing stopped.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe double _wtof(char* p0);
        /// <summary>
        /// p1 points to one index per dimension. p2 receives the element's address inside the
        /// array's data, which stays valid only while the array is locked.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayPtrOfIndex(tagSAFEARRAY* p0, int* p1, void** p2);
        /// <summary>
        /// Returns the size of one element in bytes, for example 4 for a VT_I4 array.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint SafeArrayGetElemsize(tagSAFEARRAY* p0);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayGetVartype(tagSAFEARRAY* p0, ushort* p1);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayUnaccessData(tagSAFEARRAY* p0);
        /// <summary>
        /// Locks the array and gives its data pointer. Every successful call needs a matching
        /// SafeArrayUnaccessData, or the array stays locked and cannot be destroyed.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayAccessData(tagSAFEARRAY* p0, void** p1);
        /// <summary>
        /// p1 is the dimension, counted from 1. A five-element array with lower bound 0 reports 4
        /// in p2.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayGetUBound(tagSAFEARRAY* p0, uint p1, int* p2);
        /// <summary>
        /// Raises the array's lock count. Each lock needs a matching SafeArrayUnlock.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayLock(tagSAFEARRAY* p0);
        /// <summary>
        /// p0 is the element VARTYPE, p1 the number of dimensions, and p2 an array of p1 bounds. It
        /// returns null on failure.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe tagSAFEARRAY* SafeArrayCreate(ushort p0, uint p1, tagSAFEARRAYBOUND* p2);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SafeArrayUnlock(tagSAFEARRAY* p0);
        /// <summary>
        /// Like VariantChangeType, but p2 supplies the LCID for conversions that depend on the
        /// locale, such as numbers to text.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int VariantChangeTypeEx(tagVARIANT* p0, tagVARIANT* p1, uint p2, ushort p3, ushort p4);
        /// <summary>
        /// Fails when any SYSTEMTIME field is out of range, for example month 13. No time-zone
        /// conversion happens.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SystemTimeToFileTime(_SYSTEMTIME* p0, _FILETIME* p1);
        /// <summary>
        /// An OLE date is a double counting days, with the fraction as time of day; for example, a
        /// fraction of .5 is noon. Milliseconds are not carried over.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);
        /// <summary>
        /// The reverse of VariantTimeToSystemTime; the milliseconds field is ignored.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);
        /// <summary>
        /// FILETIME counts 100-nanosecond ticks. The conversion splits the value into fields and
        /// does not adjust for time zone.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int FileTimeToSystemTime(_FILETIME* p0, _SYSTEMTIME* p1);
        /// <summary>
        /// Creates one object of class p0 and asks it for interface p3. p1 is an optional outer
        /// object, p2 the context, and p4 receives the interface, which the caller must Release.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
        /// <summary>
        /// p1 receives a string allocated by COM that the caller frees with CoTaskMemFree.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int ProgIDFromCLSID(_GUID* p0, char** p1);
        /// <summary>
        /// Enters a single-threaded apartment; p0 is reserved and must be null. Each success must
        /// be balanced by CoUninitialize.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CoInitialize(void* p0);
        /// <summary>
        /// p3 names a remote server, or is null for the local machine. p5 is an array of p4
        /// MULTI_QI entries, each getting its own interface and HRESULT, so some can succeed while
        /// others fail.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CoCreateInstanceEx(_GUID* p0, IUnknown* p1, uint p2, _COSERVERINFO* p3, uint p4, tagMULTI_QI* p5);
        /// <summary>
        /// Looks up the CLSID for ProgID p0 and fails when the ProgID is not registered.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int CLSIDFromProgID(char* p0, _GUID* p1);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern int iswdigit(ushort p0);
        /// <summary>
        /// Registry functions return their Win32 error code directly, 0 meaning success, rather
        /// than through GetLastError. This one fails when the key still has subkeys.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegDeleteKeyW(HKEY__* p0, char* p1);
        /// <summary>
        /// p1 is a zero-based index. Past the last subkey the call returns 259
        /// (ERROR_NO_MORE_ITEMS). p3 is in/out: the capacity in characters, then the name length.
        /// Deleting keys while counting the index upward skips entries.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegEnumKeyExW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, char* p5, uint* p6, _FILETIME* p7);
        /// <summary>
        /// Reports, among other values, the subkey count in p4 and the longest subkey name in p5.
        /// That length excludes the terminator, so a name buffer needs one more character.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegQueryInfoKeyW(HKEY__* p0, char* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);
        /// <summary>
        /// p5 is the data size in bytes, which for REG_SZ includes the terminator: L"abc" takes (3
        /// + 1) * 2 = 8 bytes.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegSetValueExW(HKEY__* p0, char* p1, uint p2, uint p3, byte* p4, uint p5);
        /// <summary>
        /// Opens the key when it already exists. p8 receives whether the key was created or opened,
        /// and the handle in p7 must be closed with RegCloseKey.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegCreateKeyExW(HKEY__* p0, char* p1, uint p2, char* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegCloseKey(HKEY__* p0);
        /// <summary>
        /// p5 is in/out in bytes. With p4 null the call only reports the size; with too small a
        /// buffer it returns 234 (ERROR_MORE_DATA). Stored string data may lack a terminator.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);
        /// <summary>
        /// p3 is the access mask. The handle in p4 must be released with RegCloseKey.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);
        /// <summary>
        /// Gives the current UTC time as 100-nanosecond ticks.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void GetSystemTimeAsFileTime(_FILETIME* p0);
        /// <summary>
        /// Releases memory from the COM task allocator; null is ignored.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void CoTaskMemFree(void* p0);
        /// <summary>
        /// Applies the current time-zone bias, not the one that was in force at the given moment.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int LocalFileTimeToFileTime(_FILETIME* p0, _FILETIME* p1);
        /// <summary>
        /// p1 receives a pointer to the first character not parsed. When that equals p0, no number
        /// was read.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe double wcstod(char* p0, char** p1);
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
        /// <summary>
        /// Ends the process by calling abort by default; control never returns.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern void terminate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* _getFiberPtrId();
        /// <summary>
        /// Runs atexit handlers and static destructors and flushes streams, but leaves the process
        /// running.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern void _cexit();
        /// <summary>
        /// Ends the process at once without running atexit handlers or destructors.
        /// </summary>
        [DllImport("", EntryPoint="", SetLastError = true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern void abort();
        /// <summary>
        /// Sets the reference value that stack buffer-overrun checks compare against. It has to run
        /// before any function guarded by those checks returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
        internal static extern void __security_init_cookie();

        // Fields
        [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitend_app_domain;
        /// <summary>
        /// FixedAddressValueType keeps each static field from here on at one address for its whole
        /// lifetime, so a pointer to the field stays valid. This one is an untyped native pointer
        /// that starts null.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe void* nativeState;
        /// <summary>
        /// Starts at -1, which lies outside every zero-based range, so it cannot be mistaken for
        /// the first slot.
        /// </summary>
        [FixedAddressValueType]
        internal static int stateIndex = (0 - 1);
        /// <summary>
        /// An unsigned count that starts at zero.
        /// </summary>
        [FixedAddressValueType]
        internal static uint __exit_list_size_app_domain = 0U;
        /// <summary>
        /// Its type points at parameterless unmanaged function pointers, so each element reached
        /// through it can be invoked directly. Like __onexitend_app_domain, it has no initializer
        /// and starts null.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitbegin_app_domain;
        /// <summary>
        /// Has no initializer, so it holds Progress's default value until something assigns it; the
        /// same goes for the other Progress fields below.
        /// </summary>
        [FixedAddressValueType]
        internal static Progress firstProgress;
        /// <summary>
        /// Starts at -1 like stateIndex, a value no zero-based index can take.
        /// </summary>
        [FixedAddressValueType]
        internal static int progressIndex = (0 - 1);
        [FixedAddressValueType]
        internal static Progress secondProgress;
        /// <summary>
        /// Starts at zero.
        /// </summary>
        [FixedAddressValueType]
        internal static int progressCount = 0;
        [FixedAddressValueType]
        internal static Progress thirdProgress;
        /// <summary>
        /// Starts false.
        /// </summary>
        [FixedAddressValueType]
        internal static bool progressActive = false;
        [FixedAddressValueType]
        internal static Progress fourthProgress;
    }
