/*
 * Exposes managed entry points to native code as a table of function pointers. SetThunks creates
 * one delegate per field of delegates_DotNetFns, writes each delegate's function pointer into an
 * unmanaged array, and stores that array's address in thunks, which GetThunks returns. Most entry
 * points turn native handles into objects with Module1.GetSavedObject or GetSavedType, or pass the
 * pointers straight on to a Module1 routine of a similar name. ByRef wraps a value passed by
 * reference: assigning Value copies array elements back into the original array and converts value
 * types to the declared type.
 */
using System;
using System.Runtime.InteropServices;

using TelsalinNet;

public partial class ToTelsalinDelegates : MarshalByRefObject
{
    /// <summary>
    /// Each field name must match both an instance method of this class and a delegate type named
    /// "del_" plus that name in this assembly, or SetThunks throws for that field. Keeping the
    /// delegates in these fields keeps them reachable, and the function pointers in the table stay
    /// valid only while their delegates are.
    /// </summary>
    public struct delegates_DotNetFns
    {
        public Delegate Load;
        public Delegate CallMethod;
        public Delegate NameIsEvent;
        public Delegate GetTypeFlags;
        public Delegate GetTypeBuilder;
        public Delegate IsMember;
        public Delegate IsInterfaceMethod;
        public Delegate Destroy;
        public Delegate GetDesc;
        public Delegate GetProperty;
        public Delegate SetProperty;
        public Delegate SetEventHandler;
        public Delegate GetField;
        public Delegate SetField;
        public Delegate IsType;
        public Delegate IsNamespace;
        public Delegate IsTypeOrNamespace;
        public Delegate NewWorkspace;
        public Delegate NewNamespace;
        public Delegate EmitFunction;
        public Delegate EmitField;
        public Delegate EmitEvent;
        public Delegate RaiseEvent;
        public Delegate GetEventArgs;
        public Delegate FinalizeNamespace;
        public Delegate FinalizeWorkspace;
        public Delegate CreateTelsalinException;
        public Delegate CreateException;
        public Delegate CallBaseConstructor;
        public Delegate BridgeStop;
        public Delegate LoadAssembly;
        public Delegate LoadAssemblies;
        public Delegate Cast;
        public Delegate Compact;
        public Delegate ListAllMetaData;
        public Delegate InstallMetaDataForType;
        public Delegate InUse;
        public Delegate DisplayException;
        public Delegate Equality;
        public Delegate GetTypeOf;
        public Delegate ReadUnicodeFile;
        public Delegate DupHandle;
        /// <summary>
        /// Underscore names map the same way, so _Sync binds to the method _Sync through the type
        /// del__Sync.
        /// </summary>
        public Delegate _Sync;
        public Delegate _ToString;
        public Delegate InSysError;
        public Delegate Break;
        public Delegate GetConstructors;
        public Delegate SortRefArray;
        public Delegate EmitDestroy;
        public Delegate EnumeratorCreate;
        public Delegate EnumeratorGetNext;
        public Delegate EnumeratorGetAll;
        public Delegate RunOperator;
        public Delegate RunmOperator;
        public Delegate GetBaseImplementation;
        public Delegate ClearAppDomain;

        // pocket descriptor entry points
        public Delegate GetNthStackSection;
        /// <summary>
        /// The method names keep the del prefix too, so this field needs a delegate type named
        /// del_delObjectToPock.
        /// </summary>
        public Delegate delObjectToPock;
        public Delegate FindMethodMatch;
        public Delegate FindPropMatch;
        public Delegate delPockToType;
        public Delegate CreateNetThread;
        public Delegate AbortNetThread;

        public Delegate SetThunks;
        public Delegate ExitApplication;

        public Delegate RemoveAllEvents;
        public Delegate GetControlHandle;

        public Delegate GetMembers;
        public Delegate GetDefaultProperty;
        public Delegate SetDefaultProperty;


        public Delegate FindNetDefaultProp;

        public Delegate GetMyType;

        public Delegate GetClassTree;

        public Delegate GetMemberFlags;

        // Overloads
        public Delegate FindOverrideTargets;

        public Delegate CheckThreadAbort;
        public Delegate SetUnicodeTable;

        public Delegate ClassImplementsMember;

        public Delegate NetControlLoad;
        public Delegate NetControlGetIUnknown;

        public Delegate SetDataTableContents;
        public Delegate GetDataTableContents;
    }

    /// <summary>
    /// Stays at its default, with every field null, until SetThunks runs. Constructing with a long
    /// leaves it in that state.
    /// </summary>
    public delegates_DotNetFns Fns;

