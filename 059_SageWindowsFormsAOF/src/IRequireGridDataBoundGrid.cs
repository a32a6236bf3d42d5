using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Implemented by agents and calculations that work on a data-bound grid; whoever activates
	/// them hands them the grid first.
	/// </summary>
	public interface IRequireGridDataBoundGrid
	{
		GridDataBoundGrid GridReference { get; set; }
	}
}
