namespace Sage.Windows.Forms.AOF
{
	/// <summary>One column of a GridState: its data column, place in the order, width and whether it is hidden.</summary>
	public class ColState
	{
		public string DataName { get; set; }
		public int Location { get; set; }
		public int Width { get; set; }
		public bool Hidden { get; set; }
	}
}
