using System.Runtime.CompilerServices;

namespace Sage.Messaging
{
	/// <summary>
	/// The success responses of a response collection, in order.
	/// </summary>
	public interface ISuccessResponses
	{
		int Count { get; }

		// The indexer gets another name than "Item", so that callers may use both forms.
		[IndexerName("Response")]
		ISuccessResponse this[int index] { get; }

		ISuccessResponse Item(int index);
	}
}
