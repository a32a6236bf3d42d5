/*
 * Keeps return parameters in insertion order for a SuccessResponse, which both fills and
 * serializes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sage.Messaging
{
	/// <summary>
	/// The return parameters of a success response, in order.
	/// </summary>
	[Serializable]
	public class ReturnParamCollection : IReturnParams, IEnumerable
	{
		private readonly List<IReturnParam> _params = new List<IReturnParam>();

		public void Add(IReturnParam param)
		{
			// Duplicates are allowed, because no name is checked.
			_params.Add(param);
		}

		public IReturnParam Find(string name)
		{
			// Returns the first parameter with that exact, case-sensitive name, or null when none
			// matches.
			return _params.Find(delegate(IReturnParam param) { return param.Name == name; });
		}

		public int Count
		{
			get { return _params.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _params.GetEnumerator();
		}
	}
}
