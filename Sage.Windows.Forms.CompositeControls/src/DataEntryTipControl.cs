using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A small tip link with an icon: hovering shows the tip's text, clicking opens the tip's
	/// help page.
	/// </summary>
	public class DataEntryTipControl : UserControl
	{
		private readonly PictureBox picIcon = new PictureBox();
		private readonly LinkLabel lnkTip = new LinkLabel();
		private readonly ToolTip tipHover = new ToolTip();
		private DataEntryTipType _eTipType = DataEntryTipType.Normal;

		public DataEntryTipControl()
		{
			picIcon.Dock = DockStyle.Left;
			picIcon.Width = 20;
			picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			lnkTip.Dock = DockStyle.Fill;
			lnkTip.TextAlign = ContentAlignment.MiddleLeft;
			lnkTip.LinkClicked += OnLinkClicked;
			Controls.Add(lnkTip);
			Controls.Add(picIcon);
			TipType = DataEntryTipType.Normal;
		}

		public DataEntryTipType TipType
		{
			get { return _eTipType; }
			set
			{
				_eTipType = value;
				lnkTip.Text = TipAppearance.Heading(value);
				picIcon.Image = TipAppearance.Icon(value);
			}
		}

		/// <summary>The help file that a click on the tip opens.</summary>
		public string TipWindowFilePath { get; set; }

		/// <summary>The page of the help file that a click on the tip opens.</summary>
		public string TipWindowHelpPage { get; set; }

		/// <summary>Sets the text shown while the mouse rests on the tip.</summary>
		public void SetHoverTipText(string text)
		{
			tipHover.SetToolTip(lnkTip, text);
			tipHover.SetToolTip(picIcon, text);
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!string.IsNullOrEmpty(TipWindowFilePath))
			{
				Help.ShowHelp(this, TipWindowFilePath, HelpNavigator.Topic, TipWindowHelpPage);
			}
		}
	}
}
