/*
 * Declares the managed side of a COM type library for working with files. The imported interfaces
 * let .NET code call a COM object to copy, move, embed, delete and rename sets of file names, to
 * create or open archives, and to enumerate file names. The enums give the status codes and log
 * levels as named constants. Interface pointers and BSTR strings are marshaled as each parameter's
 * attribute says.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections;

namespace Interop.tsUtil
{
	// tsIFilename
	[TypeLibType((Int16)0x1040)]
	[Guid("7FC3452F-41EB-11D3-9C6B-832088A79B3F")]
	[DefaultMember("Fullname")]
	[ComImport]
	public interface tsIFilename
	{
		/// <summary>
		/// The DispId is the member number used when this method is called late-bound through
		/// IDispatch.
		/// </summary>
		[DispId(0x00000007)]
		void Clear();
	}

	// tsIFileTool
	[TypeLibType(0x1040)]
	[Guid("7FC34537-41EB-11D3-9C6B-832088A79B3F")]
	[ComImport]
	public interface tsIFileTool
	{
		/// <summary>
		/// Each file operation takes its file set as a COM interface pointer and its destination as
		/// a BSTR.
		/// </summary>
		[DispId(0x00000001)]
		void Copy([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames, [In][MarshalAs(UnmanagedType.BStr)] string destination);
		[DispId(0x00000002)]
		void Move([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames, [In][MarshalAs(UnmanagedType.BStr)] string destination);
		[DispId(0x00000003)]
		void Embed([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames, [In][MarshalAs(UnmanagedType.BStr)] string destination);
		[DispId(0x00000004)]
		void Delete([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames);
		[DispId(0x00000005)]
		void Rename([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames one_filename, [In][MarshalAs(UnmanagedType.BStr)] string new_basename);
		/// <summary>
		/// NewArchive and OpenArchive both take a single file name and return the archive as an
		/// interface pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0x00000006)]
		Interop.tsUtil.Archive NewArchive([In][MarshalAs(UnmanagedType.BStr)] string a_filename);
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0x00000007)]
		Interop.tsUtil.Archive OpenArchive([In][MarshalAs(UnmanagedType.BStr)] string a_filename);
		/// <summary>
		/// Each PreValidate method takes the same arguments as its matching operation above.
		/// </summary>
		[DispId(0x00000008)]
		void PreValidateCopy([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames, [In][MarshalAs(UnmanagedType.BStr)] string destination);
		[DispId(0x00000009)]
		void PreValidateMove([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames, [In][MarshalAs(UnmanagedType.BStr)] string destination);
		[DispId(0x0000000a)]
		void PreValidateEmbed([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames, [In][MarshalAs(UnmanagedType.BStr)] string destination);
		[DispId(0x0000000b)]
		void PreValidateDelete([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames some_filenames);
		[DispId(0x0000000c)]
		void PreValidateRename([In, MarshalAs(UnmanagedType.Interface)] Interop.tsUtil.Filenames one_filename, [In][MarshalAs(UnmanagedType.BStr)] string new_basename);
	}

	// tsIStaticFilenames
	[TypeLibType(0x1040)]
	[Guid("7FC34535-41EB-11D3-9C6B-832088A79B3F")]
	[ComImport]
	public interface tsIStaticFilenames : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM enumerator member. The custom marshaler wraps the COM
		/// enumerator as a .NET IEnumerator, so a foreach over this interface works.
		/// </summary>
		[TypeLibFunc(1)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}

	// tsLogErrorLevels
	[Guid("3B507A34-4B72-11D3-812D-00A0C9C7D27D")]
	public enum tsLogErrorLevels
	{
		/// <summary>
		/// There is no zero member, so a default-initialized value of this enum has no name.
		/// </summary>
		tslelWarning = 1,
		tslelError = 2,
		tslelCritical = 3
	}

	// tsUtilityErrors
	[Guid("B6EF94C1-5B42-11D3-9C6B-444553540000")]
	public enum tsUtilityErrors
	{
		/// <summary>
		/// Negative values have the HRESULT failure bit set, so COM treats these codes as errors.
		/// </summary>
		TSUTIL_E_NO_WRITE_ACCESS = -2143026432,
		TSUTIL_E_RENAME_MULTIPLE = -2143026431,
		TSUTIL_E_IN_USE = -2143026430,
		TSUTIL_E_RENAME_EXTENSION = -2143026429,
		TSUTIL_E_RENAME_PATH = -2143026428,
		TSUTIL_E_NO_DELETE_ACCESS = -2143026427,
		TSUTIL_E_FREE_SPACE = -2143026426,
		TSUTIL_E_ARCHIVE_NOT_ALLOWED = -2143026422,
		TSUTIL_E_ARCHIVE_EXISTS = -2143026421,
		TSUTIL_E_ARCHIVE_DESCRIPTION = -2143026420,
		TSUTIL_E_TS_CTL_NOT_IN_LIST = -2143026419,
		TSUTIL_E_TS_CTL_MARK_FAILED = -2143026418,
		TSUTIL_E_UNEXPECTED = -2143026417
	}

	// tsUtilityLog
	[Guid("B6EF94C3-5B42-11D3-9C6B-444553540000")]
	public enum tsUtilityLog
	{
		/// <summary>
		/// These continue one past TSUTIL_E_UNEXPECTED and are also negative.
		/// </summary>
		TSUTIL_LE_ADD_FILE = -2143026416,
		TSUTIL_LE_CREATE_PATH = -2143026415
	}

	// tsUtilitySuccess
	[Guid("B6EF94C2-5B42-11D3-9C6B-444553540000")]
	public enum tsUtilitySuccess
	{
		/// <summary>
		/// Positive values count as success in COM even though they are not zero.
		/// </summary>
		TSUTIL_S_PARTIAL = 4457216,
		TSUTIL_S_NOTHING_TO_DO = 4457217
	}
}
