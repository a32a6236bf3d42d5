/*
 * Adds a queue of call-context strings to an external task. Loading from XML enqueues the node's
 * CallContext attribute when it is present, and the execute check looks at the context at the head
 * of the queue. Unless that context equals SuppressSetupWarning, ignoring case, a setup wizard
 * warning is shown, and execution goes on only if it returns a value above zero. The head context
 * is dequeued when the warning is suppressed or when execution is refused, so each load-then-check
 * pair consumes at most one entry.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Sage.Diagnostics;
using Sage.Ts.DataAccess;
using Sage.UI.AppShell;

namespace Sage.ApplicationServices.UI.Desktop
{
	[ComVisible(false)]
	public class ExternalTaskWrapper : ExternalTask
	{
		#region Fields
		protected bool _bMessagingInitialized;
		private const string _overrideSetupWarningFlag = "SuppressSetupWarning";
		/// <summary>
		/// The CallContext property and RemoveCallContext both lock on this queue; its head is the
		/// current context.
		/// </summary>
		private readonly Queue _callContext= new Queue();
		protected static readonly string CALL_CONTEXT_ATTRIBUTE= "CallContext";
		#endregion
		#region Constructor
		public ExternalTaskWrapper()
		{
		}
		#endregion
		#region BaseTask overriden methods
		protected override bool CanTaskExecute()
		{
			bool bret= true;
			// The || short-circuits, so the warning is shown only when the base check passes; a
			// refusal from either check drops the current context.
			if (!base.CanTaskExecute()||!ContinueExcecute())
			{
				RemoveCallContext();
				bret= false;
			}
			return bret;
		}
		protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml (taskNode);
			SetCurrentCallContext (taskNode);
		}
		#endregion
		#region Private Methods
		private bool ContinueExcecute()
		{
			bool bret= true;
			lock (this)
			{
				// When the queue is empty, CallContext is null, and null never compares equal
				// here, so the warning is shown.
				if (string.Compare(CallContext, _overrideSetupWarningFlag, true)!=0)
				{
					bret= new SetupWizardWarning().Show()>0;
				}
				else
				{
					RemoveCallContext();
				}
			}
			return bret;
		}
		private void SetCurrentCallContext(XmlNode taskNode)
		{
			XmlNode appNameAttribute= taskNode.Attributes.GetNamedItem(CALL_CONTEXT_ATTRIBUTE);
			if (appNameAttribute!= null)
			{
				string appName= appNameAttribute.Value;
				if ((null!= appName)&&(appName.Length>0))
				{
					CallContext= appName;
				}
			}
		}
		public string CallContext
		{
			get
			{
				string str= null;
				lock (_callContext)
				{
					if (_callContext.Count>0)
					{
						str= _callContext.Peek() as string;
					}
				}
				return str;
			}
			set
			{
				ArgumentValidator.ValidateNonEmptyString(value, "callContext", "ExternalTaskWrapper");
				lock (_callContext)
				{
					_callContext.Enqueue(value);
				}
			}
		}
		#endregion
		#region public methods
		/// <summary>
		/// Does nothing when the queue is empty.
		/// </summary>
		public void RemoveCallContext()
		{
			lock (_callContext)
			{
				if (_callContext.Count>0)
				{
					_callContext.Dequeue();
				}
			}
		}
		#endregion
	}
}
