/*
 * Lets .NET code walk a COM filename collection with foreach by exposing it as IEnumerable.
 */
namespace Interop.tsUtil
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [Guid("7FC34536-41EB-11D3-9C6B-832088A79B3F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class StaticFilenamesClass : tsIStaticFilenames, StaticFilenames, IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum ID, and TypeLibFunc 1 marks the method as
        /// restricted. The custom marshaler turns the returned COM enumerator into an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }
}
