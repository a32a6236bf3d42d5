using System;

namespace Sage.Business.Shared
{
	/// <summary>The parameters given to a worker, in the form its caller chose (often an object array).</summary>
	public class WorkerEventArgs : EventArgs
	{
		private readonly object _parameters;

		public WorkerEventArgs(object parameters)
		{
			_parameters = parameters;
		}

		public object Parameters
		{
			get { return _parameters; }
		}
	}
}
