/*
 * Runs the startup and shutdown of a module that mixes native and managed code, and drives a
 * native panel that forwards events to a managed GUI root. Native objects reach their managed
 * partners through GCHandle values stored as 32-bit ints at fixed byte offsets, and each handler
 * rebuilds the handle from that int before using its target. Startup writes a failure message into
 * a GCHandle-backed slot before each stage and counts references with Interlocked; failure or
 * domain unload runs the app exit callbacks and calls qy only when that count reaches zero.
 * Exit-callback tables are 128-byte unmanaged blocks whose begin pointers are kept encoded, built
 * only after acquireLockReference succeeds. Offset-based helpers read and free nodes of three tree
 * types.
 */
using System;
using b;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using BelroVel;
using std;
using Sanford;

internal partial class Module1
{
	/// <summary>
	/// Set to 1 by the first onDomainUnload that gets past its Interlocked.Exchange, so that any
	/// later unload call does nothing.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadStarted;

	/// <summary>
	/// Each Progress.State field here is set back to state 0 by its own reset method below.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State startupProgress;

	[FixedAddressValueType]
	internal static bool initializing;

	[FixedAddressValueType]
	internal static b.Progress.State nativeProgress;

	/// <summary>
	/// Only a non-zero value lets onDomainUnload do any work.
	/// </summary>
	[FixedAddressValueType]
	internal static int moduleInitialized;

	[FixedAddressValueType]
	internal static b.Progress.State processProgress;

	[FixedAddressValueType]
	internal static b.Progress.State domainProgress;

	/// <summary>
	/// Capacity of the app-domain exit table in entries; _initatexit_app_domain sets it to 32.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Holds the encoded begin of the app-domain exit table, from _encode_pointer, so it must be
	/// decoded before it is used as an address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Starts equal to the begin pointer, which marks the table as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// When not null, getLockHandle turns it back into a GCHandle with GCHandle.FromIntPtr;
	/// addLockReference sets it to null when it creates a new lock object.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Counts the outstanding addLockReference calls; releaseLockReference calls rm when it drops
	/// to zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// ThisCall imports take the object they work on as the first parameter, so self must point at
	/// an object of the matching string type.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe h* assignNarrowString(h* self, sbyte* text);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe h* assignNarrowString(h* self, h* other);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void destroyNarrowString(h* self);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void destroyWideString(i* self);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe i* assignWideString(i* self, char* text);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe char* getWideChars(i* self);

	/// <summary>
	/// Paired with delete and deleteArray below; memory from this allocator is released through
	/// those and not through free.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void* @new(uint size);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

	/// <summary>
	/// Takes an exception object and its throw descriptor and raises a native exception; control
	/// does not come back to the caller through a normal return.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int PostMessageW(HWND__* window, uint message, uint wParam, int lParam);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe HINSTANCE__* ShellExecuteW(HWND__* window, char* operation, char* file, char* parameters, char* directory, int showCommand);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionStorage, int result);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void delete(void* memory);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void deleteArray(void* memory);

	/// <summary>
	/// Externs from here on have no DllImport and use the Unmanaged and PreserveSig flags, so they
	/// bind to native code without a library lookup and return values are not rewritten into
	/// exceptions.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void destroyPanel(Panel* panel);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe FullViewPanel* constructFullViewPanel(FullViewPanel* panel, int id, [MarshalAs(UnmanagedType.U1)] bool flag);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void destroyFullViewPanel(FullViewPanel* panel);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void closeFullViewPanel(FullViewPanel* panel);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void invokeNativeSetup();

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void invokeNativeTeardown();

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void wndOnSize(Wnd* window, s* size);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void wndOnMove(Wnd* window, r* point);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int wndOnMessage(Wnd* window, uint message, uint wParam, int lParam, int* result);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void openFile(char* path, [MarshalAs(UnmanagedType.U1)] bool flag);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void invokeNativeRefresh();

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe i* constructWideString(i* self);