    /// <summary>
    /// Holds the address of the unmanaged table built by SetThunks, or the raw value given to the
    /// long constructor. Init sets it to 0.
    /// </summary>
    public long thunks;
    /// <summary>
    /// Set to 1 once LoadAssemblies has displayed an exception, so later failures there are caught
    /// without being displayed again.
    /// </summary>
    public int failed;

    /// <summary>
    /// Set by SetThunks and cleared to null by Init.
    /// </summary>
    public unsafe sTelsalinInterfaces* _sdyalog;

    public long GetThunks()
    {
        return thunks;
    }

    /// <summary>
    /// Registers this instance with Module1.SaveObject before returning the table address. The
    /// handle that SaveObject returns is not kept.
    /// </summary>
    public unsafe long GetThunksAndStick()
    {
        Module1.SaveObject(this);
        return GetThunks();
    }

    /// <summary>
    /// Every constructor calls this first, so each field starts from 0 or null before anything else
    /// is assigned.
    /// </summary>
    public unsafe void Init()
    {
        failed = 0;
        _sdyalog = null;
        thunks = 0;
    }

    public void WinForms_InitInDomain() { Module1.WinForms_Init(); }

    public ToTelsalinDelegates() { Init(); }
    /// <summary>
    /// Stores a table address it was given without building any delegates, so Fns stays empty.
    /// </summary>
    public ToTelsalinDelegates(long ptrs)
    {
        Init();
        thunks = ptrs;
    }
    /// <summary>
    /// Builds the delegate table at once, so thunks is usable as soon as construction returns.
    /// </summary>
    public unsafe ToTelsalinDelegates(sTelsalinInterfaces* sdyalog)
    {
        Init();
        SetThunks(sdyalog);
    }

    public unsafe int CallBaseConstructor(sTelsalinInterfaces* sdyalog, void* handle, void* type, Pocket** args)
    {
        return Module1._CallBaseConstructor(sdyalog, handle, type, args);
    }
    public unsafe void* GetConstructors(sTelsalinInterfaces* sdyalog, void* type, int* flags)
    {
        return Module1._GetConstructors(type, flags);
    }

    /// <summary>
    /// Load, CallMethod, and the property and field accessors below all pass null as the final
    /// argument to their Module1 routine.
    /// </summary>
    public unsafe void* Load(sTelsalinInterfaces* sdyalog, void* ass, Char* name, void* type, LOCALP* Args)
    {
        return Module1._Load(sdyalog, ass, name, type, Args, null);
    }
    public unsafe int CallMethod(sTelsalinInterfaces* sdyalog, void* handle, void* methods, LOCALP* args, int baseref)
    {
        return Module1._CallMethod(sdyalog, handle, methods, args, baseref, null);
    }
    public unsafe int GetProperty(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args)
    {
        return Module1._GetProperty(sdyalog, handle, method, args, null);
    }
    public unsafe int SetProperty(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args, int indexable)
    {
        return Module1._SetProperty(sdyalog, handle, method, args, null, indexable);
    }
    public unsafe int GetField(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args)
    {
        return Module1._GetField(sdyalog, handle, method, args, null);
    }
    public unsafe int SetField(sTelsalinInterfaces* sdyalog, void* handle, void* method, LOCALP* args)
    {
        return Module1._SetField(sdyalog, handle, method, args, null);
    }

    //
    // SetEventHandler( handle,idx,events,inst,cls,name,fn )
    //
    public unsafe int SetEventHandler(sTelsalinInterfaces* sdyalog, void* handle, int idx, void* events, int inst, int cls, Char* name, Char* fn)
    {
        // The events handle should resolve to a Hashtable. Anything else makes htb null. If the
        // object handle resolves to null, the method returns 0 without calling _SetEventHandler.
        System.Object obj = Module1.GetSavedObject(handle);
        System.Type type;
        System.Collections.Hashtable htb = Module1.GetSavedObject(events) as System.Collections.Hashtable;

        if (null != obj)
        {
            type = obj.GetType();
            return Module1._SetEventHandler(sdyalog, type, obj, idx, htb, inst, cls, name, fn);
        }
        return 0;
    }


    //
    // IsMember( handle,type,name,fnsyn,list,flags )
    //
    public unsafe int IsMember(sTelsalinInterfaces* sdyalog, void* handle, void* type, Char* name, int* fnsyn, void** list, int flags)
    {
        // GetSavedType works out the type to inspect from the object and the type handle. If no
        // type results, the method returns 0 without looking up the member.
        System.Object obj = Module1.GetSavedObject(handle);
        System.Type t = Module1.GetSavedType(obj, type);

        if (null == t)
            return 0;

        return Module1._IsMember(t, obj, name, fnsyn, list, flags);
    }


