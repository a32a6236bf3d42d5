using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
	/// <summary>One breadcrumb: a link, followed by a path indicator ("&gt;") unless it is the only one.</summary>
	public class SingleBreadCrumbControl : UserControl
	{
		private readonly LinkLabel _link = new LinkLabel();
		private readonly Label _pathIndicator = new Label();

		public SingleBreadCrumbControl()
		{
			_link.AutoSize = true;
			_pathIndicator.AutoSize = true;
			_pathIndicator.Text = ">";
			_link.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
			{
				if (BreadCrumbInvoked != null)
					BreadCrumbInvoked(this, e);
			};
			_link.SizeChanged += delegate { Arrange(); };
			_pathIndicator.VisibleChanged += delegate { Arrange(); };
			Controls.Add(_link);
			Controls.Add(_pathIndicator);
			Arrange();
		}

		/// <summary>The link, then the path indicator; the control is as big as they are.</summary>
		private void Arrange()
		{
			_link.Location = new System.Drawing.Point(0, 0);
			_pathIndicator.Location = new System.Drawing.Point(_link.Width, 0);
			Size = new System.Drawing.Size(_link.Width + (_pathIndicator.Visible ? _pathIndicator.Width : 0), System.Math.Max(_link.Height, _pathIndicator.Height));
		}

		/// <summary>Raised when the link is clicked; the sender is this control.</summary>
		public event LinkLabelLinkClickedEventHandler BreadCrumbInvoked;

		public LinkLabel LinkControl
		{
			get { return _link; }
		}

		public bool ShowPathIndicator
		{
			get { return _pathIndicator.Visible; }
			set { _pathIndicator.Visible = value; }
		}
	}
}
