namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// How many rows a selection grid lets the user select. MultiExtended (094) and
	/// ExtendedMultipleSelection (056) name the same mode: several rows, with Shift and Ctrl.
	/// </summary>
	public enum RowSelectionModes
	{
		None,
		SingleSelection,
		MultipleSelection,
		ExtendedMultipleSelection,
		MultiExtended = ExtendedMultipleSelection
	}
}