    //
    // IsInterfaceMethod(type,name)
    //
    public unsafe int IsInterfaceMethod(sTelsalinInterfaces* sdyalog, void* type, Char* name)
    {

        // The handle must resolve to a System.Type, or the cast throws. GetMethod(string) finds
        // public methods only, and it throws AmbiguousMatchException when the name is overloaded.
        System.Object obj = Module1.GetSavedObject(type);


        string s = new string(name);
        System.Reflection.MethodInfo met = ((System.Type)obj).GetMethod(s);
        int rv = 0;
        if (null != met)
        {
            System.Type rt = met.ReturnType;

            // The result is a set of bits: 1 means a method was found, 2 means it takes
            // parameters, and 4 means it returns a value. For example, int F(string) gives 1|2|4 =
            // 7, void G() gives 1, and a missing name gives 0.
            if (met.GetParameters().Length == 0) rv = 0; else rv = 2;
            rv |= 1;
            if (null != rt && !TelsalinNet.Utils.IsVoid(rt))
            {
                rv |= 4;
            }
        }
        return rv;

    }

    //
    // NameIsEvent( handle,type,name )
    //
    public unsafe int NameIsEvent(sTelsalinInterfaces* sdyalog, void* handle, void* type, Char* name)
    {
        // Returns 0 when the handle resolves to no object, without looking at the type handle.
        System.Object obj = Module1.GetSavedObject(handle);

        if (null != obj)
        {
            return Module1._IsEvent(Module1.GetSavedType(obj, type), name);
        }

        return 0;
    }

    //
    // GetTypeFlags( handle )
    //
    public unsafe uint GetTypeFlags(sTelsalinInterfaces* sdyalog, void* handle)
    {
        // Bit 1 means the type is an interface and bit 2 means it is sealed. A sealed class gives
        // 2, an interface gives 1, and a null handle result gives 0. An object that is not a Type
        // makes the cast throw.
        uint rc = 0;
        System.Type t = (System.Type)Module1.GetSavedObject(handle);

        if (null != t)
        {
            rc = t.IsInterface ? 1U : 0U;
            if (t.IsSealed)
                rc |= 2;
        }

        return rc;
    }

    //
    // GetTypeBuilder( handle )
    //
    public unsafe void* GetTypeBuilder(sTelsalinInterfaces* sdyalog, void* handle)
    {
        // The builder returned by _GetTypeBuilder is wrapped in a new saved-object handle, which
        // the caller gets back.
        return Module1.SaveObject(Module1._GetTypeBuilder(handle));
    }


    public unsafe int Destroy(void* handle, int dispose)
    {
        return Module1._Destroy(handle, dispose);
    }

    public unsafe int GetDesc(sTelsalinInterfaces* sdyalog, void* handle, void* type, Char* cp, int len, int full)
    {
        return Module1._GetDesc(handle, type, cp, len, full);
    }

    public unsafe int IsType(sTelsalinInterfaces* sdyalog, void* ass, Char* cp, void** handle)
    {
        // *handle is written only when the out pointer is non-null and a type was found. Otherwise
        // the caller's value is left untouched. The return value is 1 or 0 either way.
        System.Type cls = Module1._IsType(ass, cp);

        if (handle != null)
        {
            if (null != cls)
                *handle = Module1.SaveObject(cls);
        }

        return ((null != cls) ? 1 : 0);
    }

    public unsafe int _ToString(sTelsalinInterfaces* sdyalog, void* handle, void* type, LOCALP* lp)
    {
        return Module1.__ToString(sdyalog, handle, type, lp);
    }

    public unsafe void* CreateTelsalinException(sTelsalinInterfaces* sdyalog, int error, Char* msg, Char* stack, Char* source)
    {
        return Module1._CreateTelsalinException(error, msg, stack, source);
    }

    public unsafe void* CreateException(sTelsalinInterfaces* sdyalog, LOCALP* lp)
    {
        return Module1._CreateException(lp);
    }

    public unsafe int BridgeStop(sTelsalinInterfaces* sdyalog)
    {
        // Always reports success with 1 once _BridgeStop returns.
        Module1._BridgeStop();
        return 1;
    }

