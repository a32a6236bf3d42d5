using System;

namespace Sage.AOF
{
	/// <summary>
	/// An error raised while an agent ran. A handler that sets ErrorHandled stops it from reaching
	/// the agent's caller.
	/// </summary>
	public class OnAgentErrorEventArgs : EventArgs
	{
		private readonly Exception _error;
		private bool _errorHandled;

		public OnAgentErrorEventArgs(Exception error)
		{
			_error = error;
		}

		public Exception Error
		{
			get { return _error; }
		}

		public bool ErrorHandled
		{
			get { return _errorHandled; }
			set { _errorHandled = value; }
		}
	}
}
