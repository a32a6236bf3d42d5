namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;

	/// <summary>
	/// One step in the wizard's navigation bar: its text, the parent text it is grouped under,
	/// and whether the user may click it. Raises an event when its state or text changes so the
	/// bar can redraw the link.
	/// </summary>
	public class NavigationLink
	{
		private string _sLinkText = "";
		private string _sParentLinkText = "";
		private bool _bLinkEnabled = true;

		public event NavigationLinkStatusEventHandler LinkStatusChanged;
		public event NavigationLinkTextChangedEventHandler LinkTextChanged;

		/// <summary>
		/// gets/ sets the name of the element the link stands for
		/// </summary>
		public string NavigationItemName { get; set; }

		/// <summary>
		/// gets/ sets whether the link sits under a parent link
		/// </summary>
		public bool SubLevelElement { get; set; }

		public string LinkText
		{
			get { return _sLinkText; }
			set
			{
				_sLinkText = value ?? "";
				if (LinkTextChanged != null)
				{
					LinkTextChanged(this);
				}
			}
		}

		public string ParentLinkText
		{
			get { return _sParentLinkText; }
			set { _sParentLinkText = value ?? ""; }
		}

		public bool LinkEnabled
		{
			get { return _bLinkEnabled; }
			set
			{
				_bLinkEnabled = value;
				if (LinkStatusChanged != null)
				{
					LinkStatusChanged(this);
				}
			}
		}
	}
}