    public unsafe int LoadAssembly(sTelsalinInterfaces* sdyalog, Char* file, int read, Char* ebuf, UInt64 elen)
    {
        return Module1._LoadAssembly(sdyalog, file, read, ebuf, elen);
    }

    public unsafe void* LoadAssemblies(sTelsalinInterfaces* sdyalog, void* domain, void* ass, Char* names)
    {
        void* rc = null;

        // On any exception rc stays null, so callers see null for failure. Only the first failure
        // over this instance's lifetime is displayed.
        try
        {
            rc = Module1._LoadAssemblies(sdyalog, domain, ass, names);
        }
        catch (Exception ex)
        {
            if (0 == failed)
            {
                Module1._DisplayException(sdyalog, ex, 0);
                failed = 1;
            }
        }
        return rc;
    }

    public unsafe void* Cast(sTelsalinInterfaces* sdyalog, int code, void* type, void* handle, LOCALP* args)
    {
        return Module1._Cast(sdyalog, code, type, handle, args);
    }

    public unsafe int DisplayException(sTelsalinInterfaces* sdyalog, void* handle, int debug)
    {
        // A handle whose object is not an Exception passes null to _DisplayException. This method
        // returns 1 regardless.
        Module1._DisplayException(sdyalog, Module1.GetSavedObject(handle) as Exception, debug);
        return 1;
    }

    /// <summary>
    /// The bool is marshalled as a single byte, 0 or 1, for the native caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsNamespace(sTelsalinInterfaces* sdyalog, void* ass, Char* name)
    {
        return Module1._IsNamespace(sdyalog, ass, name);
    }

    public unsafe int IsTypeOrNamespace(sTelsalinInterfaces* sdyalog, Char* list)
    {
        // new string(char*) reads up to the first null character, so list must be null-terminated.
        return Module1._IsTypeOrNamespace(new string(list));
    }

    public unsafe int Compact(sTelsalinInterfaces* sdyalog)
    {
        return Module1._Compact();
    }

    public unsafe int ListAllMetaData(sTelsalinInterfaces* sdyalog)
    {
        return Module1._ListAllMetaData(sdyalog);
    }

    public unsafe int InstallMetaDataForType(sTelsalinInterfaces* sdyalog, Char* type)
    {
        return Module1._InstallMetaDataForType(sdyalog, new string(type));
    }

    public unsafe int Equality(sTelsalinInterfaces* sdyalog, void* id1, void* id2)
    {
        return Module1._Equality(id1, id2);
    }

    public unsafe Pocket* ReadUnicodeFile(sTelsalinInterfaces* sdyalog, Char* file, int bytes_to_read)
    {
        return Module1._ReadUnicodeFile(sdyalog, new string(file), bytes_to_read);
    }

    public unsafe void* DupHandle(sTelsalinInterfaces* sdyalog, void* handle)
    {
        // Returns a new handle to the same saved object, made by Module1.DupSavedObject.
        return Module1.DupSavedObject(handle);
    }

    public unsafe int InSysError(sTelsalinInterfaces* sdyalog, int code, int err)
    {
        Module1._InSysError();
        return 1;
    }

    public unsafe int Break(sTelsalinInterfaces* sdyalog, Char* str)
    {
        new string(str);
        // Debugger.Break signals a breakpoint to an attached debugger. The method then returns 1.
        System.Diagnostics.Debugger.Break();
        return 1;
    }

    public unsafe int SortRefArray(sTelsalinInterfaces* sdyalog, void** handles, UInt64 len, int up)
    {
        return Module1._SortRefArray(sdyalog, handles, len, up);
    }

    public unsafe int InUse(void* handle)
    {
        // Normalises whatever IsAllocated returns to exactly 1 or 0.
        return Module1.IsAllocated(handle) != 0 ? 1 : 0;
    }

    public unsafe void* NewWorkspace(sTelsalinInterfaces* sdyalog, Char* name, Char* wsid, Char* file, int flags, long ptrs, int isolation)
    {
        return Module1._NewWorkspace(sdyalog, name, wsid, file, flags, ptrs, isolation);
    }

    public unsafe int EmitFunction(sTelsalinInterfaces* sdyalog, void* ws, void* ns, LOCALP* Fn)
    {
        return Module1._EmitFunction(ws, ns, Fn);
    }

    public unsafe int EmitField(sTelsalinInterfaces* sdyalog, void* ws, void* ns, LOCALP* fld, UInt64 flags)
    {
        return Module1._EmitField(ws, ns, fld, flags);
    }

