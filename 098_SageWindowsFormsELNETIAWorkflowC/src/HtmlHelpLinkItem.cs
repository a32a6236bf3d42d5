/*
 * Opens an HTML help page when its link label is clicked. It uses the help provider passed to the
 * constructor, or, when that is null, a popup window placed at ScreenLocation. The HelpFile path
 * goes through Paths.ResolveUrl first, and Link is passed along with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.UI.Help;
using HelpProvider = Sage.UI.Help.HelpProvider;
using Sage.Configuration;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for HtmlHelpLinkItem.
	/// </summary>
	public class HtmlHelpLinkItem : LinkItem
	{
		private string _sHelpFile;
		/// <summary>
		/// Screen point for the popup. It stays at (0,0) unless the caller sets it, as the link
		/// list box does after laying out its labels.
		/// </summary>
		private Point _screenLocation;

		private HelpProvider _helpProvider;

		public HtmlHelpLinkItem(HelpProvider helpProvider)
		{
			_helpProvider = helpProvider;
		}

		public string HelpFile
		{
			get { return _sHelpFile; }
			set { _sHelpFile = value; }
		}

		public Point ScreenLocation
		{
			get { return _screenLocation; }
			set { _screenLocation = value; }
		}

		#region LinkItem Overrides

		public override void ExecuteLink(IAppShell appShell)
		{
			try
			{
				// Without a help provider the help page is shown in a popup window.
				if (_helpProvider == null)
				{
					PopupHelpWindow helpWindow = new PopupHelpWindow(ScreenLocation, Paths.ResolveUrl(HelpFile), Link);
					helpWindow.VerticalScroll.Enabled = true;
					helpWindow.Show();
				}
				else
				{
					_helpProvider.ShowHelpPage(null, Paths.ResolveUrl(HelpFile), Link);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show("Exception in ExecuteLink: " + exc.Message);
			}
		}
		#endregion LinkItem Overrides
	}
}
