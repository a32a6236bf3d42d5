using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>The archive's event interface, which the component calls on each advised sink.</summary>
	[ComImport]
	[Guid("7FC3453C-41EB-11D3-9C6B-832088A79B3F")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _tsIArchiveEvents
	{
		[DispId(1)]
		void Progress(short theOpcode, short theSubopcode, string theEntName);
		[DispId(2)]
		void OverwriteWarning(short theOpcode, string theFilePath, string theText);
		[DispId(3)]
		void InUseWarning(short theInUseErrCode, object theObject);
		[DispId(4)]
		void LogMessage(string theText);
		[DispId(5)]
		void LogError(short theErrorCode, short theOpcode, object theObject, string theText, string theFmtdMsg);
	}

	public delegate void _tsIArchiveEvents_ProgressEventHandler(short theOpcode, short theSubopcode, string theEntName);
	public delegate void _tsIArchiveEvents_OverwriteWarningEventHandler(short theOpcode, string theFilePath, string theText);
	public delegate void _tsIArchiveEvents_InUseWarningEventHandler(short theInUseErrCode, object theObject);
	public delegate void _tsIArchiveEvents_LogMessageEventHandler(string theText);
	public delegate void _tsIArchiveEvents_LogErrorEventHandler(short theErrorCode, short theOpcode, object theObject, string theText, string theFmtdMsg);

	/// <summary>
	/// The events of the coclass. Subscribing goes through the event provider, whose add_ and remove_
	/// methods advise and unadvise a sink on the component's connection point.
	/// </summary>
	[ComVisible(false)]
	[ComEventInterface(typeof(_tsIArchiveEvents), typeof(_tsIArchiveEvents_EventProvider))]
	public interface _tsIArchiveEvents_Event
	{
	}
}