    public unsafe int EmitEvent(sTelsalinInterfaces* sdyalog, void* ws, void* ns, LOCALP* event_)
    {
        return Module1._EmitEvent(ws, ns, event_);
    }

    public unsafe int RaiseEvent(sTelsalinInterfaces* sdyalog, void* handle, Char* name, LOCALP* args)
    {
        return Module1._RaiseEvent(sdyalog, handle, name, args);
    }

    public unsafe int GetEventArgs(sTelsalinInterfaces* sdyalog, void* handle, Char* name, LOCALP* args, void** iargs, void** imethod)
    {
        return Module1._GetEventArgs(sdyalog, handle, name, args, iargs, imethod);
    }

    public unsafe void* NewNamespace(sTelsalinInterfaces* sdyalog, void* hWS, void* hNS, LOCALP* Class, int id, Char* name, Char* base_, Char* ints, Char* file, void* asms, int dbg)
    {
        return Module1._NewNamespace(hWS, hNS, Class, id, name, base_, ints, file, asms, dbg);
    }

    public unsafe void* FinalizeWorkspace(sTelsalinInterfaces* sdyalog, void* hEmit, Char* name, Char* resource, Char* wsid)
    {
        return Module1._FinalizeWorkspace(hEmit, name, resource, wsid);
    }

    public unsafe int FinalizeNamespace(sTelsalinInterfaces* sdyalog, void* hEmit)
    {
        return Module1._FinalizeNamespace(hEmit);
    }

    public unsafe void EmitDestroy(sTelsalinInterfaces* sdyalog, void* hEmit)
    {
        // Releases the emit handle from the saved-object table. After this, hEmit must not be
        // passed to the finalize calls.
        Module1.DeleteSavedObject(hEmit);
    }

    public unsafe void* EnumeratorCreate(sTelsalinInterfaces* sdyalog, void* handle)
    {
        return Module1._EnumeratorCreate(handle);
    }

    public unsafe int EnumeratorGetNext(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* lp)
    {
        return Module1._EnumeratorGetNext(sdyalog, handle, lp);
    }

    public unsafe int EnumeratorGetAll(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* lp)
    {
        return Module1._EnumeratorGetAll(sdyalog, handle, lp);
    }

    public unsafe int _Sync(sTelsalinInterfaces* sdyalog, /*SYNCP*/void* s)
    {
        return Module1.RunSyncRequest(s);
    }

    public unsafe void* GetBaseImplementation(sTelsalinInterfaces* sdyalog, void* handle, void* type)
    {
        return Module1._GetBaseImplementation(sdyalog, handle, type);
    }

    public unsafe int ClearAppDomain(sTelsalinInterfaces* sdyalog)
    {
        Module1._EmitClearAppDomain();
        return 1;
    }

    // pocket descriptor entry points
    public unsafe Pocket* GetNthStackSection(sTelsalinInterfaces* sdyalog, int n)
    {
        return Module1._GetNthStackSection(sdyalog, n);
    }

    //
    // delObjectToPock( handle,destroy )
    //
    public unsafe Pocket* delObjectToPock(sTelsalinInterfaces* sdyalog, void* handle, int destroy)
    {
        // The object is converted before its handle is deleted. Deleting first would leave
        // GetSavedObject nothing to convert.
        Pocket* rc = Module1.ObjectToPock(sdyalog, Module1.GetSavedObject(handle));
        if (destroy != 0)
            Module1.DeleteSavedObject(handle);
        return rc;
    }

    public unsafe int FindMethodMatch(sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* from_apl)
    {
        return Module1._FindMethodMatch(sdyalog, from_apl);
    }
    public unsafe int FindPropMatch(sTelsalinInterfaces* sdyalog, tagNET_FROM_APL* from_apl)
    {
        return Module1._FindPropMatch(sdyalog, from_apl);
    }

    public unsafe int CreateNetThread(sTelsalinInterfaces* sdyalog, void* map)
    {
        return Module1._CreateNetThread(sdyalog, map);
    }

    public unsafe int AbortNetThread(void* map)
    {
        return Module1._AbortNetThread(map);
    }

    public unsafe int ExitApplication(sTelsalinInterfaces* sdyalog, int n)
    {
        // Environment.Exit ends the process with code n, so the return below is reached only if
        // Exit returns.
        System.Environment.Exit(n);
        return 0;
    }

