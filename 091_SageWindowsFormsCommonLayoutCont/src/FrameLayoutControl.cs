using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    public sealed partial class FrameLayoutControl : UserControl, ILayoutControl
    {
        #region Constants
        private const string LAYOUT_AREA_CATEGORY = "Form Layout Areas";
        #endregion

        #region Public Properties

        /// <summary>
        /// This property is used to set the main content area of the layout control
        /// <para>Read/Write</para>
        /// </summary>
        [Browsable(false)]
        public UserControl ContentAreaControl
        {
            get
            {
                // Returns null if no content control has been set; the cast yields null when the child
                // is not a UserControl.
                return pnlContentArea.Controls.Count > 0 ? pnlContentArea.Controls[0] as UserControl : null;
            }
            set 
            {
                // A null value is ignored by SetAreaControl but then throws on the TabStop line
                // below.
                SetAreaControl(pnlContentArea, value);

                // Make sure the control that sets the content
                // area accepts keyboard input.
                value.TabStop = true;  
            }
        }


        /// <summary>
        /// This property is used to set the navigation bar control area of the layout control.
        /// <para>Read/Write</para>
        /// </summary>
        [Browsable(false)]
        public UserControl NavigationBarControl
        {
            get
            {
                // Returns null while the panel is empty, as with the other area getters.
                return pnlNavigationBarArea.Controls.Count > 0 ? pnlNavigationBarArea.Controls[0] as UserControl : null;
            }
            set
            {
                // As with the content area, a null value passes SetAreaControl and then throws
                // when TabStop is set.
                SetAreaControl(pnlNavigationBarArea, value);

                // Make sure the navigation bar control remains
                // inaccessible via tab stops
                value.TabStop = false;
            }
        }


        /// <summary>
        /// This property is used to set the frame control area of the layout control.
        /// <para>Read/Write</para>
        /// </summary>
        [Browsable(false)]
        public UserControl FrameControlAreaControl
        {
            get
            {
                return pnlFrameControlArea.Controls.Count > 0 ? pnlFrameControlArea.Controls[0] as UserControl : null;
            }
            set
            {
                SetAreaControl(pnlFrameControlArea, value);

                // Make sure that the frame control can be accessed
                value.TabStop = true;
            }

        }


        /// <summary>
        /// This property is used to set the image area control of the layout control.
        /// <para>Write Only</para>
        /// </summary>
        [Browsable(false)]
        public Control ImageAreaControl
        {
            set 
            { 
                // ImageAreaControl has no getter; the placed control can only be replaced.
                SetAreaControl(pnlImageArea, value);
                // Reset the tab stops of the control
                value.TabStop = false;
            }
        }
        /// <summary>
        /// This property is used to set the content description bar area of the layout control.
        /// <para>Read/Write</para>
        /// </summary>
        [Browsable(false)]
        public UserControl ContentDescriptionAreaControl
        {
            get
            {
                return pnlDescriptionArea.Controls.Count > 0 ? pnlDescriptionArea.Controls[0] as UserControl : null; 
            }
            set
            {
                SetAreaControl(pnlDescriptionArea, value);
                // The tab stop set to false to control it from the base form.
                value.TabStop = false;
            }
        }

        /// <summary>
        /// This property is used to set the header area of the layout control.
        /// <para>Read/Write</para>
        /// </summary>
        [Browsable(false)]
        public UserControl HeaderAreaControl
        { 
            get
            {
                return pnlHeaderArea.Controls.Count > 0 ? pnlHeaderArea.Controls[0] as UserControl : null;
            }

            set
            {
                SetAreaControl(pnlHeaderArea, value);
                // Control the tab stops on the header control
                value.TabStop = false;
            }
        }
        /// <summary>
        /// This property is used to set the Status bar area of the layout control.
        /// <para>Read/Write</para>
        /// </summary>
        [Browsable(false)]
        public UserControl StatusBarAreaControl
        {
            get
            {
                // As with the other getters, an empty status bar panel returns null instead of
                // throwing.
                if (pnlStatusBar.Controls.Count > 0)
                {
                    return pnlStatusBar.Controls[0] as UserControl;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // The null check below lets null be assigned without effect, leaving any existing
                // control in place.
                SetAreaControl(pnlStatusBar, value);
                if (value != null)
                {
                    value.TabStop = false;
                }
            }
        }
        /// <summary>
        /// This property is used to display or hide the Application Header Bar areas of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY), 
        Description("True to Show, False to Hide Application Header Area"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowApplicationHeaderBar
        {
            get
            {
                return pnlHeaderArea.Visible; 
            }
            set
            {
                // The divider under the header is hidden with it so no 5-pixel strip stays at the
                // top.
                pnlHeaderArea.Visible = pnlTopDivider.Visible = value;
            }
        }

        /// <summary>
        /// This property is used to display or hide the Navigation Bar Areas of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY),
        Description("True to Show, False to Hide Navigation Bar Area"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowNavigationBar
        {
            get
            {
                return pnlNavigationBarArea.Visible; 
            }
            set
            {
                // Hiding only the bar can hide the whole left column when the image area is also
                // hidden.
                pnlNavigationBarArea.Visible = value;     
                UpdateNavigationAreaFlag();   
            }
        }

        /// <summary>
        /// This property is used to display or hide the Image Areas of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY),
        Description("True to Show, False to Hide Image Area"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowImageArea
        {
            get
            {
                return pnlImageArea.Visible; 
            }
            set
            {
                // Changing either inner area goes through UpdateNavigationAreaFlag so the column
                // and its divider follow both flags.
                pnlImageArea.Visible = value;
                UpdateNavigationAreaFlag();              
            }
        }

        /// <summary>
        /// This property is used to display or hide the Frame Control Areas of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY),
        Description("True to Show, False to Hide Frame Control Area"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowFrameControlArea
        {
            get
            {
                return pnlFrameControlArea.Visible; 
            }
            set
            {
                pnlFrameControlArea.Visible = value;         
            }
        }
    
         /// <summary>
        /// This property is used to display or hide the entire Navigation and Image section of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY),
        Description("True to Show, False to Hide Entire Navigation and Image section." +
        "Flag settings for ShowImageArea and ShowNavigationBar are ignored when this property is set to False"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowNavigationImageArea
        {
            get
            {
                return pnlNavigationArea.Visible;
            }
            set
            {
                // Setting this to true directly shows the column even when both inner areas are
                // hidden; the inner flags are left unchanged.
                pnlNavigationArea.Visible = pnlNavContentDivider.Visible = value;
            }
        }

        /// <summary>
        /// This property is used to display or hide the Status Bar Areas of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY),
        Description("True to Show, False to Hide Status Bar Area"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowStatusBarArea
        {
            get
            {
                return pnlStatusBar.Visible; 
            }
            set
            {
                // The bottom divider and status bar both start hidden, so they are switched as a
                // pair.
                pnlStatusBar.Visible = pnlBottomDivider.Visible = value;
            }
        }

        /// <summary>
        /// This property is used to display or hide the Content Description Areas of the layout control.
        /// </summary>
        [Category(LAYOUT_AREA_CATEGORY),
        Description("True to Show, False to Hide Content Description Area"),
		RefreshProperties(RefreshProperties.All)]
        public bool ShowContentDescriptionArea
        {
            get
            {
                return pnlDescriptionArea.Visible; 
            }
            set
            {
                // Hides the 5-pixel divider too, so the content area moves up to meet the top
                // divider.
                pnlDescriptionArea.Visible = pnlTitleContentDivider.Visible = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Null leaves the panel untouched. Otherwise the panel keeps one child at index 0, filling
        /// it; getters rely on that index.
        /// </summary>
        private void SetAreaControl(Panel pnlArea, Control Areacontrol)
        {
            if (Areacontrol == null)
            {
                return;
            }

            // Just in case control is already there
            pnlArea.Controls.Clear();

            // Now add it
            pnlArea.Controls.Add(Areacontrol);

            // And make it fill its container
            pnlArea.Controls[0].Dock = DockStyle.Fill;
        }

        /// <summary>
		/// Update the Navigation Area Flag if the Image area or the Navigation area changes.
		/// </summary>
        private void UpdateNavigationAreaFlag()
        {
            // Only when both inner areas are hidden is the whole left column and its divider
            // hidden; one visible area shows it again.
            if (!pnlImageArea.Visible && !pnlNavigationBarArea.Visible)
            {
                ShowNavigationImageArea = false;
            }
            else
            {
                ShowNavigationImageArea = true;
            }

			// The divider between image and bar is shown only when both are visible, e.g. image
			// 129 px, divider 5 px, bar fills the rest.
			pnlNavDivider.Visible = (pnlImageArea.Visible && pnlNavigationBarArea.Visible);
        }
        #endregion
    }
}
