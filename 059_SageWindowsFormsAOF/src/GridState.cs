using System.Collections.ObjectModel;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>A grid's column layout, as the "SetDefaultConfiguration" message hands it to the grid agents.</summary>
	public class GridState
	{
		public Collection<ColState> Columns { get; set; }
	}
}
