#region Using directives

using System;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	#region DataRowPosition
	/// <summary>
	/// Enum used to invoke the [Up] and [Down] action in grid editing context.
	/// The actions's context will call into the IActionDataEvents interface and determine this
	/// </summary>
	public enum DataRowPosition
	{
		None,
		First,
		InBetween,
		Last,
		/// <summary>
		/// Used when a row is both first and last, i.e. the only row in the view.
		/// </summary>
		FirstAndLast,
		// The names the data-maintenance control (056) reads.
		Unknown = None,
		AtLowerBoundary = First,
		WithinBoundaries = InBetween,
		AtUpperBoundary = Last,
		InRange = FirstAndLast
	}
	#endregion
}