    public unsafe int RemoveAllEvents(sTelsalinInterfaces* sdyalog, void* handle, void* events)
    {
        // As in SetEventHandler, the events handle should resolve to a Hashtable, and otherwise
        // htb is null. This method returns 1 regardless.
        System.Object obj = Module1.GetSavedObject(handle);
        System.Collections.Hashtable htb = Module1.GetSavedObject(events) as System.Collections.Hashtable;

        Module1._RemoveAllEvents(obj, htb);
        return 1;
    }

    public unsafe void* GetControlHandle(sTelsalinInterfaces* sdyalog, void* handle)
    {
        // The control handle returned by WinFormsGetControlHandle is widened to long before
        // becoming a pointer.
        return (void*)(long)Module1.WinFormsGetControlHandle(Module1.GetSavedObject(handle));
    }

    //
    // GetMembers( handle,type,classes )
    // 
    public unsafe Pocket* GetMembers(sTelsalinInterfaces* sdyalog, void* handle, void* type, int classes, int NonPublic)
    {
        // Flags start at Public, Static and FlattenHierarchy. NonPublic adds non-public members.
        // Instance is added when there is an object or when the top bit of classes is set. For
        // example, a bare type with classes 0 lists static members only, while classes 0x80000000
        // lists instance members too. A missing type returns null.
        System.Object obj = Module1.GetSavedObject(handle);
        System.Type t = Module1.GetSavedType(obj, type);
        System.Reflection.BindingFlags flags = (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy);

        if (null == t)
            return null;

        if (0 != NonPublic)
            flags = (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy);

        if (null != obj || 0 != (classes & unchecked((int)0x80000000)))
            flags |= System.Reflection.BindingFlags.Instance;

        return Module1._GetMembers(sdyalog, t, classes, flags);
    }

    //
    // GetDefaultProperty( handle, type )
    //    

    public unsafe int GetDefaultProperty(sTelsalinInterfaces* sdyalog, void* handle, void* type, LOCALP* lp)
    {
        // Whatever _GetDefaultProperty produces, this method returns 0. Any result reaches the
        // caller only through lp.
        System.Object obj = Module1.GetSavedObject(handle);
        System.Type t = Module1.GetSavedType(obj, type);

        Module1._GetDefaultProperty(sdyalog, obj, t, lp);
        return 0;
    }

    public unsafe int SetDefaultProperty(sTelsalinInterfaces* sdyalog, void* handle, void* type, LOCALP* lp)
    {
        System.Object obj = Module1.GetSavedObject(handle);
        System.Type t = Module1.GetSavedType(obj, type);

        return Module1._SetDefaultProperty(sdyalog, obj, t, lp);
    }

    //
    // FindNetDefaultProp( handle,type )
    //    
    public unsafe void* FindNetDefaultProp(sTelsalinInterfaces* sdyalog, void* handle, void* type, UInt32* fnsyn)
    {
        // The object is used only to resolve the type. _FindNetDefaultProp receives the type
        // alone.
        System.Object obj = Module1.GetSavedObject(handle);
        System.Type t = Module1.GetSavedType(obj, type);

        return Module1._FindNetDefaultProp(sdyalog, t, fnsyn);
    }

    //
    // GetMyType( ptype,ass,name )
    //
    public unsafe void* GetMyType(sTelsalinInterfaces* sdyalog, void* ptype, void* ass, Char* name)
    {
        return Module1._GetMyType(sdyalog, ptype, ass, name);
    }


    public unsafe int GetClassTree(sTelsalinInterfaces* sdyalog, void* handle, void* type, LOCALP* rslt)
    {
        return Module1._GetClassTree(sdyalog, handle, type, rslt);
    }

    public unsafe UInt32 GetMemberFlags(sTelsalinInterfaces* sdyalog, void* handle, Char* name, UInt64 len)
    {
        return Module1._GetMemberFlags(handle, name, len);
    }

    public unsafe UInt32 FindOverrideTargets(sTelsalinInterfaces* sdyalog, void* type, void* asms, LOCALP* Fn)
    {
        return Module1._FindOverrideTargets(sdyalog, type, asms, Fn);
    }

