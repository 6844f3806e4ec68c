/*
 * Declares COM wrapper classes for a folder collection, a free/busy range and two mail account
 * kinds. Each is marked ComImport, so constructing one asks COM to create the object by its Guid.
 * Every extern InternalCall method has no managed body; the runtime forwards it through the listed
 * interfaces to the native object. DispId values fix each member's identity for late-bound
 * IDispatch callers, and the folder collection also exposes native events through its
 * ComSourceInterfaces entry.
 */
namespace OBTAFEN.Integration
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Class: RDOFolders
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("OBTAFEN.Integration.IRDOFoldersEvents\0\0")]
    [Guid("6F468BD6-2BD8-4984-ABB1-CEADA5D47A97")]
    [ComImport()]
    public class RDOFoldersClass : IRDOFolders, RDOFolders, IRDOFoldersEvents_Event, IEnumerable
    {
        
        /// <summary>
        /// Name crosses as a BSTR and Type as a VARIANT. Because Type is Optional, C# lets a caller
        /// omit it and supplies Type.Missing, which marshals as a missing-argument VARIANT. The
        /// returned interface pointer comes back as a runtime callable wrapper, usable directly as
        /// an RDOFolder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFolder Add(
                    [In(), MarshalAs(UnmanagedType.BStr)] 
                    string Name, 
                    [In(), Optional(), MarshalAs(UnmanagedType.Struct)] 
                    object Type);
        
        /// <summary>
        /// GetFirst, GetLast, GetNext and GetPrevious take no arguments and this wrapper has no
        /// fields, so any position they step from lives inside the native object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFolder GetFirst();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFolder GetLast();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFolder GetNext();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFolder GetPrevious();
        
        /// <summary>
        /// Index is marshaled as a VARIANT, so any boxed value is accepted here, whereas Remove
        /// below takes only an int; which keys are honored is decided natively.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFolder Item(
                    [In(), MarshalAs(UnmanagedType.Struct)] 
                    object Index);
        
        /// <summary>
        /// Index goes over as a plain 32-bit integer, with no VARIANT conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void Remove([In()] int Index);
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, so foreach over this class through IEnumerable
        /// gets the native enumerator. TypeLibFunc 256 is the FDefaultCollelem flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(((short)(256)))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Marshaled like Add, with a VARIANT Type that may be omitted, but returns a search folder
        /// interface instead of a plain folder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOSearchFolder AddSearchFolder(
                    [In(), MarshalAs(UnmanagedType.BStr)] 
                    string Name, 
                    [In(), Optional(), MarshalAs(UnmanagedType.Struct)] 
                    object Type);
    }
    
    /// <summary>
    /// Class: RDOFreeBusyRange
    /// </summary>
    [Guid("65B1F7C5-5BF6-4C77-9DB2-62D4FC58C5E5")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOFreeBusyRangeClass : IRDOFreeBusyRange, RDOFreeBusyRange, IEnumerable
    {
        
        /// <summary>
        /// Unlike the folder collection's Item, the index here is a plain int, so no VARIANT
        /// conversion takes place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RDOFreeBusySlot Item([In()] int Index);
        
        /// <summary>
        /// Uses the same DISPID_NEWENUM id, so foreach walks the range through the native
        /// enumerator; here no TypeLibFunc flag is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(-4)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Class: RDOHTTPAccount
    /// </summary>
    [Guid("819F2602-9ABC-45B3-A377-ADDA0E8C6C54")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    public class RDOHTTPAccountClass : IRDOHTTPAccount, RDOHTTPAccount
    {
        
        /// <summary>
        /// Delete and Save use DispIds 12 and 14, the same ids as on the IMAP account class below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void Delete();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern void Save();
        
        /// <summary>
        /// TypeLibFunc 64 is the FHidden flag, so the five reserved methods stay hidden from type
        /// library browsers while still holding DispIds 17 to 21.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(17), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod1();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(18), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod2();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(19), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod3();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(20), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod4();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(21), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod5();
    }
    
    /// <summary>
    /// Class: RDOIMAPAccount
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("47A3FE8A-277E-447F-8330-0B3B485A904E")]
    [ComImport()]
    public class RDOIMAPAccountClass : IRDOIMAPAccount, RDOIMAPAccount
    {
        
        /// <summary>
        /// Mirrors the HTTP account class member for member, DispIds included, so late-bound
        /// callers use identical ids for either account kind.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void Delete();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern void Save();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(17), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod1();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(18), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod2();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(19), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod3();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(20), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod4();
        
        /// <summary>
        /// Like the other four reserved methods, this one takes no arguments, returns nothing and
        /// carries the same hidden flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), DispId(21), TypeLibFunc(((short)(64)))]
        public virtual extern void _ReservedMethod5();
    }
}
