/*
 * Declares managed wrappers for seven COM classes (a store, two folder kinds, folder fields,
 * search criteria and a folder synchronizer) so .NET code can create them and call into the COM
 * server. Every class is marked ComImport with a Guid, so `new` on it asks COM to create the
 * object with that CLSID, and every method is an extern InternalCall whose body the runtime
 * supplies by forwarding the call through the COM interface the class implements. Objects returned
 * by one call come back as runtime callable wrappers and can be passed into other calls, as when a
 * folder from GetFolderFromID becomes the DestinationFolder of MoveTo. Four classes also name an
 * events interface so handlers can be attached, and warning CS1591 on missing XML comments is
 * switched off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace OBTAFEN.Integration {
    
    /// <summary>
    /// The ComSourceInterfaces string is a list of full type names separated by null characters and
    /// closed by a double null. The runtime finds the event interface by that text. If
    /// OBTAFEN.Integration or IRDOStoreEvents is renamed without updating the string, handlers added
    /// through IRDOStoreEvents_Event can no longer be connected.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("OBTAFEN.Integration.IRDOStoreEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("D700275D-EF52-478B-8E88-E6096D8766DE")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class RDOExchangeStoreClass : IRDOExchangeStore, IRDOStoreEvents_Event, RDOExchangeStore {
        
        /// <summary>
        /// GUID crosses as a BSTR and ID as a VARIANT, so ID can hold any value COM can put in a
        /// VARIANT, such as a string, a number or an object array, which becomes a SAFEARRAY of
        /// VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int GetIDsFromNames([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
        
        /// <summary>
        /// Flags goes by value as a 32-bit int. With the Optional attribute, C# callers may leave
        /// out UseUnicode, and the compiler then passes Type.Missing, which reaches the server as a
        /// VARIANT that marks the argument as not supplied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern OBTAFEN.Integration.PropList GetPropList([System.Runtime.InteropServices.In()] int Flags, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object UseUnicode);
        
        /// <summary>
        /// MAPIProp is marshaled as a raw IUnknown pointer, so the object given here must be one
        /// the marshaler can turn into an IUnknown. PropTag is a 32-bit int. The result is wrapped
        /// as the NamedProperty interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern OBTAFEN.Integration.NamedProperty GetNamesFromIDs([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object MAPIProp, [System.Runtime.InteropServices.In()] int PropTag);
        
        /// <summary>
        /// DestObj is wrapped in a VARIANT, so a COM object passed here arrives at the server as
        /// its interface pointer inside that VARIANT, not as a copy of its data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void CopyTo([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DestObj);
        
        /// <summary>
        /// Save takes no arguments and returns nothing, so the only sign of how it went, apart from
        /// later reads of the object, is an exception raised from the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void Save();
        
        /// <summary>
        /// The enum crosses as its underlying integer, so an int cast to rdoDefaultFolders that
        /// names no member still compiles and reaches the server unchanged. Each returned folder is
        /// a wrapper holding a COM reference until Marshal.ReleaseComObject is called or the
        /// wrapper is collected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        public virtual extern OBTAFEN.Integration.RDOFolder GetDefaultFolder([System.Runtime.InteropServices.In()] OBTAFEN.Integration.rdoDefaultFolders FolderType);
        
        /// <summary>
        /// MessageEntryID crosses as a BSTR, and a null string is sent as a null BSTR, not as an
        /// empty one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        public virtual extern void AbortSubmit([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MessageEntryID);
        
        /// <summary>
        /// The two ids are compared inside the COM object, not by managed string equality, so two
        /// strings that differ in .NET can still give true here. The bool comes back through COM
        /// interop rather than as a managed comparison.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        public virtual extern bool CompareEntryIDs([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryID1, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryID2);
        
        /// <summary>
        /// Same shape as GetFolderFromID: an EntryID as a BSTR and an optional Flags VARIANT that
        /// C# callers may leave out. The answer is wrapped as the RDOMail interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern OBTAFEN.Integration.RDOMail GetMessageFromID([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object Flags);
        
        /// <summary>
        /// The RDOFolder returned here is the kind of object MoveTo takes as DestinationFolder, so
        /// lookups by id can feed moves directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern OBTAFEN.Integration.RDOFolder GetFolderFromID([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object Flags);
        
        /// <summary>
        /// Remove takes no arguments, so it acts on the object this wrapper holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        public virtual extern void Remove();
    }

    /// <summary>
    /// Wraps a second folder coclass that repeats the first seven folder members with the same
    /// dispatch ids and adds members with large dispatch ids. It uses the same IRDOFolderEvents
    /// string as RDOFolderClass, so the renaming rule in the store's summary holds for both classes
    /// at once.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("OBTAFEN.Integration.IRDOFolderEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("45837C2C-0004-4DD1-BB4B-B69A1E41848F")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class RDOFolder2Class : IRDOFolder2, IRDOFolderEvents_Event, RDOFolder2 {
        
        /// <summary>
        /// GetIDsFromNames, GetPropList, GetNamesFromIDs, CopyTo and Save keep the dispatch ids 2,
        /// 4, 1, 5 and 6 they have on the store class, so late-bound callers reach them by the same
        /// id on either type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int GetIDsFromNames([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern OBTAFEN.Integration.PropList GetPropList([System.Runtime.InteropServices.In()] int Flags, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object UseUnicode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern OBTAFEN.Integration.NamedProperty GetNamesFromIDs([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object MAPIProp, [System.Runtime.InteropServices.In()] int PropTag);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void CopyTo([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DestObj);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void Save();
        
        /// <summary>
        /// Delete has dispatch id 20 here and in RDOFolderClass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void Delete();
        
        /// <summary>
        /// The destination goes in as an interface pointer, and the result is typed as RDOFolder,
        /// not RDOFolder2. Reaching the RDOFolder2 members on it needs a cast, which the runtime
        /// performs with QueryInterface and which throws InvalidCastException if the object lacks
        /// that interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern OBTAFEN.Integration.RDOFolder MoveTo([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] OBTAFEN.Integration.RDOFolder DestinationFolder);
        
        /// <summary>
        /// FolderType is a plain int here, unlike the rdoDefaultFolders parameter of
        /// GetDefaultFolder, so a value of that enum must be cast to int before it is passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        public virtual extern void SetAsDefaultFolder([System.Runtime.InteropServices.In()] int FolderType);
        
        /// <summary>
        /// AddToPFFavorites and RemoveFromPFFavorites take no arguments and return nothing, so a
        /// caller sees the result only through FindPFFavoritesCopy or through an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        public virtual extern void AddToPFFavorites();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        public virtual extern void RemoveFromPFFavorites();
        
        /// <summary>
        /// Returns an RDOFolder2 wrapper, which holds its own COM reference apart from the folder
        /// it was called on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874886)]
        public virtual extern OBTAFEN.Integration.RDOFolder2 FindPFFavoritesCopy();
        
        /// <summary>
        /// Both DateTime values cross as OLE Automation DATE values, which carry no DateTimeKind,
        /// so Local and Utc times reach the server as the same clock reading with no time-zone
        /// conversion. SortAscending is a bool, which COM interop sends as VARIANT_BOOL by default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874888)]
        public virtual extern OBTAFEN.Integration.RDOItems GetActivitiesForTimeRange([System.Runtime.InteropServices.In()] System.DateTime StartTime, [System.Runtime.InteropServices.In()] System.DateTime EndTime, [System.Runtime.InteropServices.In()] bool SortAscending);
        
        /// <summary>
        /// DeleteHiddenMessages is an optional VARIANT. When a C# caller leaves it out, the server
        /// receives a VARIANT marked as not supplied rather than false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874889)]
        public virtual extern void EmptyFolder([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object DeleteHiddenMessages);
        
        /// <summary>
        /// Returns the folders as one RDOFolders collection wrapper. Its items are fetched through
        /// that wrapper, not copied into managed memory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874894)]
        public virtual extern OBTAFEN.Integration.RDOFolders GetAllChildFolders();
    }

    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("OBTAFEN.Integration.IRDOFolderEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("B50F4209-31A5-4A96-98E6-6234898D41B7")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public partial class RDOFolderClass : IRDOFolder, IRDOFolderEvents_Event, RDOFolder {
        
        /// <summary>
        /// The seven members of this class match the first seven of RDOFolder2Class in order,
        /// signature and dispatch id, so code written against RDOFolder works the same on either
        /// wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int GetIDsFromNames([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern OBTAFEN.Integration.PropList GetPropList([System.Runtime.InteropServices.In()] int Flags, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object UseUnicode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern OBTAFEN.Integration.NamedProperty GetNamesFromIDs([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object MAPIProp, [System.Runtime.InteropServices.In()] int PropTag);
        
        /// <summary>
        /// DestObj crosses as a VARIANT, as on the store and on RDOFolder2Class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void CopyTo([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DestObj);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void Save();
        
        /// <summary>
        /// Delete takes no arguments, so it acts on the folder this wrapper holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void Delete();
        
        /// <summary>
        /// The returned RDOFolder is a separate wrapper from the one MoveTo was called on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern OBTAFEN.Integration.RDOFolder MoveTo([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] OBTAFEN.Integration.RDOFolder DestinationFolder);
    }

    /// <summary>
    /// Unlike the folder classes, this class and the next two declare no events interface, so no
    /// handlers can be attached to them.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("1347DD66-952B-482B-94AF-B9D3173DB713")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class RDOFolderFieldClass : IRDOFolderField, RDOFolderField {
        
        /// <summary>
        /// Delete is this class's only declared member, and it is reached at a large dispatch id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        public virtual extern void Delete();
    }

    /// <summary>
    /// Implements IEnumerable as well as its COM interfaces, so a foreach loop can walk the fields
    /// through GetEnumerator.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("992B0FCD-954B-4859-B50D-BD6C7C4A6873")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class RDOFolderFieldsClass : System.Collections.IEnumerable, IRDOFolderFields, RDOFolderFields {
        
        /// <summary>
        /// Index is a 32-bit int passed by value, and the field comes back as an RDOFolderField
        /// interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        public virtual extern OBTAFEN.Integration.RDOFolderField Item([System.Runtime.InteropServices.In()] int Index);
        
        /// <summary>
        /// Name is required and goes as a BSTR. Type, GUID and DisplayFormat are optional VARIANTs,
        /// so a call that gives only a name sends three arguments marked as not supplied, and the
        /// server picks what it uses for them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        public virtual extern OBTAFEN.Integration.RDOFolderField Add([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object Type, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object GUID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object DisplayFormat);
        
        /// <summary>
        /// Remove, like Item, takes an int index, not a name. Find is the only member here that
        /// looks a field up by name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        public virtual extern void Remove([System.Runtime.InteropServices.In()] int Index);
        
        /// <summary>
        /// Save on the collection is a call of its own, separate from Add and Remove, and takes no
        /// arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        public virtual extern void Save();
        
        /// <summary>
        /// Dispatch id -4 is DISPID_NEWENUM, the standard id for a collection's enumerator. The
        /// runtime adapts the IEnumVARIANT the server returns into an IEnumerator, so foreach
        /// yields each field as object, and it has to be cast to RDOFolderField.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FDefaultCollelem)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Name crosses as a BSTR, and the match is made by the COM object, not by a managed string
        /// comparison.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        public virtual extern OBTAFEN.Integration.RDOFolderField Find([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
    }

    /// <summary>
    /// Wraps a search-criteria coclass whose two members clear the criteria or set the restriction
    /// kind.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("A16E63FB-A057-4056-9103-4E40F02BA9A2")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class RDOFolderSearchCriteriaClass : IRDOFolderSearchCriteria, RDOFolderSearchCriteria {
        
        /// <summary>
        /// Clear has dispatch id 1 and takes no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Clear();
        
        /// <summary>
        /// Kind crosses as the integer of its RestrictionKind value. The _Restriction returned is a
        /// new interface wrapper the caller can use to go on building the restriction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern OBTAFEN.Integration._Restriction SetKind([System.Runtime.InteropServices.In()] OBTAFEN.Integration.RestrictionKind Kind);
    }

    /// <summary>
    /// TypeLibType 2 is TypeLibTypeFlags.FCanCreate, which marks this coclass as one clients may
    /// create directly. Its events come through the IRDOFolderSynchronizerEvents string, under the
    /// same renaming rule as the store.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("OBTAFEN.Integration.IRDOFolderSynchronizerEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.GuidAttribute("C72BB940-F2AE-4D7B-AC10-5FD4624F8E50")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class RDOFolderSynchronizerClass : IRDOFolderSynchronizer, IRDOFolderSynchronizerEvents_Event, RDOFolderSynchronizer {
        
        /// <summary>
        /// PreviousSyncData crosses as a BSTR and SQLRestriction as an optional VARIANT.
        /// SyncHiddenItems and SyncFolders take the same two parameters, and the three members sit
        /// at consecutive dispatch ids.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        public virtual extern OBTAFEN.Integration.RDOSyncMessagesCollection SyncItems([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PreviousSyncData, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object SQLRestriction);
        
        /// <summary>
        /// Same arguments as SyncItems and the same RDOSyncMessagesCollection result type, reached
        /// at the next dispatch id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        public virtual extern OBTAFEN.Integration.RDOSyncMessagesCollection SyncHiddenItems([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PreviousSyncData, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object SQLRestriction);
        
        /// <summary>
        /// The only sync member whose result is an RDOSyncFoldersCollection rather than an
        /// RDOSyncMessagesCollection. Its arguments are the same as the other two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        public virtual extern OBTAFEN.Integration.RDOSyncFoldersCollection SyncFolders([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PreviousSyncData, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), System.Runtime.InteropServices.Optional()] object SQLRestriction);
    }
}

#pragma warning restore 1591
