namespace Sage.Windows.Forms.AOF
{
	/// <summary>How one clipboard action (cut, copy or paste) is offered on the grid's context menu.</summary>
	public class ClipboardOptions
	{
		/// <summary>Whether the menu offers the action.</summary>
		public bool Show { get; set; }

		/// <summary>When the offered entry is enabled.</summary>
		public ClipboardEnabledOptions EnabledOption { get; set; }
	}
}
