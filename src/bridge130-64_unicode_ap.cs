/*
 * Declares the managed half of an interop layer between an interpreter and .NET. Most structs here
 * are opaque fixed-size blocks that are only reached through pointers. Pocket, ThreadMap,
 * sTelsalinInterfaces and tagNET_FROM_APL have fields that managed code reads directly. The
 * delegate types give managed signatures for the native entry points, and the enums take their
 * numbers from member order. ThreadSync is the only code that does anything: StartSync looks up a
 * native function through the sync interface and runs it on the current .NET thread with the
 * ThreadMap. If the run ends in a thread abort or an exception, StartSync hands it to Module1
 * together with that ThreadMap.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

/// <summary>
/// Size makes this struct 4 bytes, and its one private field cannot be read from outside. Structs
/// of this kind are only passed behind pointers, so Size sets how far pointer arithmetic steps and
/// how much room the struct takes wherever it is embedded.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HINSTANCE__
{
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HKEY__
{
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__
{
	private int _data;
}

/// <summary>
/// An 8-byte opaque block, used only as a pointer target like the other one-field structs here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IDispatch
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ITelsalin
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ITelsalinMemoryManager
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ITelsalinMetaData
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ITelsalinObjects
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ITelsalinSync
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ITelsalinTranslate
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IUnknown
{
	private long _data;
}

/// <summary>
/// Size 32 with a single 8-byte field leaves 24 bytes that managed code cannot name. A LOCALP*
/// still steps 32 bytes per element, so args[1] lies 32 bytes past args[0].
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct LOCALP
{
	private long _data;
}

/// <summary>
/// OLENET_STR is 88 bytes. Data and its Part types are nested type declarations, not fields, so
/// they add nothing to that size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct OLENET_STR
{
	private long _data;

	/// <summary>
	/// Explicit layout with no fields: Size alone makes Data 64 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 64)]
	internal struct Data
	{
		[StructLayout(LayoutKind.Sequential, Size = 24)]
		internal struct Part1
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct Part2
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct Part3
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct Part4
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 24)]
		internal struct Part5
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 40)]
		internal struct Part6
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 64)]
		internal struct Part7
		{
			private long _data;
		}

		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct Part8
		{
			private long _data;
		}
	}
}

// An interpreter array: this header, then rank shape words, then count elements
// of eltype type (8-byte aligned). A PNTR element is a Pocket*, an NSR element a
// saved object handle and the interpreter instance it stands for (0: none).
[StructLayout(LayoutKind.Sequential)]
public struct Pocket
{
	/// <summary>
	/// Under sequential layout the header is 8 + 4 + 4 + 8 = 24 bytes, so the first shape word
	/// starts 24 bytes past the Pocket*.
	/// </summary>
	public long size;
	/// <summary>
	/// Holds an eltype number as a plain int, for example 4 for DOUB or 10 for PNTR.
	/// </summary>
	public int type;
	public int rank;
	/// <summary>
	/// For a rank-2 array with shape 3 by 4, count is 12.
	/// </summary>
	public long count;
}

public enum eltype
{
	/// <summary>
	/// The numbers come from position, BOOL = 0 through NSR = 11. Inserting or reordering members
	/// changes the codes read from and written to Pocket.type.
	/// </summary>
	BOOL, SINT, INTG, LONG, DOUB, DECF, NCHAR, WCHAR8, WCHAR16, WCHAR32, PNTR, NSR
}

// What the bridge keeps for an interpreter thread's .NET thread
public unsafe struct ThreadMap
{
	public void* sync;       // the saved ThreadSync
	public void* exception;  // the saved exception the thread's work failed with
	/// <summary>
	/// Treated as a flag: StartSync's abort path hands the map to Module1.SyncAbortThread.
	/// </summary>
	public int aborted;      // the thread was aborted

	/// <summary>
	/// Part1 to Part8 are nested types, not fields, so ThreadMap's size comes from its three fields
	/// alone. That is 8 + 8 + 4 bytes, padded to 24 in a 64-bit process.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part1
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part2
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part3
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part4
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part5
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part6
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part7
	{
		private long _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Part8
	{
		private long _data;
	}
}

/// <summary>
/// StartSync dereferences _sdyalog and passes _map to native code, so both must point at live
/// native memory before it runs.
/// </summary>
public class ThreadSync
{
	// Fields
	public unsafe sTelsalinInterfaces* _sdyalog;
	public unsafe ThreadMap* _map;
	public System.Threading.Thread _thread;
	public ToTelsalinDelegates _delegates;

	// the .NET thread runs the interpreter thread's work, and hands back how it ended
	public unsafe void StartSync()
	{
		// The native call's int result is discarded. How the run ended is reported only through
		// the catch blocks.
		try
		{
			((delegate* unmanaged[Cdecl]<ThreadMap*, int>)Module1.HostFn(_sdyalog->sync, 2))(_map);
		}
		catch (System.Threading.ThreadAbortException)
		{
			// The abort is reported for this ThreadMap first. ResetAbort then cancels the pending
			// abort; without it the runtime would raise ThreadAbortException again at the end of
			// this catch block and the thread would end with it.
			Module1.SyncAbortThread(_map);
			System.Threading.Thread.ResetAbort();
		}
		catch (System.Exception e)
		{
			// Any other exception is recorded against the ThreadMap through Module1 and not
			// rethrown here, so StartSync returns normally. The ThreadAbortException catch must
			// stay above this one, because C# rejects a catch clause that an earlier, more general
			// clause already covers.
			Module1.SetRequestException(_map, e);
		}
	}
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
	private long _data;
}

/// <summary>
/// 16 bytes in total, although the visible field is only a 4-byte int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID
{
	private int _data;
}

/// <summary>
/// 136 bytes, laid out with 2-byte alignment from its short field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct _OFSTRUCT
{
	private short _data;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
public struct _RTL_CRITICAL_SECTION
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _SECURITY_ATTRIBUTES
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct _iobuf
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _ldiv_t
{
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct _stat64i32
{
	private long _data;
}

/// <summary>
/// Explicit layout with no fields of its own: Size alone makes all64_t 8 bytes. Part1 and Part2 are
/// separate 8-byte nested types, not overlapping members.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct all64_t
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Part1
	{
		private int _data;
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Part2
	{
		private int _data;
	}
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct apldecf128
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct decContext
{
	private int _data;
}

/// <summary>
/// 204 bytes, a multiple of 4 but not of 8, which fits the 4-byte alignment of its int field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 204)]
internal struct decf_thread_context
{
	private int _data;
}

/// <summary>
/// Each delegate type is a managed signature for a native entry point. Parameters typed
/// sTelsalinInterfaces* carry the interface block, and pointer arguments pass straight through as
/// addresses.
/// </summary>
internal unsafe delegate int del_AbortNetThread(void* p0);
internal unsafe delegate int del_Break(sTelsalinInterfaces* p0, char* p1);
internal unsafe delegate int del_BridgeStop(sTelsalinInterfaces* p0);
/// <summary>
/// args is a Pocket**, one level of indirection beyond the Pocket* results returned by GetMembers
/// and similar calls.
/// </summary>
internal unsafe delegate int del_CallBaseConstructor(sTelsalinInterfaces* sdyalog, void* handle, void* type, Pocket** args);
internal unsafe delegate int del_CallMethod(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3, int p4);
internal unsafe delegate void* del_Cast(sTelsalinInterfaces* p0, int p1, void* p2, void* p3, LOCALP* p4);
internal delegate int del_CheckThreadAbort();
/// <summary>
/// U1 marshals the bool return as a single byte. Default bool marshaling uses a 4-byte value, which
/// would not match a one-byte result.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool del_ClassImplementsMember(sTelsalinInterfaces* p0, void* p1, void* p2, char* p3, ulong p4);
internal unsafe delegate int del_ClearAppDomain(sTelsalinInterfaces* p0);
internal unsafe delegate int del_Compact(sTelsalinInterfaces* p0);
internal unsafe delegate void* del_CreateTelsalinException(sTelsalinInterfaces* p0, int p1, char* p2, char* p3, char* p4);
internal unsafe delegate void* del_CreateException(sTelsalinInterfaces* p0, LOCALP* p1);
internal unsafe delegate int del_CreateNetThread(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate int del_Destroy(void* p0, int p1);
internal unsafe delegate int del_DisplayException(sTelsalinInterfaces* p0, void* p1, int p2);
internal unsafe delegate void* del_DupHandle(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate void del_EmitDestroy(sTelsalinInterfaces* sdyalog, void* hEmit);
internal unsafe delegate int del_EmitEvent(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate int del_EmitField(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3, ulong p4);
internal unsafe delegate int del_EmitFunction(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate void* del_EnumeratorCreate(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate int del_EnumeratorGetAll(sTelsalinInterfaces* p0, void* p1, LOCALP* p2);
internal unsafe delegate int del_EnumeratorGetNext(sTelsalinInterfaces* p0, void* p1, LOCALP* p2);
internal unsafe delegate int del_Equality(sTelsalinInterfaces* p0, void* p1, void* p2);
internal unsafe delegate int del_ExitApplication(sTelsalinInterfaces* p0, int p1);
internal unsafe delegate int del_FinalizeNamespace(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate void* del_FinalizeWorkspace(sTelsalinInterfaces* p0, void* p1, char* p2, char* p3, char* p4);
/// <summary>
/// The matched overload index comes back in p1-&gt;match, alongside the int return.
/// </summary>
internal unsafe delegate int del_FindMethodMatch(sTelsalinInterfaces* p0, tagNET_FROM_APL* p1);
internal unsafe delegate void* del_FindNetDefaultProp(sTelsalinInterfaces* p0, void* p1, void* p2, uint* p3);
internal unsafe delegate uint del_FindOverrideTargets(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
/// <summary>
/// Same tagNET_FROM_APL exchange as FindMethodMatch, applied to properties.
/// </summary>
internal unsafe delegate int del_FindPropMatch(sTelsalinInterfaces* p0, tagNET_FROM_APL* p1);
internal unsafe delegate void* del_GetBaseImplementation(sTelsalinInterfaces* p0, void* p1, void* p2);
internal unsafe delegate int del_GetClassTree(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate void* del_GetConstructors(sTelsalinInterfaces* p0, void* p1, int* p2);
internal unsafe delegate void* del_GetControlHandle(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate int del_GetDataTableContents(sTelsalinInterfaces* p0, void* p1, LOCALP* p2, LOCALP* p3);
internal unsafe delegate int del_GetDefaultProperty(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate int del_GetDesc(sTelsalinInterfaces* p0, void* p1, void* p2, char* p3, int p4, int p5);
internal unsafe delegate int del_GetEventArgs(sTelsalinInterfaces* p0, void* p1, char* p2, LOCALP* p3, void** p4, void** p5);
internal unsafe delegate int del_GetField(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate uint del_GetMemberFlags(sTelsalinInterfaces* p0, void* p1, char* p2, ulong p3);
internal unsafe delegate Pocket* del_GetMembers(sTelsalinInterfaces* sdyalog, void* handle, void* type, int classes, int NonPublic);
internal unsafe delegate void* del_GetMyType(sTelsalinInterfaces* p0, void* p1, void* p2, char* p3);
internal unsafe delegate Pocket* del_GetNthStackSection(sTelsalinInterfaces* p0, int p1);
internal unsafe delegate int del_GetProperty(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate void* del_GetTypeBuilder(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate uint del_GetTypeFlags(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate void* del_GetTypeOf(sTelsalinInterfaces* p0, void* p1, char* p2);
internal unsafe delegate int del_InSysError(sTelsalinInterfaces* p0, int p1, int p2);
internal unsafe delegate int del_InUse(void* p0);
internal unsafe delegate int del_InstallMetaDataForType(sTelsalinInterfaces* p0, char* p1);
internal unsafe delegate int del_IsInterfaceMethod(sTelsalinInterfaces* p0, void* p1, char* p2);
internal unsafe delegate int del_IsMember(sTelsalinInterfaces* p0, void* p1, void* p2, char* p3, int* p4, void** p5, int p6);
/// <summary>
/// Same one-byte bool return as del_ClassImplementsMember.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool del_IsNamespace(sTelsalinInterfaces* p0, void* p1, char* p2);
internal unsafe delegate int del_IsType(sTelsalinInterfaces* p0, void* p1, char* p2, void** p3);
internal unsafe delegate int del_IsTypeOrNamespace(sTelsalinInterfaces* p0, char* p1);
internal unsafe delegate int del_ListAllMetaData(sTelsalinInterfaces* p0);
internal unsafe delegate void* del_Load(sTelsalinInterfaces* p0, void* p1, char* p2, void* p3, LOCALP* p4);
internal unsafe delegate void* del_LoadAssemblies(sTelsalinInterfaces* p0, void* p1, void* p2, char* p3);
internal unsafe delegate int del_LoadAssembly(sTelsalinInterfaces* p0, char* p1, int p2, char* p3, ulong p4);
internal unsafe delegate int del_NameIsEvent(sTelsalinInterfaces* p0, void* p1, void* p2, char* p3);
internal unsafe delegate int del_NetControlGetIUnknown(sTelsalinInterfaces* p0, void* p1, IUnknown** p2);
internal unsafe delegate void* del_NetControlLoad(sTelsalinInterfaces* p0, void* p1, char* p2, LOCALP* p3, void** p4);
internal unsafe delegate void* del_NewNamespace(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3, int p4, char* p5, char* p6, char* p7, char* p8, void* p9, int p10);
internal unsafe delegate void* del_NewWorkspace(sTelsalinInterfaces* p0, char* p1, char* p2, char* p3, int p4, long p5, int p6);
internal unsafe delegate int del_RaiseEvent(sTelsalinInterfaces* p0, void* p1, char* p2, LOCALP* p3);
internal unsafe delegate Pocket* del_ReadUnicodeFile(sTelsalinInterfaces* p0, char* p1, int p2);
internal unsafe delegate int del_RemoveAllEvents(sTelsalinInterfaces* p0, void* p1, void* p2);
/// <summary>
/// The first parameter is named sdyalog, like ThreadSync._sdyalog, which holds the same interface
/// block.
/// </summary>
internal unsafe delegate int del_RunOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, LOCALP* res, int fn);
internal unsafe delegate int del_RunmOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hr, int fn);
internal unsafe delegate int del_SetDataTableContents(sTelsalinInterfaces* p0, void* p1, LOCALP* p2, LOCALP* p3);
internal unsafe delegate int del_SetDefaultProperty(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate int del_SetEventHandler(sTelsalinInterfaces* p0, void* p1, int p2, void* p3, int p4, int p5, char* p6, char* p7);
internal unsafe delegate int del_SetField(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate int del_SetProperty(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3, int p4);
internal delegate void del_SetThunks(long idyalog);
internal unsafe delegate int del_SetUnicodeTable(char* p0);
/// <summary>
/// handle points to len handles, and the sort runs over that range in place.
/// </summary>
internal unsafe delegate int del_SortRefArray(sTelsalinInterfaces* sdyalog, void** handle, ulong len, int up);
internal unsafe delegate int del__Sync(sTelsalinInterfaces* p0, void* p1);
internal unsafe delegate int del__ToString(sTelsalinInterfaces* p0, void* p1, void* p2, LOCALP* p3);
internal unsafe delegate Pocket* del_delObjectToPock(sTelsalinInterfaces* p0, void* p1, int p2);
internal unsafe delegate void* del_delPockToType(sTelsalinInterfaces* p0, Pocket* p1, void* p2);

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AnonymousStruct
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct localeinfo_struct
{
	private long _data;
}

/// <summary>
/// Sequential by default, so the seven pointers sit 8 bytes apart in a 64-bit process and their
/// order fixes each offset. sync, read by StartSync, is the fifth field, at byte 32.
/// </summary>
public struct sTelsalinInterfaces
{
	// Fields
	public unsafe ITelsalin* telsalin;
	public unsafe ITelsalinObjects* objects;
	public unsafe ITelsalinMemoryManager* memory;
	public unsafe ITelsalinTranslate* trans;
	public unsafe ITelsalinSync* sync;
	public unsafe ITelsalinMetaData* meta;
	/// <summary>
	/// Points at a 40-byte _RTL_CRITICAL_SECTION block, which managed code only passes by address.
	/// </summary>
	public unsafe _RTL_CRITICAL_SECTION* semap;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct stat
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct tagACTCTXW
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct tagDISPPARAMS
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct tagEXCEPINFO
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct tagMSG
{
	private long _data;
}

// FindMethodMatch / FindPropMatch: the saved member list and the arguments in,
// the index of the best overload out (-1: none)
public unsafe struct tagNET_FROM_APL
{
	/// <summary>
	/// Laid out as methods at byte 0, args at byte 8 and match at byte 16, 24 bytes in all in a
	/// 64-bit process.
	/// </summary>
	public void* methods;
	public LOCALP* args;
	/// <summary>
	/// The callee writes this field. A caller reads it after the call and treats -1 as no overload
	/// found.
	/// </summary>
	public int match;
}

public enum tagISOLATION
{
	/// <summary>
	/// none = 0, assembly = 1, application = 2, by position.
	/// </summary>
	none,
	assembly,
	application
}

public enum rounding
{
	/// <summary>
	/// Numbered 0 to 8 by position, for example DEC_ROUND_HALF_EVEN = 3. Moving a member changes
	/// every value after it.
	/// </summary>
	DEC_ROUND_CEILING,
	DEC_ROUND_UP,
	DEC_ROUND_HALF_UP,
	DEC_ROUND_HALF_EVEN,
	DEC_ROUND_HALF_DOWN,
	DEC_ROUND_DOWN,
	DEC_ROUND_FLOOR,
	DEC_ROUND_05UP,
	/// <summary>
	/// Equals 8, one past DEC_ROUND_05UP.
	/// </summary>
	DEC_ROUND_MAX
}

internal enum QUALIFIER
{
	/// <summary>
	/// NONE = 0, TYPE = 1, SIZE = 2, by position.
	/// </summary>
	NONE,
	TYPE,
	SIZE
}

namespace CrtImplementationDetails
{
	internal class Progress
	{
		internal enum State
		{
			/// <summary>
			/// Uninitialized = 0, Started = 1, Initialized = 2, by position.
			/// </summary>
			Uninitialized,
			Started,
			Initialized
		}
	}
}
