/*
 * Declares a COM archive interface and a set of numeric action codes that parallel its methods.
 * Filenames are passed as BSTRs and file sets as Filenames interface pointers. Each PreValidate
 * method takes the same arguments as the method it is named after.
 */
namespace Interop.tsUtil
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// FDual with FDispatchable lets clients call either through the vtable or through IDispatch.
    /// DefaultMember makes Filename the late-bound default.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Filename")]
    [ComImport]
    [Guid("7FC3453A-41EB-11D3-9C6B-832088A79B3F")]
    public interface tsIArchive
    {
        /// <summary>
        /// Because this interface is callable through its vtable, the declaration order sets the
        /// slot layout, so members must not be reordered.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void New([MarshalAs(UnmanagedType.BStr), In] string a_filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Open([MarshalAs(UnmanagedType.BStr), In] string a_filename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void Add([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void Extract([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void PreValidateAdd([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void PreValidateExtract([MarshalAs(UnmanagedType.Interface), In] Filenames some_filenames, [MarshalAs(UnmanagedType.BStr), In] string destination);
    }

    /// <summary>
    /// From tsaaNew onward, each code is 100 plus the DispId of the like-named tsIArchive method,
    /// e.g. Extract at DispId 7 gives tsaaExtract 107. The codes from tsaaFilename 100 to
    /// tsaaFilenamesInArchive 102 fill the values below tsaaNew.
    /// </summary>
    [Guid("3B507A33-4B72-11D3-812D-00A0C9C7D27D")]
    public enum tsArchiveActions
    {
        tsaaFilename = 100,
        tsaaDescription = 101,
        tsaaFilenamesInArchive = 102,
        tsaaNew = 103,
        tsaaOpen = 104,
        tsaaClose = 105,
        tsaaAdd = 106,
        tsaaExtract = 107,
        tsaaPreValidateAdd = 108,
        tsaaPreValidateExtract = 109
    }
}
