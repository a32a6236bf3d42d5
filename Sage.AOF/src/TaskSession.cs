using System;

namespace Sage.AOF
{
	/// <summary>
	/// The working set of one running task. It reaches the user's session through the shared
	/// context, and passes validation messages from its agents to whoever listens.
	/// </summary>
	[Serializable]
	public class TaskSession : WorkingSet, IDisposable
	{
		public TaskSession()
		{
		}

		/// <summary>Raised for every validation message an agent sends.</summary>
		public event EventHandler<OnAgentErrorEventArgs> Validation;

		/// <summary>The session held under Constants.Session, or null outside a session.</summary>
		public ISession MainSession
		{
			get { return GetValue(Constants.Session) as ISession; }
		}

		public void SendValidation(Exception validation)
		{
			EventHandler<OnAgentErrorEventArgs> handler = Validation;
			if (handler != null)
				handler(this, new OnAgentErrorEventArgs(validation));
		}

		public void Dispose()
		{
			Validation = null;
		}
	}
}
