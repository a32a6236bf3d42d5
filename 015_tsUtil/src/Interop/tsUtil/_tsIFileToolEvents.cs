using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>The file tool's event interface, which the component calls on each advised sink.</summary>
	[ComImport]
	[Guid("7FC34539-41EB-11D3-9C6B-832088A79B3F")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _tsIFileToolEvents
	{
		[DispId(1)]
		void Progress(short theOpcode, short theSubopcode, string theSrcPath, string theDestPath);
		[DispId(2)]
		void OverwriteWarning(short theOpcode, string theFilePath, string theText);
		[DispId(3)]
		void InUseWarning(short theInUseErrCode, object theObject);
		[DispId(4)]
		void LogMessage(string theText);
		[DispId(5)]
		void LogError(short theErrorCode, short theOpcode, object theObject, string theText, string theFmtdMsg);
	}

	public delegate void _tsIFileToolEvents_ProgressEventHandler(short theOpcode, short theSubopcode, string theSrcPath, string theDestPath);
	public delegate void _tsIFileToolEvents_OverwriteWarningEventHandler(short theOpcode, string theFilePath, string theText);
	public delegate void _tsIFileToolEvents_InUseWarningEventHandler(short theInUseErrCode, object theObject);
	public delegate void _tsIFileToolEvents_LogMessageEventHandler(string theText);
	public delegate void _tsIFileToolEvents_LogErrorEventHandler(short theErrorCode, short theOpcode, object theObject, string theText, string theFmtdMsg);

	/// <summary>
	/// The events of the coclass. Subscribing goes through the event provider, whose add_ and remove_
	/// methods advise and unadvise a sink on the component's connection point.
	/// </summary>
	[ComVisible(false)]
	[ComEventInterface(typeof(_tsIFileToolEvents), typeof(_tsIFileToolEvents_EventProvider))]
	public interface _tsIFileToolEvents_Event
	{
	}
}
