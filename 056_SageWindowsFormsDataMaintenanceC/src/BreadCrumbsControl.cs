/*
 * Shows a horizontal trail of breadcrumb links, one child SingleBreadCrumbControl per key, and
 * tracks which crumb is current. CreateBreadCrumbs adds crumbs for new keys, and the other public
 * methods remove, hide or re-show crumbs by key. Each of these paths ends in UpdateUI or moves the
 * current crumb. UpdateUI styles the current crumb as plain, unclickable text and every other
 * crumb as a live link. Clicking a non-current crumb makes it current and raises
 * NavigationObjectChanged with the crumb's NavigationObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms.SyncfusionExtensions;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public partial class BreadCrumbsControl : UserControl
    {
        /// <summary>
        /// Maps each key to its crumb control. The code treats the dictionary's enumeration order
        /// as the left-to-right trail order when removing or hiding "everything after" a key.
        /// </summary>
        private readonly Dictionary<string, SingleBreadCrumbControl> _navLinks = new Dictionary<string, SingleBreadCrumbControl>();

        public BreadCrumbsControl()
        {
            InitializeComponent();
          
        }

        internal event EventHandler<NavigationEventArgs> NavigationObjectChanged;

        private SingleBreadCrumbControl _currentControl;

        /// <summary>
        /// Keys already present keep their control and only advance the x position by its width.
        /// For example, with widths 80 and 60, the third crumb is placed at x=140. The last newly
        /// created crumb becomes current.
        /// </summary>
        public void CreateBreadCrumbs(Dictionary<string, NavigationObject> navLinks)
        {
            var pt = new Point(0,0);

            foreach (var key in navLinks.Keys)
            {
                SingleBreadCrumbControl control;
                if (_navLinks.ContainsKey(key))
                {
                    control = _navLinks[key];
                    pt.X = pt.X + control.Width;
                }
                else
                {
                    control = CreateLinkLabel(navLinks[key].DisplayText, pt );
                    control.Name = key;
                    control.Tag = navLinks[key];
                    this.Controls.Add(control);
                    _navLinks.Add(key, control);
                    pt.X = pt.X + control.Width;
                    _currentControl = control;
                }
               
            }
            UpdateUI(_currentControl.Name);
        }

        /// <summary>
        /// Looking up a name that is not in the dictionary throws KeyNotFoundException.
        /// </summary>
        public void UpdateUI(string sLinkName)
        {
            if (String.IsNullOrEmpty(sLinkName) || _navLinks.Count <= 0)
            {
                return;
            }

            _currentControl = _navLinks[sLinkName];
            foreach (var control in _navLinks.Values)
            {
                if (Equals(control, _currentControl))
                {
                    // An empty link area turns the current crumb into plain text, so it cannot be
                    // clicked again.
                    control.LinkControl.LinkArea = new LinkArea(0, 0);
                    control.LinkControl.ForeColor = control.LinkControl.VisitedLinkColor;
                }
                else
                {
                    control.LinkControl.LinkArea = new LinkArea(0, control.LinkControl.Text.Length);
                    control.LinkControl.ForeColor = control.LinkControl.LinkColor;
                }
            }
            // A single crumb is the whole path, so no separator indicator is needed after it.
            if (_navLinks.Count == 1) 
            {
                _currentControl.ShowPathIndicator = false;
            }
        }

        /// <summary>
        /// Removes the named crumb and every crumb enumerated after it.
        /// </summary>
        public void RemoveLinksFrom(string sKey)
        {
            var control = _navLinks[sKey];
            var removeFromDic = new List<string>();
            bool foundMatch = false;
            // Keys are collected first because removing entries while enumerating the dictionary
            // would throw InvalidOperationException.
            foreach (string key in _navLinks.Keys)
            {
                if (foundMatch)
                {
                    removeFromDic.Add(key);
                }
                else if (object.ReferenceEquals (control, _navLinks[key]))
                {
                    foundMatch = true;
                    removeFromDic.Add(key);
                }
            }

            foreach (string sDicKey in removeFromDic)
            {
                this.Controls.Remove(_navLinks[sDicKey]);
                _navLinks.Remove(sDicKey);
            }
            // If the current crumb was removed, this loop leaves the last remaining crumb as
            // current.
            if (!_navLinks.ContainsValue(_currentControl))
            {
                foreach (var remaining in _navLinks.Values)
                {
                    _currentControl = remaining;
                }
            }
            // Once no crumbs remain, all child controls are cleared.
            if (_navLinks.Count < 1)
            {
                this.Controls.Clear();
                _navLinks.Clear();
            }
        }

        /// <summary>
        /// Only hides the crumbs after sKey. They stay in the dictionary, so ShowLink can restore
        /// them. sKey's crumb then becomes current.
        /// </summary>
        public void HideLinksAfter(string sKey)
        {
            var control = _navLinks[sKey];
            bool foundMatch = false;
            foreach (string key in _navLinks.Keys)
            {
                if (foundMatch)
                {
                    _navLinks[key].Visible = false;
                }
                else if (object.ReferenceEquals(control, _navLinks[key]))
                {
                    foundMatch = true;
                }
            }
            UpdateUI(sKey);
        }

        public void ShowLink(string sKey)
        {
            // Unknown keys are ignored here, unlike the indexer lookups in the other methods.
            if ((_navLinks.Count > 0) && _navLinks.ContainsKey(sKey))
            {
                var control = _navLinks[sKey];
                if (control != null)
                {
                    control.Visible = true;
                    UpdateUI(sKey);
                }
            }
        }

        private void OnBreadCrumbInvoked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var control = sender as SingleBreadCrumbControl;
            // Clicks on the current crumb are ignored. Its link area is empty anyway.
            if (Equals(control, _currentControl))
            {
                return;
            }
            UpdateUI(control.Name);

            if (NavigationObjectChanged != null)
            {
                // The direction reported is always Forwards, even when jumping back along the
                // trail.
                var navargs = new NavigationEventArgs(control.Tag, NavigationDirection.Forwards);
                NavigationObjectChanged(control, navargs);
            }
        }

        private SingleBreadCrumbControl CreateLinkLabel(string sDisplayText, Point pt)
        {
            var linkControl = new SingleBreadCrumbControl();

            // New crumbs start styled as the current, unclickable crumb. UpdateUI restyles them
            // once it runs.
            linkControl.LinkControl.ForeColor = linkControl.LinkControl.VisitedLinkColor;

            linkControl.LinkControl.Text = sDisplayText;
            linkControl.LinkControl.LinkArea = new LinkArea(0, 0);
            linkControl.BreadCrumbInvoked += OnBreadCrumbInvoked;
            linkControl.Location = pt;
            linkControl.LinkControl.TextAlign = ContentAlignment.MiddleLeft;

            return linkControl;
        }
    }
}