    /// <summary>
    /// Always returns 0 without any check.
    /// </summary>
    public int CheckThreadAbort()
    {
        return 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool ClassImplementsMember(sTelsalinInterfaces* sdyalog, void* cType, void* iType, Char* name, UInt64 n_len)
    {
        // Any nonzero result from _ClassImplementsMember becomes true, and the bool is marshalled
        // as one byte.
        return 0 == Module1._ClassImplementsMember(cType, iType, name, n_len) ? false : true;
    }


    //
    // NetControlLoad(  ass,name,args,Inner )
    //
    public unsafe void* NetControlLoad(sTelsalinInterfaces* sdyalog, void* ass, Char* name, LOCALP* args, void** Inner)
    {
        return Module1._NetControlLoad(sdyalog, ass, name, args, Inner);
    }

    public unsafe int NetControlGetIUnknown(sTelsalinInterfaces* sdyalog, void* handle, IUnknown** ptr)
    {
        return Module1._NetControlGetIUnknown(sdyalog, handle, ptr);
    }

    public unsafe int GetDataTableContents(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* data, LOCALP* flags)
    {
        return Module1._GetDataTableContents(sdyalog, handle, data, flags);
    }
    public unsafe int SetDataTableContents(sTelsalinInterfaces* sdyalog, void* handle, LOCALP* data, LOCALP* flags)
    {
        return Module1._SetDataTableContents(sdyalog, handle, data, flags);
    }
    /// <summary>
    /// Casts the integer to an interface pointer and runs the pointer overload.
    /// </summary>
    public unsafe void SetThunks(long idyalog)
    {
        SetThunks((sTelsalinInterfaces*)idyalog);
    }

    //
    // SetThunks( sdyalog ): one del_* delegate per field of Fns, and their table
    //
    public unsafe void SetThunks(sTelsalinInterfaces* sdyalog)
    {
        // Fns is boxed into fns because FieldInfo.SetValue on an unboxed struct would change only
        // a temporary copy. The table holds one pointer per field: with 82 fields in a 64-bit
        // process that is 656 bytes. Entries follow the order in which GetFields returns the
        // fields.
        System.Reflection.FieldInfo[] fields = typeof(delegates_DotNetFns).GetFields();
        object fns = Fns;
        IntPtr* table = (IntPtr*)Marshal.AllocHGlobal(fields.Length * sizeof(IntPtr));

        _sdyalog = sdyalog;
        for (int i = 0; i < fields.Length; i++)
        {
            // Assembly.GetType takes a full name, so the del_ types must sit outside any
            // namespace. If one is missing, dt is null and CreateDelegate throws.
            Type dt = typeof(ToTelsalinDelegates).Assembly.GetType("del_" + fields[i].Name);
            // Binds to the instance method with the same name on this object. The method's
            // signature must match the delegate type.
            Delegate d = Delegate.CreateDelegate(dt, this, fields[i].Name);
            fields[i].SetValue(fns, d);
            table[i] = Marshal.GetFunctionPointerForDelegate(d);
        }
        // Unboxes the filled copy so that Fns holds every delegate. This keeps the function
        // pointers in the table valid.
        Fns = (delegates_DotNetFns)fns;
        thunks = (long)table;
    }

    public unsafe void* GetTypeOf(sTelsalinInterfaces* sdyalog, void* ass, Char* name)
    {
        // Falls back to a lookup by name in the current domain when the assembly lookup fails. t
        // may still be null when it reaches SaveObject.
        Type t = Module1._IsType(ass, name);
        if (null == t)
            t = Module1.GetTypeFromCurrentDomain(new string(name));
        return Module1.SaveObject(t);
    }

    // this Unicode build has no translate table (AVtoW3/W3toAV are empty)
    public unsafe int SetUnicodeTable(Char* table)
    {
        return 0;
    }

    public unsafe void* delPockToType(sTelsalinInterfaces* sdyalog, Pocket* p, void* type)
    {
        try
        {
            // -1 is passed as the third argument, as in ByRef.SetValue and APs.ARRAYToObject. A
            // type handle that does not resolve to a Type makes the cast throw, which is caught
            // below.
            return Module1.SaveObject(Module1.PockToType(sdyalog, p, -1, (Type)Module1.GetSavedObject(type)));
        }
        catch (Exception e)
        {
            // Any failure is handed to Module1.ReturnException and null is returned, so no
            // exception leaves the method.
            Module1.ReturnException(sdyalog, e);
        }
        return null;
    }

    public unsafe int RunOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hl, void* hr, LOCALP* res, int fn)
    {
        // Both operand handles, hl and hr, go to _RunOperator along with fn. The monadic form
        // below takes only hr.
        return Module1._RunOperator(sdyalog, args, hl, hr, res, fn);
    }

    public unsafe int RunmOperator(sTelsalinInterfaces* sdyalog, LOCALP* args, void* hr, int fn)
    {
        return Module1._RunmOperator(sdyalog, args, hr, fn);
    }
} // end of class

