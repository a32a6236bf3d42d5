/*
 * A read-only indexed view over a list of success responses.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Sage.Messaging
{
	/// <summary>
	/// The success responses of a <see cref="MessageResponseCollection"/>.
	/// </summary>
	internal class SuccessResponseCollection : ISuccessResponses
	{
		private readonly List<ISuccessResponse> _responses;

		public SuccessResponseCollection(List<ISuccessResponse> responses)
		{
			// Keeps the caller's list rather than a copy, so later changes to that list show
			// through here.
			_responses = responses;
		}

		public int Count
		{
			get { return _responses.Count; }
		}

		/// <summary>
		/// The indexer is exposed under the name Response. Item gives the same lookup as a method,
		/// and both throw for an index outside 0 to Count - 1.
		/// </summary>
		[IndexerName("Response")]
		public ISuccessResponse this[int index]
		{
			get { return _responses[index]; }
		}

		public ISuccessResponse Item(int index)
		{
			return _responses[index];
		}
	}
}
