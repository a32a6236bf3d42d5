/*
 * Exposes a creatable COM file-tool object to .NET, along with numeric action codes that parallel
 * its methods. Each extern method is forwarded by the runtime to the COM object. Filenames
 * arguments cross as interface pointers and strings as BSTRs. Only the two archive methods return
 * a value, an Archive interface; the rest return nothing. Events from the object reach .NET
 * handlers through the source interface named on the class.
 */
namespace Interop.tsUtil
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// FCanCreate with ComImport lets C# code write new FileToolClass(), which creates the COM
    /// object identified by the class Guid. ClassInterfaceType.None means members are reached only
    /// through the implemented interfaces. The ComSourceInterfaces string is a null-separated,
    /// double-null-terminated list holding one event interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("7FC34538-41EB-11D3-9C6B-832088A79B3F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Interop.tsUtil._tsIFileToolEvents\0\0")]
    [ComImport]
    public class FileToolClass : tsIFileTool, FileTool, _tsIFileToolEvents_Event
    {
        /// <summary>
        /// DispIds 1 to 12 are the identifiers that late-bound callers dispatch on, so renumbering
        /// these members would break calls made by ID.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Copy([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Move([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Embed([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Delete([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames);
        /// <summary>
        /// Takes a Filenames argument like the other operations, but its second argument is a base
        /// name rather than a destination.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Rename([MarshalAs(UnmanagedType.Interface), In] Filenames one_filename, [MarshalAs(UnmanagedType.BStr), In] string new_basename);
        /// <summary>
        /// Both archive methods return an Archive interface pointer, which reaches .NET as a
        /// runtime-callable wrapper.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Archive NewArchive([MarshalAs(UnmanagedType.BStr), In] string a_filename);
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Archive OpenArchive([MarshalAs(UnmanagedType.BStr), In] string a_filename);
        /// <summary>
        /// The PreValidate methods repeat the parameter lists of Copy, Move, Embed, Delete and
        /// Rename, with DispIds offset by 7; for example, Copy is 1 and PreValidateCopy is 8.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreValidateCopy([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void PreValidateMove([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreValidateEmbed([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreValidateDelete([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames);
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreValidateRename([MarshalAs(UnmanagedType.Interface), In] Filenames one_filename, [MarshalAs(UnmanagedType.BStr), In] string new_basename);
    }

    /// <summary>
    /// Each code equals 200 plus the DispId of the like-named FileToolClass method, e.g.
    /// tsftaRename 205 pairs with Rename at DispId 5, and tsftaPreValidateCopy 208 with DispId 8.
    /// </summary>
    [Guid("3B507A32-4B72-11D3-812D-00A0C9C7D27D")]
    public enum tsFileToolActions
    {
        tsftaCopy = 201,
        tsftaMove = 202,
        tsftaEmbed = 203,
        tsftaDelete = 204,
        tsftaRename = 205,
        tsftaNewArchive = 206,
        tsftaOpenArchive = 207,
        tsftaPreValidateCopy = 208,
        tsftaPreValidateMove = 209,
        tsftaPreValidateEmbed = 210,
        tsftaPreValidateDelete = 211,
        tsftaPreValidateRename = 212
    }
}