// 
// ByRef - Main methods
//
namespace Telsalin
{
    /// <summary>
    /// Holds a value passed by reference, the original object it came from, flags set through
    /// _ByRef, and a declared type that controls conversion when Value is assigned.
    /// </summary>
    public class ByRef
    {
        /// <summary>
        /// The array that receives element copies when flag 4 is set. ByRef(v, t) sets it to v, and
        /// the other constructors set it to null.
        /// </summary>
        private object _original;
        private object _value;
        /// <summary>
        /// Only bit 4, which marks an array, is tested. The constructors set 0, and only _ByRef
        /// sets other values.
        /// </summary>
        private uint _flags;
        /// <summary>
        /// Never null after construction, because every constructor falls back to typeof(object).
        /// </summary>
        private Type _type;

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // With flag 4 set, elements of the new array are copied into the original by
                // index. An original int[3] given an int[2] gets its first two elements replaced
                // and keeps the third. A longer source, a non-array on either side, or a null on
                // either side raises ByRefException.
                if ((_flags & 4U) != 0U)                  // array
                {
                    object o = _original;
                    Type ot = o is null ? null : o.GetType();
                    object n = value;
                    Type nt = n is null ? null : n.GetType();

                    if (ot != null && nt != null)
                    {
                        System.Array oa = _original as System.Array;
                        System.Array na = value as System.Array;
                        try
                        {
                            for (int i = 0; i < na.Length; i++)
                                oa.SetValue(na.GetValue(i), i);
                        }
                        catch (Exception)
                        {
                            throw new ByRefException();
                        }
                    }
                    else
                        throw new ByRefException();
                }

                // Processing falls through after the array copy, so _value is then set as well.
                // For a value type, Convert.ChangeType is applied: with _type int, a value of 2.5
                // becomes 2 and 3.7 becomes 4. A null or unconvertible value raises
                // ByRefException. Reference types are stored without any check.
                if (_type.IsValueType)
                {
                    try
                    {
                        _value = System.Convert.ChangeType(value, _type);
                    }
                    catch (Exception)
                    {
                        throw new ByRefException();
                    }
                }
                else
                    _value = value;
            }
        }

        /// <summary>
        /// Resets the value, original and flags but keeps _type. Since the constructors already
        /// leave _type non-null, the fallback below changes nothing after construction.
        /// </summary>
        public virtual void _ByRef(object v, object o, int flags)
        {
            _value = v;
            _original = o;
            _flags = (uint)flags;

            if (null == _type)
            {
                _type = typeof(object);
            }
        }

        /// <summary>
        /// Value and original start as the same object, which is the array the setter copies into
        /// when flag 4 is later set.
        /// </summary>
        public ByRef(object v, Type t)
        {
            _type = t;
            _value = v;
            _original = v;
            _flags = 0;

            if (null == t)
            {
                _type = typeof(object);
            }
        }

        /// <summary>
        /// _type is still null at this point, so this constructor always ends with typeof(object).
        /// </summary>
        public ByRef(object v)
        {
            _value = v;
            _original = null;
            _flags = 0;
            if (null == _type)
            {
                _type = typeof(object);
            }
        }

        public ByRef()
        {
            _value = null;
            _original = null;
            _flags = 0;

            if (null == _type)
            {
                _type = typeof(object);
            }
        }

        /// <summary>
        /// Returns null when obj is not a ByRef, rather than throwing.
        /// </summary>
        public static ByRef Convert(object obj) { return obj as ByRef; }

        public unsafe void SetValue(sTelsalinInterfaces* sdyalog, LOCALP* lp)
        {
            // The first Pocket pointer in lp is converted to _type. The result goes through the
            // Value setter, so the array-copy and conversion rules apply.
            Value = Module1.PockToType(sdyalog, *(Pocket**)lp, -1, _type);
        }

        public static string[] ToStringVector(object obj)
        {
            string[] retval = null;
            try
            {
                // A non-array gives a one-element vector. That element is null when obj is not a
                // string.
                if (!Utils.ObjectIsArray(obj))
                {
                    retval = new string[1];
                    retval[0] = obj as string;
                }
                else
                {
                    System.Array temp = obj as System.Array;
                    retval = new string[temp.Length];

                    // Elements that are not strings become null. For example, {"a", 1} gives {"a",
                    // null}. A failure such as temp being null, or GetValue on a multi-dimensional
                    // array, surfaces as ByRefException.
                    for (int i = 0; i < temp.Length; i++)
                        retval[i] = temp.GetValue(i) as string;
                }
            }
            catch (Exception)
            {
                throw new ByRefException();
            }

            return retval;
        }
    }
} // namespace Telsalin
