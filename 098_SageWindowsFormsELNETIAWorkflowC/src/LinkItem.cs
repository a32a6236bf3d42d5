/*
 * Abstract base for the clickable entries of a workflow link list. It holds the display text, the
 * link target string and the enabled and visible flags, and subclasses override ExecuteLink to act
 * on Link.
 */
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.UI.Help;
using Sage.Business.ELNETIA;
using Sage.Configuration;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinkItem.
	/// </summary>
	public abstract class LinkItem
	{
		private string _sText = "";
		private string _sLink = "";
		private bool _bEnabled = true;
		private bool _bVisible = true;


		public LinkItem()
		{
		}

		public string Text
		{
			// Text is passed through the custom token replacer on every read, while the stored
			// value is left unchanged.
			get { return GlobalUtilities.ReplaceCustomTokens(_sText); }
			set { _sText = value; }
		}

		public string Link
		{
			get { return _sLink; }
			set { _sLink = value; }
		}

		public bool Enabled
		{
			get { return _bEnabled; }
			set { _bEnabled = value; }
		}

		public bool Visible
		{
			get { return _bVisible; }
			set { _bVisible = value; }
		}

		public override string ToString()
		{
			return Text;
		}

		public virtual void ExecuteLink(IAppShell appShell)
		{
		}
	}
}
