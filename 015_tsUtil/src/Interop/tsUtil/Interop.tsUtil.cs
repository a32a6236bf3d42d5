/*
 * Wraps a native COM archive component and its two event sources, _tsIArchiveEvents and
 * _tsIFileToolEvents, so .NET code can call it and subscribe to its events with delegates.
 * ArchiveClass is a ComImport class whose extern methods the runtime forwards to the native
 * object. Each event provider looks up one connection point on the native object the first time a
 * handler is added. Each handler added gets its own sink helper, which the native side calls and
 * which passes the call on to that one delegate. When the last helper is removed, the provider
 * releases the connection point, and the next add sets it up again.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace Interop.tsUtil
{

	// TypeLibrary Imports

	#region ArchiveClass

	#region _tsIArchiveEvents wrapper classes

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _tsIArchiveEvents_SinkHelper : _tsIArchiveEvents 
	{
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this helper; the matching remove method
		/// passes it to Unadvise to detach exactly this helper.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// Each add method sets just one of these five delegate fields on a new helper and leaves
		/// the other four null, so a helper forwards only the event it was created for.
		/// </summary>
		public _tsIArchiveEvents_ProgressEventHandler m_ProgressDelegate;
		public _tsIArchiveEvents_OverwriteWarningEventHandler m_OverwriteWarningDelegate;
		public _tsIArchiveEvents_InUseWarningEventHandler m_InUseWarningDelegate;
		public _tsIArchiveEvents_LogMessageEventHandler m_LogMessageDelegate;
		public _tsIArchiveEvents_LogErrorEventHandler m_LogErrorDelegate;

		/// <summary>
		/// Called by the native event source. The null check makes a helper created for a different
		/// event ignore this callback, since every helper is advised on the same connection point
		/// and receives all five events.
		/// </summary>
		public void Progress(short theOpcode, short theSubopcode, string theEntName)
		{
			if (m_ProgressDelegate != null)
			m_ProgressDelegate(theOpcode, theSubopcode, theEntName);
		}

		public void OverwriteWarning(short theOpcode, string theFilePath, string theText)
		{
			if (m_OverwriteWarningDelegate != null)
				m_OverwriteWarningDelegate(theOpcode, theFilePath, theText);
		}

		public void InUseWarning(short theInUseErrCode, object theObject)
		{
			if (m_InUseWarningDelegate != null)
				m_InUseWarningDelegate(theInUseErrCode, theObject);
		}

		public void LogMessage(string theText)
		{
			if (m_LogMessageDelegate != null)
				m_LogMessageDelegate(theText);
		}

		public void LogError(short theErrorCode, short theOpcode, object theObject, string theText, string theFmtdMsg)
		{
			if (m_LogErrorDelegate != null)
				m_LogErrorDelegate(theErrorCode, theOpcode, theObject, theText, theFmtdMsg);
		}

		/// <summary>
		/// Internal so only the event providers in this assembly create helpers; all fields start
		/// cleared and are filled in by the add method after Advise succeeds.
		/// </summary>
		internal _tsIArchiveEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ProgressDelegate = null;
			m_OverwriteWarningDelegate = null;
			m_InUseWarningDelegate = null;
			m_LogMessageDelegate = null;
			m_LogErrorDelegate = null;
		}
	}

	#endregion 

	#region _tsIArchiveEvents Connection Point

	#region Connection Point Container class

	internal sealed partial class _tsIArchiveEvents_EventProvider : 
		_tsIArchiveEvents_Event, IDisposable
	{

		/// <summary>
		/// Native object cast in the constructor; it is used only by Init to locate the event
		/// connection point.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer 
										m_ConnectionPointContainer;
		/// <summary>
		/// Null until the first add and again after the last remove; the add methods use null as
		/// the signal to call Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint
										m_ConnectionPoint;
		/// <summary>
		/// One entry per added handler, in order of adding; it is null exactly when
		/// m_ConnectionPoint is null, because Init and the last remove set both together.
		/// </summary>
		private ArrayList			   	m_aEventSinkHelpers;


		/// <summary>
		/// FindConnectionPoint looks up the connection point by interface identifier, so this Guid
		/// must be the _tsIArchiveEvents identifier the native object exposes; a wrong value makes
		/// the lookup fail and the add throw.
		/// </summary>
		private void Init()
		{			
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
			Guid tmpGuid = new Guid(0x7FC3453C, 0x41EB, 0x11D3,
			0x9C, 0x6B, 0x83, 0x20, 0x88, 0xA7, 0x9B, 0x3F);
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			// A fresh list is made on every Init because the last remove sets the old list to
			// null.
			m_aEventSinkHelpers = new ArrayList();
		}
  
		/// <summary>
		/// Locks this provider so adds and removes of any of the five events do not interleave.
		/// Adding the same delegate twice creates two helpers with two cookies, so the handler then
		/// runs twice for each event.
		/// </summary>
		public void add_Progress(_tsIArchiveEvents_ProgressEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIArchiveEvents_SinkHelper sinkHelper = new _tsIArchiveEvents_SinkHelper();
				int cookie = 0;
				// Advise runs before the helper is stored; if it throws, nothing is added to the
				// list and no cookie is recorded.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_ProgressDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Scans from the start and removes only the first helper whose Progress delegate equals d,
		/// so a delegate added twice needs two removes. Does nothing when no handler has been
		/// added, or when all have already been removed.
		/// </summary>
		public void remove_Progress(_tsIArchiveEvents_ProgressEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is read before removal; the loop breaks right after RemoveAt, so
					// the outdated count is never used to index the list.
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIArchiveEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIArchiveEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_ProgressDelegate != null && 
							sinkHelper.m_ProgressDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise with the helper's cookie stops the native source from
							// calling that helper.
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							// A count of 1 before removal means the list is now empty. Example:
							// with helpers [A, B], removing A leaves the connection open; removing
							// B next releases it and nulls both fields, so the next add calls Init
							// again.
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Follows the same lazy Init and per-handler Advise steps as add_Progress, but the new
		/// helper carries only m_OverwriteWarningDelegate.
		/// </summary>
		public void add_OverwriteWarning(_tsIArchiveEvents_OverwriteWarningEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIArchiveEvents_SinkHelper sinkHelper = new _tsIArchiveEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OverwriteWarningDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Matches on m_OverwriteWarningDelegate only, so helpers added for other events are
		/// skipped even if they hold the same delegate object.
		/// </summary>
		public void remove_OverwriteWarning(_tsIArchiveEvents_OverwriteWarningEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIArchiveEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIArchiveEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_OverwriteWarningDelegate != null && 
							sinkHelper.m_OverwriteWarningDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Gives each InUseWarning handler its own advised helper, which holds only that delegate.
		/// </summary>
		public void add_InUseWarning(_tsIArchiveEvents_InUseWarningEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIArchiveEvents_SinkHelper sinkHelper = new _tsIArchiveEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_InUseWarningDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// When the removed helper was the last of any event type, this method also releases the
		/// shared connection point.
		/// </summary>
		public void remove_InUseWarning(_tsIArchiveEvents_InUseWarningEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIArchiveEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIArchiveEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_InUseWarningDelegate != null && 
							sinkHelper.m_InUseWarningDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Same pattern for LogMessage; the helper's one-string callback is forwarded unchanged.
		/// </summary>
		public void add_LogMessage(_tsIArchiveEvents_LogMessageEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIArchiveEvents_SinkHelper sinkHelper = new _tsIArchiveEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_LogMessageDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Matching uses Delegate.Equals, so a separately created delegate for the same method and
		/// target also matches.
		/// </summary>
		public void remove_LogMessage(_tsIArchiveEvents_LogMessageEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIArchiveEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIArchiveEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_LogMessageDelegate != null && 
							sinkHelper.m_LogMessageDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Same pattern for LogError; all five native arguments reach the delegate unchanged.
		/// </summary>
		public void add_LogError(_tsIArchiveEvents_LogErrorEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIArchiveEvents_SinkHelper sinkHelper = new _tsIArchiveEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_LogErrorDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Removes the first LogError helper equal to d and tears the connection down if the list
		/// becomes empty.
		/// </summary>
		public void remove_LogError(_tsIArchiveEvents_LogErrorEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIArchiveEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIArchiveEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_LogErrorDelegate != null && 
							sinkHelper.m_LogErrorDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Only casts and stores the container; no connection point is looked up until the first
		/// handler is added. The cast throws InvalidCastException if container does not implement
		/// IConnectionPointContainer.
		/// </summary>
		public _tsIArchiveEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = ( System.Runtime.InteropServices.ComTypes.IConnectionPointContainer )container ;
		}

		/// <summary>
		/// Runs Finalize directly, then SuppressFinalize keeps the garbage collector from calling
		/// it again for this object.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	}
	#endregion

	#endregion


	#endregion


	#region FileToolProgress wrapper classes

	/// <summary>
	/// Same shape and dispatch rules as the archive sink helper, bound to _tsIFileToolEvents; its
	/// Progress callback carries source and destination paths instead of one entry name.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _tsIFileToolEvents_SinkHelper : _tsIFileToolEvents
	{
		/// <summary>
		/// Cookie from Advise, passed back to Unadvise when this helper's handler is removed.
		/// </summary>
		public int m_dwCookie;
		public _tsIFileToolEvents_ProgressEventHandler m_ProgressDelegate;
		public _tsIFileToolEvents_OverwriteWarningEventHandler m_OverwriteWarningDelegate;
		public _tsIFileToolEvents_InUseWarningEventHandler m_InUseWarningDelegate;
		public _tsIFileToolEvents_LogMessageEventHandler m_LogMessageDelegate;
		public _tsIFileToolEvents_LogErrorEventHandler m_LogErrorDelegate;

		/// <summary>
		/// Forwards both paths to the Progress delegate; helpers made for other events leave it
		/// null and drop the call.
		/// </summary>
		public void Progress(short theOpcode, short theSubopcode, string theSrcPath, string theDestPath)
		{
			if (m_ProgressDelegate != null)
				m_ProgressDelegate(theOpcode, theSubopcode, theSrcPath, theDestPath);
		}

		public void OverwriteWarning(short theOpcode, string theFilePath, string theText)
		{
			if (m_OverwriteWarningDelegate != null)
				m_OverwriteWarningDelegate(theOpcode, theFilePath, theText);
		}

		public void InUseWarning(short theInUseErrCode, object theObject)
		{
			if (m_InUseWarningDelegate != null)
				m_InUseWarningDelegate(theInUseErrCode, theObject);
		}

		public void LogMessage(string theText)
		{
			if (m_LogMessageDelegate != null)
				m_LogMessageDelegate(theText);
		}

		public void LogError(short theErrorCode, short theOpcode, object theObject, string theText, string theFmtdMsg)
		{
			if (m_LogErrorDelegate != null)
				m_LogErrorDelegate(theErrorCode, theOpcode, theObject, theText, theFmtdMsg);
		}

		/// <summary>
		/// All fields start cleared; the provider's add method sets the cookie and exactly one
		/// delegate.
		/// </summary>
		internal _tsIFileToolEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ProgressDelegate = null;
			m_OverwriteWarningDelegate = null;
			m_InUseWarningDelegate = null;
			m_LogMessageDelegate = null;
			m_LogErrorDelegate = null;
		}
	}

	#endregion 

	#region _tsIFileToolEvents Connection Point

	#region Connection Point Container class

	internal sealed partial class _tsIFileToolEvents_EventProvider : 
		_tsIFileToolEvents_Event, IDisposable
	{
		

		/// <summary>
		/// Native object cast in the constructor and used only by Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer 
										m_ConnectionPointContainer;
		/// <summary>
		/// Null before the first add and after the last remove, which is what makes the next add
		/// call Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint
										m_ConnectionPoint;
		/// <summary>
		/// One helper per added handler; it is set to null together with the connection point.
		/// </summary>
		private ArrayList			   	m_aEventSinkHelpers;


		/// <summary>
		/// The Guid passed to FindConnectionPoint must identify _tsIFileToolEvents. It differs from
		/// the archive provider's Guid, so each provider reaches its own connection point.
		/// </summary>
		private void Init()
		{			
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
			Guid tmpGuid = new Guid(0x7FC34539, 0x41EB, 0x11D3,
			0x9C, 0x6B, 0x83, 0x20, 0x88, 0xA7, 0x9B, 0x3F);
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			m_aEventSinkHelpers = new ArrayList();
		}
  
		/// <summary>
		/// Locks the provider, sets up the connection point on first use, then advises a new helper
		/// that holds only this Progress delegate.
		/// </summary>
		public void add_Progress(_tsIFileToolEvents_ProgressEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIFileToolEvents_SinkHelper sinkHelper = new _tsIFileToolEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_ProgressDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Removes at most one helper, the first whose Progress delegate equals d, and unadvises it
		/// by cookie.
		/// </summary>
		public void remove_Progress(_tsIFileToolEvents_ProgressEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIFileToolEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIFileToolEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_ProgressDelegate != null && 
							sinkHelper.m_ProgressDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								// Reached only when that helper was the last one, so releasing the
								// shared connection point here leaves no advised helper behind.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Adds an OverwriteWarning-only helper; adding it twice means the handler runs twice for
		/// each warning.
		/// </summary>
		public void add_OverwriteWarning(_tsIFileToolEvents_OverwriteWarningEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIFileToolEvents_SinkHelper sinkHelper = new _tsIFileToolEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OverwriteWarningDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Skips helpers whose OverwriteWarning delegate is null, so handlers for other events are
		/// never removed here.
		/// </summary>
		public void remove_OverwriteWarning(_tsIFileToolEvents_OverwriteWarningEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIFileToolEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIFileToolEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_OverwriteWarningDelegate != null && 
							sinkHelper.m_OverwriteWarningDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Adds an InUseWarning-only helper on the shared connection point.
		/// </summary>
		public void add_InUseWarning(_tsIFileToolEvents_InUseWarningEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIFileToolEvents_SinkHelper sinkHelper = new _tsIFileToolEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_InUseWarningDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Releases the connection point once no helpers of any event type remain.
		/// </summary>
		public void remove_InUseWarning(_tsIFileToolEvents_InUseWarningEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIFileToolEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIFileToolEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_InUseWarningDelegate != null && 
							sinkHelper.m_InUseWarningDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Adds a LogMessage-only helper with its own cookie.
		/// </summary>
		public void add_LogMessage(_tsIFileToolEvents_LogMessageEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIFileToolEvents_SinkHelper sinkHelper = new _tsIFileToolEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_LogMessageDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Only the first equal LogMessage helper is removed; later duplicates stay advised.
		/// </summary>
		public void remove_LogMessage(_tsIFileToolEvents_LogMessageEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIFileToolEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIFileToolEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_LogMessageDelegate != null && 
							sinkHelper.m_LogMessageDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Adds a LogError-only helper, setting up the connection point first if needed.
		/// </summary>
		public void add_LogError(_tsIFileToolEvents_LogErrorEventHandler d)  
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_tsIFileToolEvents_SinkHelper sinkHelper = new _tsIFileToolEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_LogErrorDelegate = d;
				m_aEventSinkHelpers.Add(sinkHelper);
			}	
		}
		/// <summary>
		/// Same removal rules as the other remove methods, applied to m_LogErrorDelegate.
		/// </summary>
		public void remove_LogError(_tsIFileToolEvents_LogErrorEventHandler d)   
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int numHelpers = m_aEventSinkHelpers.Count;
					int index = 0;
					while (index < numHelpers)
					{
						_tsIFileToolEvents_SinkHelper sinkHelper;
						sinkHelper = (_tsIFileToolEvents_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_LogErrorDelegate != null && 
							sinkHelper.m_LogErrorDelegate.Equals(d) == true)
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (numHelpers == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index = index + 1;
					} // while
				}

			}
		}
  
		/// <summary>
		/// Stores the cast container; any failure to find the connection point shows up on the
		/// first add, not here.
		/// </summary>
		public _tsIFileToolEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = ( System.Runtime.InteropServices.ComTypes.IConnectionPointContainer )container ;
		}


		/// <summary>
		/// Calls Finalize now and suppresses the later finalizer call for this object.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	}
	#endregion

	#endregion

//--------------------------------------------------------------------------
	#region Archive Class


	[Guid("7FC3453B-41EB-11d3-9C6B-832088A79B3F")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("Interop.tsUtil._tsIArchiveEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[System.Reflection.DefaultMember("Filename")]
	[ComImport]
	public class ArchiveClass : tsIArchive, Archive, _tsIArchiveEvents_Event
	{

		/// <summary>
		/// Each extern InternalCall method has no managed body; the runtime forwards the call to
		/// the native object under the given DispId. String arguments are marshaled as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void New([In, MarshalAs(UnmanagedType.BStr)] string a_filename);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Open([In, MarshalAs(UnmanagedType.BStr)] string a_filename);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void Close();
		/// <summary>
		/// Takes the Filenames list as a COM interface pointer; what it adds goes to whichever
		/// archive New or Open set up.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] Filenames some_filenames);
		/// <summary>
		/// Extracts the listed entries into the destination path, passed as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void Extract([In, MarshalAs(UnmanagedType.Interface)] Filenames some_filenames, [In, MarshalAs(UnmanagedType.BStr)] string destination);
		/// <summary>
		/// Takes the same argument as Add and shares its DispId numbering; the two PreValidate
		/// methods sit beside the operations whose arguments they mirror.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void PreValidateAdd([In, MarshalAs(UnmanagedType.Interface)] Filenames some_filenames);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void PreValidateExtract([In, MarshalAs(UnmanagedType.Interface)] Filenames some_filenames, [In, MarshalAs(UnmanagedType.BStr)] string destination);
	}

	#endregion
//--------------------------------------------------------------------------

	#region Error codes

	[Guid("B6EF94C0-5B42-11D3-9C6B-444553540000")]
	public enum EtCp5Errors : int
	{
		/// <summary>
		/// Each member has an explicit int value; nothing here derives them, so any value checked
		/// against native error results must be kept exactly as written.
		/// </summary>
		ET_CP5_E_NO_FILES_FOUND = -2142966703,
		ET_CP5_E_CREATE_PATH = -2142966702,
		ET_CP5_E_DISK_FULL = -2142966701,
		ET_CP5_E_INCOMPLETE = -2142966700,
		ET_CP5_E_UNEXPECTED = -2142966689,
	}

	#endregion
//--------------------------------------------------------------------------
}
