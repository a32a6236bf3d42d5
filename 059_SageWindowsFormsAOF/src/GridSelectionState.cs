namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// The grid selection a context-menu entry is offered for: no rows (Default), one row, several
	/// rows, or any rows at all.
	/// </summary>
	public enum GridSelectionState
	{
		Default,
		SingleRow,
		MultipleRows,
		AnyRows
	}
}
