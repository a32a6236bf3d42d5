using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sage.Windows.Forms.SyncfusionExtensions;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
	/// <summary>
	/// The places navigated through, in order: a back button and the breadcrumbs. Going back, or
	/// clicking a breadcrumb, raises NavigationObjectChanged with the place's NavigationObject.
	/// </summary>
	public class NavigationAndBreadcrumbControl : UserControl
	{
		private readonly Button _back = new Button();
		private readonly BreadCrumbsControl _breadCrumbs = new BreadCrumbsControl();
		private readonly Dictionary<string, NavigationObject> _places = new Dictionary<string, NavigationObject>();
		private string _current;

		public NavigationAndBreadcrumbControl()
		{
			_back.Text = "<";
			_back.Width = 24;
			_back.Dock = DockStyle.Left;
			_back.Click += delegate { GoBack(); };
			_breadCrumbs.Dock = DockStyle.Fill;
			_breadCrumbs.NavigationObjectChanged += OnBreadCrumb;
			Controls.Add(_breadCrumbs);
			Controls.Add(_back);
		}

		public event EventHandler<NavigationEventArgs> NavigationObjectChanged;

		/// <summary>One line high, as wide as it is given.</summary>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
		{
			return new System.Drawing.Size(proposedSize.Width, 24);
		}

		public bool ShowBreadCrumbs
		{
			get { return _breadCrumbs.Visible; }
			set { _breadCrumbs.Visible = value; }
		}

		public bool ShowNavigationButtons
		{
			get { return _back.Visible; }
			set { _back.Visible = value; }
		}

		/// <summary>Makes <paramref name="navigation"/> the current place, after the places before it.</summary>
		public void AddNavigationObject(string key, NavigationObject navigation)
		{
			if (_places.ContainsKey(key))
			{
				_breadCrumbs.RemoveLinksFrom(key);
				foreach (string later in _places.Keys.SkipWhile(k => k != key).ToList())
					_places.Remove(later);
			}
			_places.Add(key, navigation);
			_current = key;
			_breadCrumbs.CreateBreadCrumbs(_places);
		}

		/// <summary>Goes to the place before the current one.</summary>
		public void GoBack()
		{
			List<string> keys = _places.Keys.ToList();
			int index = keys.IndexOf(_current);
			if (index <= 0)
				return;
			Navigate(keys[index - 1], NavigationDirection.Previous);
		}

		private void OnBreadCrumb(object sender, NavigationEventArgs e)
		{
			string key = ((Control)sender).Name;
			_current = key;
			_breadCrumbs.HideLinksAfter(key);
			if (NavigationObjectChanged != null)
				NavigationObjectChanged(this, e);
		}

		private void Navigate(string key, NavigationDirection direction)
		{
			_current = key;
			_breadCrumbs.HideLinksAfter(key);
			if (NavigationObjectChanged != null)
				NavigationObjectChanged(this, new NavigationEventArgs(_places[key], direction));
		}
	}
}
