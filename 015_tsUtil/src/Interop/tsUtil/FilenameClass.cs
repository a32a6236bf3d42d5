/*
 * Wraps a creatable COM filename object whose late-bound default member is Fullname. Clear, the
 * only member declared here, is dispatched to the COM object at DispId 7.
 */
namespace Interop.tsUtil
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("7FC34530-41EB-11D3-9C6B-832088A79B3F")]
    [DefaultMember("Fullname")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class FilenameClass : tsIFilename, Filename
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void Clear();
    }
}