	/// <summary>
	/// Used by onSize to fit the child window to the new client size.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int SetWindowPos(HWND__* window, HWND__* insertAfter, int x, int y, int width, int height, uint flags);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* exceptionStorage);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void free(void* memory);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int MessageBoxW(HWND__* window, char* text, char* caption, uint type);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe exception* constructException(exception* self, exception* other);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe exception* constructException(exception* self);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void destroyException(exception* self);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void* _getFiberPtrId();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int errorCode);

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint milliseconds);

	/// <summary>
	/// Takes the message text last stored by setStringHandle and the exception that caused the
	/// failure.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void throwModuleLoadException(string message, Exception innerException);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void throwModuleLoadException(string message);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void reportModuleLoadFailure();

	/// <summary>
	/// Used when cleanup throws after a failed load, so that both the first error and the cleanup
	/// error are reported.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void throwNestedModuleLoadException(Exception innerException, Exception nestedException);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void registerModuleUninitializer(System.EventHandler handler);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern void terminate();

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain encode the start of their table with this before
	/// storing it.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void* _encode_pointer(void* pointer);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void* _decode_pointer(void* pointer);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	public static extern unsafe void* _encoded_null();

	[SuppressUnmanagedCodeSecurity]
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[STAThread]
	public static extern uint _wWinMainCRTStartup();

	/// <summary>
	/// Adds lv to the list kept by _atexit_m, so it runs with the other callbacks when that list is
	/// processed.
	/// </summary>
	internal unsafe static void registerExitHandler()
	{
		_atexit_m((delegate*<void>)(&lv));
	}

	internal unsafe static void delete(void* t, void* x)
	{
	}

	/// <summary>
	/// Each invalid-code-point, invalid-UTF-8, invalid-UTF-16 and not-enough-room destructor casts
	/// its object to exception with no offset, so the exception base must sit at byte 0 of each of
	/// these types.
	/// </summary>
	internal unsafe static void destroyInvalidCodePoint(utf8.invalid_code_point* t)
	{
		destroyException((exception*)t);
	}

	internal unsafe static void destroyInvalidUtf8(utf8.invalid_utf8* t)
	{
		destroyException((exception*)t);
	}

	internal unsafe static void destroyInvalidUtf16(utf8.invalid_utf16* t)
	{
		destroyException((exception*)t);
	}

	/// <summary>
	/// Each initializeSlot method copies one static into another with no checks; slots A and C both
	/// take cr, and slots F and G both take dr.
	/// </summary>
	internal static void initializeSlotA()
	{
		ft = cr;
	}

	internal static void initializeSlotB()
	{
		gy = gs;
	}

	internal static void initializeSlotC()
	{
		dy = cr;
	}

	internal static void initializeSlotD()
	{
		cj = gw;
	}

	internal static void initializeSlotE()
	{
		gv = gu;
	}

	internal static void initializeSlotF()
	{
		dg = dr;
	}

	internal static void initializeSlotG()
	{
		gx = dr;
	}

	internal static void initializeSlotH()
	{
		gq = fp;
	}

	/// <summary>
	/// Forwards the move straight to the base Wnd handler, with the panel pointer used as a Wnd
	/// pointer.
	/// </summary>
	internal unsafe static void onMove(PvSimPanel* t, r* pt)
	{
		wndOnMove((Wnd*)t, pt);
	}

	/// <summary>
	/// Reads the current session from ll: a narrow C string at byte 24 and a wide string object at
	/// byte 488, whose characters getWideChars returns. Both are copied into new managed strings
	/// before they reach the GUI root, whose GCHandle is the 32-bit int at panel offset 264.
	/// </summary>
	internal unsafe static void applyStartupSession(PvSimPanel* t)
	{
		Session* session = ll;
		nint handleValue = *(int*)((nint)t + 264);
		GCHandle handle = (GCHandle)handleValue;
		((ManagedGui.ManagedGuiRoot)handle.Target).SetCurrentStartupSession(new string((sbyte*)((nint)session + 24)), new string(getWideChars((i*)((nint)session + 488))));
	}

	/// <summary>
	/// Maps ln onto the managed enum with the numbers reversed: ln 0 sets UnitSystem value 1, ln 1
	/// sets value 0, and any other ln leaves the current unit system as it is.
	/// </summary>
	internal unsafe static void applyUnitSystem(PvSimPanel* t)
	{
		if ((int)ln == 0)
		{
			nint handleValue = *(int*)((nint)t + 264);
			GCHandle handle = (GCHandle)handleValue;
			((ManagedGui.ManagedGuiRoot)handle.Target).ApplicationUnits.UnitSystem = (ManagedCore.UnitSystem)1;
		}
		else if ((int)ln == 1)
		{
			nint handleValue = *(int*)((nint)t + 264);
			GCHandle handle = (GCHandle)handleValue;
			((ManagedGui.ManagedGuiRoot)handle.Target).ApplicationUnits.UnitSystem = (ManagedCore.UnitSystem)0;
		}
	}

	/// <summary>
	/// lk 0 selects Celsius and lk 1 selects Fahrenheit for TemperatureUserUnit; any other value
	/// changes nothing. Each branch builds the GCHandle from offset 264 twice and only the second
	/// read is used to assign.
	/// </summary>
	internal unsafe static void applyTemperatureUnit(PvSimPanel* t)
	{
		if ((int)lk == 0)
		{
			nint handleValue = *(int*)((nint)t + 264);
			GCHandle handle = (GCHandle)handleValue;
			_ = ((ManagedGui.ManagedGuiRoot)handle.Target).ApplicationUnits;
			nint unitsHandleValue = *(int*)((nint)t + 264);
			GCHandle unitsHandle = (GCHandle)unitsHandleValue;
			((ManagedGui.ManagedGuiRoot)unitsHandle.Target).ApplicationUnits.TemperatureUserUnit = ManagedCore.Units.TemperatureCelcius;
		}
		else if ((int)lk == 1)
		{
			nint handleValue = *(int*)((nint)t + 264);
			GCHandle handle = (GCHandle)handleValue;
			_ = ((ManagedGui.ManagedGuiRoot)handle.Target).ApplicationUnits;
			nint unitsHandleValue = *(int*)((nint)t + 264);
			GCHandle unitsHandle = (GCHandle)unitsHandleValue;
			((ManagedGui.ManagedGuiRoot)unitsHandle.Target).ApplicationUnits.TemperatureUserUnit = ManagedCore.Units.TemperatureFahrenheit;
		}
	}

	/// <summary>
	/// The pointer received points 248 bytes into the panel, so subtracting 248 gives the panel
	/// start. For example, if t is at X, the GUI handle is then read from (X - 248) + 264 = X + 16.
	/// Only event value 0 is acted on; every other event is ignored.
	/// </summary>
	internal unsafe static void onSessionEvent(PvSimPanel* t, Session.eSessionEvent sessionEvent)
	{
		if ((int)sessionEvent == 0)
		{
			applyStartupSession((PvSimPanel*)((nint)t - 248));
		}
	}

	/// <summary>
	/// Base Wnd sizing runs first. The child window handle sits as an int at offset 260, and a
	/// value of 0 means there is no child and nothing is resized. Width and height come from the
	/// first and second ints of the size struct, with x and y passed as 0 and flags 6u.
	/// </summary>
	internal unsafe static void onSize(PvSimPanel* t, s* size)
	{
		wndOnSize((Wnd*)t, size);
		uint childWindow = (uint)(*(int*)((nint)t + 260));
		if (childWindow != 0)
		{
			SetWindowPos((HWND__*)childWindow, null, 0, 0, *(int*)size, *(int*)((nint)size + 4), 6u);
		}
	}

	/// <summary>
	/// Reads the GUI root handle from offset 12. That is a different slot from the 264 used by the
	/// session and unit handlers, so the two offsets must not be swapped.
	/// </summary>
	internal unsafe static void forceManagedFocus(PvSimPanel* t)
	{
		nint handleValue = *(int*)((nint)t + 12);
		GCHandle handle = (GCHandle)handleValue;
		((ManagedGui.ManagedGuiRoot)handle.Target).ForceGetFocus();
	}

	/// <summary>
	/// The handle at offset 8 must target a WPF UIElement, which receives focus again when a dialog
	/// closes; pSender is not read.
	/// </summary>
	internal unsafe static void onDialogClosed(PvSimPanel* t, Dialog* pSender)
	{
		nint handleValue = *(int*)((nint)t + 8);
		GCHandle handle = (GCHandle)handleValue;
		((System.Windows.UIElement)handle.Target).Focus();
	}

	/// <summary>
	/// Returns 1 for every message and leaves result unwritten, without reading any argument.
	/// </summary>
	internal unsafe static int onWindowMessage(PvSimPanel* t, uint message, uint wParam, int lParam, int* result)
	{
		return 1;
	}

	/// <summary>
	/// The three node types share one layout: left child pointer at byte 0, parent at 4, right
	/// child at 8, a color byte at 16 and a nil-flag byte at 17. These accessors return addresses
	/// inside the node, so callers can read or write the field in place.
	/// </summary>
	internal unsafe static sbyte* nodeIsNil(std.z._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 17);
	}

	internal unsafe static std.z._Node** nodeLeft(std.z._Node* _Pnode)
	{
		return (std.z._Node**)_Pnode;
	}

	internal unsafe static std.z._Node** nodeRight(std.z._Node* _Pnode)
	{
		return (std.z._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Reads the head-node pointer stored at byte 4 of the tree object and returns the address of
	/// that head's parent slot (head + 4), which is the same offset nodeParent uses.
	/// </summary>
	internal unsafe static std.z._Node** treeRoot(m* t)
	{
		return (std.z._Node**)(*(int*)((nint)t + 4) + 4);
	}

	internal unsafe static sbyte* nodeIsNil(std.ab._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 17);
	}

	internal unsafe static std.ab._Node** nodeLeft(std.ab._Node* _Pnode)
	{
		return (std.ab._Node**)_Pnode;
	}

	internal unsafe static std.ab._Node** nodeRight(std.ab._Node* _Pnode)
	{
		return (std.ab._Node**)((nint)_Pnode + 8);
	}

	internal unsafe static std.ab._Node** treeRoot(n* t)
	{
		return (std.ab._Node**)(*(int*)((nint)t + 4) + 4);
	}

	internal unsafe static sbyte* nodeIsNil(std.ad._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 17);
	}

	internal unsafe static std.ad._Node** nodeLeft(std.ad._Node* _Pnode)
	{
		return (std.ad._Node**)_Pnode;
	}

	internal unsafe static std.ad._Node** nodeRight(std.ad._Node* _Pnode)
	{
		return (std.ad._Node**)((nint)_Pnode + 8);
	}

	internal unsafe static std.ad._Node** treeRoot(o* t)
	{
		return (std.ad._Node**)(*(int*)((nint)t + 4) + 4);
	}

	/// <summary>
	/// Frees the GCHandle stored as an int at offset 0 and writes 0 back, so a second call would
	/// try to rebuild a handle from 0.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void freeGuiHandle(af* t)
	{
		nint handleValue = *(int*)t;
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)t = 0;
	}

	internal unsafe static sbyte* nodeColor(std.z._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 16);
	}

	internal unsafe static std.z._Node** nodeParent(std.z._Node* _Pnode)
	{
		return (std.z._Node**)((nint)_Pnode + 4);
	}

	internal unsafe static sbyte* nodeColor(std.ab._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 16);
	}

	internal unsafe static std.ab._Node** nodeParent(std.ab._Node* _Pnode)
	{
		return (std.ab._Node**)((nint)_Pnode + 4);
	}

	internal unsafe static sbyte* nodeColor(std.ad._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 16);
	}

	internal unsafe static std.ad._Node** nodeParent(std.ad._Node* _Pnode)
	{
		return (std.ad._Node**)((nint)_Pnode + 4);
	}

	/// <summary>
	/// Returns at once when the handle already targets _new_ptr, so assigning the same object does
	/// not dispose it. Otherwise a non-null old target is disposed through IDisposable before the
	/// handle is pointed at the new object, which may be null.
	/// </summary>
	internal unsafe static void resetGuiRoot(msclr.w* t, ManagedGui.ManagedGuiRoot _new_ptr)
	{
		nint handleValue = *(int*)t;
		GCHandle handle = (GCHandle)handleValue;
		if (handle.Target == (object)_new_ptr)
		{
			return;
		}
		nint currentHandleValue = *(int*)t;
		GCHandle currentHandle = (GCHandle)currentHandleValue;
		if (currentHandle.Target != null)
		{
			nint disposeHandleValue = *(int*)t;
			GCHandle disposeHandle = (GCHandle)disposeHandleValue;
			((IDisposable)disposeHandle.Target)?.Dispose();
		}
		nint targetHandleValue = *(int*)t;
		GCHandle targetHandle = (GCHandle)targetHandleValue;
		targetHandle.Target = _new_ptr;
	}

	/// <summary>
	/// Walks left children in a loop and recurses only into right children, so recursion depth
	/// follows right links. For a node A with left B and right C: C's subtree is erased, node
	/// becomes B, A is deleted, and the loop goes on from B. It stops when it reaches a node whose
	/// nil flag at byte 17 is non-zero, and that sentinel node is never deleted.
	/// </summary>
	internal unsafe static void eraseSubtree(m* t, std.z._Node* _Rootnode)
	{
		std.z._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 17) == 0)
		{
			do
			{
				eraseSubtree(t, (std.z._Node*)*(int*)((nint)node + 8));
				node = (std.z._Node*)*(int*)node;
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 17) == 0);
		}
	}

	/// <summary>
	/// The allocator and the count are ignored; the node is released with the single-object delete.
	/// </summary>
	internal unsafe static void deallocateNode(ag* t, std.z._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static void eraseSubtree(n* t, std.ab._Node* _Rootnode)
	{
		std.ab._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 17) == 0)
		{
			do
			{
				eraseSubtree(t, (std.ab._Node*)*(int*)((nint)node + 8));
				node = (std.ab._Node*)*(int*)node;
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 17) == 0);
		}
	}

	internal unsafe static void deallocateNode(ah* t, std.ab._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal unsafe static void eraseSubtree(o* t, std.ad._Node* _Rootnode)
	{
		std.ad._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 17) == 0)
		{
			do
			{
				eraseSubtree(t, (std.ad._Node*)*(int*)((nint)node + 8));
				node = (std.ad._Node*)*(int*)node;
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 17) == 0);
		}
	}

	internal unsafe static void deallocateNode(ai* t, std.ad._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// The address check skips the work when both pointers name the same byte; swapping a byte with
	/// itself through the temp would leave it unchanged anyway.
	/// </summary>
	internal unsafe static void swapBytes(sbyte* _Left, sbyte* _Right)
	{
		if (_Left != _Right)
		{
			sbyte temp = *_Left;
			*_Left = *_Right;
			*_Right = temp;
		}
	}

	internal unsafe static void destroyNotEnoughRoom(utf8.not_enough_room* t)
	{
		destroyException((exception*)t);
	}

	/// <summary>
	/// A dllmain reason of uint.MaxValue, or any vcclrit reason other than uint.MaxValue, returns
	/// true at once. Otherwise only dllmain reasons 0 and 1 return false: reason 1 gives false,
	/// reason 2 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isNativeInitSafe()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}

	/// <summary>
	/// The cookie is not read; the method returns 0 whatever is passed in.
	/// </summary>
	internal unsafe static int keepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when qe() holds and ks is false, or when qf() holds, ku is false and the native startup
	/// state is still 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool needsNativeInitialization()
	{
		return (qe() && !ks) || (qf() && !ku && (int)__native_startup_state == 0);
	}

	/// <summary>
	/// Each reset method writes zero or false into a single static, with no locking or Interlocked
	/// use.
	/// </summary>
	internal static void resetModuleInitialized()
	{
		moduleInitialized = 0;
	}

	internal static void resetUnloadStarted()
	{
		unloadStarted = 0;
	}

	internal static void resetInitializing()
	{
		initializing = false;
	}

	internal static void resetProcessProgress()
	{
		processProgress = (b.Progress.State)0;
	}

	internal static void resetNativeProgress()
	{
		nativeProgress = (b.Progress.State)0;
	}

	internal static void resetDomainProgress()
	{
		domainProgress = (b.Progress.State)0;
	}

	internal static void resetStartupProgress()
	{
		startupProgress = (b.Progress.State)0;
	}

	/// <summary>
	/// The message is stored before qh runs, so if a later step throws, the text left in the handle
	/// is what initializeLanguageSupport passes to throwModuleLoadException.
	/// </summary>
	internal unsafe static void initializeDefaultDomain(b.LanguageSupport* t)
	{
		setStringHandle((bt*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		qh();
	}

	/// <summary>
	/// Uses the same message-first pattern, then hooks onDomainUnload as the handler passed to
	/// registerModuleUninitializer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void registerUnloadEvents(b.LanguageSupport* t)
	{
		setStringHandle((bt*)t, "The C++ module failed to load during registration for the unload events.\n");
		registerModuleUninitializer(new System.EventHandler(onDomainUnload));
	}

	internal static void runAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and clears ks. _cexit runs only when ky is set, and then the native
	/// startup state goes back to 0 and ky is cleared, so that branch runs at most once until ky is
	/// set again. Always returns 0.
	/// </summary>
	internal unsafe static int onProcessExit(void* cookie)
	{
		_exit_callback();
		ks = false;
		if (ky)
		{
			_cexit();
			__native_startup_state = (__enative_startup_state)0;
			ky = false;
		}
		ku = false;
		return 0;
	}

	/// <summary>
	/// The Exchange lets only the first caller through, and only once moduleInitialized is
	/// non-zero. The count is decremented before the app exit callbacks run, but qy is called only
	/// after those callbacks and only when the count reached zero.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void onDomainUnload(object source, EventArgs arguments)
	{
		if (moduleInitialized != 0 && Interlocked.Exchange(ref unloadStarted, 1) == 0)
		{
			bool lastReference = Interlocked.Decrement(ref kv) == 0;
			_app_exit_callback();
			if (lastReference)
			{
				qy();
			}
		}
	}

	/// <summary>
	/// Undoes the reference taken by initializeLanguageSupport. If the callbacks or qy throw, the
	/// new exception is reported together with the original load failure instead of hiding it.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void cleanupAfterFailure(b.LanguageSupport* t, Exception innerException)
	{
		try
		{
			bool lastReference = Interlocked.Decrement(ref kv) == 0;
			runAppExitCallbacks();
			if (lastReference)
			{
				qy();
			}
		}
		catch (Exception ex)
		{
			throwNestedModuleLoadException(innerException, ex);
		}
	}

	/// <summary>
	/// The increment sits in the finally block of an empty try inside a constrained region, so it
	/// and the referenceTaken flag are set together and a thread abort cannot land between them.
	/// The catch therefore undoes the count only when it was really raised, then reports the
	/// message most recently stored in the string handle.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void initializeLanguageSupport(b.LanguageSupport* t)
	{
		bool referenceTaken = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			setStringHandle((bt*)t, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref kv);
				referenceTaken = true;
			}
			qv(t);
		}
		catch (Exception ex)
		{
			if (referenceTaken)
			{
				cleanupAfterFailure(t, ex);
			}
			throwModuleLoadException(getStringHandle((bt*)t), ex);
		}
	}

	/// <summary>
	/// Gives the LanguageSupport object its message slot: a GCHandle with a null target, stored at
	/// offset 0. It must be called before any setStringHandle or getStringHandle on the same
	/// object.
	/// </summary>
	internal unsafe static b.LanguageSupport* constructLanguageSupport(b.LanguageSupport* t)
	{
		allocateStringHandle((bt*)t);
		return t;
	}

	internal unsafe static void destructLanguageSupport(b.LanguageSupport* t)
	{
		freeStringHandle((bt*)t);
	}

	/// <summary>
	/// The handle is stored as a 32-bit int, which matches every other read of it in this code
	/// through int pointers.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static bt* allocateStringHandle(bt* t)
	{
		nint handleValue = (nint)GCHandle.Alloc(null);
		*(int*)t = (int)handleValue;
		return t;
	}

	[DebuggerStepThrough]
	internal unsafe static void freeStringHandle(bt* t)
	{
		nint handleValue = *(int*)t;
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)t = 0;
	}

	/// <summary>
	/// Replaces the handle's target in place and returns x, so the slot keeps the same handle and
	/// only its string changes.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static bt* setStringHandle(bt* x, string t)
	{
		nint handleValue = *(int*)x;
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return x;
	}

	/// <summary>
	/// Returns null if no message has been set since allocateStringHandle, because the handle
	/// starts out with a null target.
	/// </summary>
	internal unsafe static string getStringHandle(bt* t)
	{
		nint handleValue = *(int*)t;
		GCHandle handle = (GCHandle)handleValue;
		return (string)handle.Target;
	}

	/// <summary>
	/// Boxes the GCHandle rebuilt from lockHandle, or returns null when lockHandle is null.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType getLockHandle()
	{
		if (lockHandle != null)
		{
			GCHandle handle = GCHandle.FromIntPtr((IntPtr)lockHandle);
			return (ValueType)(object)handle;
		}
		return null;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isLockAvailable()
	{
		if (rl() == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Creates and stores a new lock object through rk only when rl() finds none, and resets the
	/// count to 0 before counting. For example, the first call leaves lockRefCount at 1 and a
	/// second call leaves it at 2.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void addLockReference()
	{
		if (!isLockAvailable())
		{
			object lockObject = new object();
			lockHandle = null;
			rk(lockObject);
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	/// <summary>
	/// Returns false without touching Monitor when no lock object exists; on true the caller holds
	/// the monitor and has to balance it with exitLock.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool enterLock()
	{
		bool result = false;
		if (isLockAvailable())
		{
			Monitor.Enter(rl());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Releases the monitor on the object from rl(), so it must follow a successful enterLock on
	/// the same thread.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool exitLock()
	{
		bool result = false;
		if (isLockAvailable())
		{
			Monitor.Exit(rl());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Always adds a reference first, then reports whether a lock object exists afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool acquireLockReference()
	{
		addLockReference();
		return isLockAvailable();
	}

	/// <summary>
	/// At the step from 1 to 0, rm is called; each call must pair with an earlier
	/// acquireLockReference.
	/// </summary>
	[DebuggerStepThrough]
	internal static void releaseLockReference()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			rm();
		}
	}

	/// <summary>
	/// Allocates 128 unmanaged bytes for 32 entries, 4 bytes per entry, matching the 32-bit pointer
	/// width this code reads with int. Begin and end start equal, meaning the table is empty.
	/// Returns 1 on success and 0 when no lock object is available.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (acquireLockReference() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			lf = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			lg = lf;
			le = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Builds the app-domain table the same way as _initatexit_m but returns 1 even when
	/// acquireLockReference reports no lock, in which case the table fields are left as they were.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool expected = true;
		if (acquireLockReference() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// The module of the ThisModule type is used to resolve method tokens in
	/// resolveFunctionPointer.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle getModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value is read as a metadata method token, resolved against this module, and
	/// replaced by the method's native entry point.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> resolveFunctionPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = getModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
