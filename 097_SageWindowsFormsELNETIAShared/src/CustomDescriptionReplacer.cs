using System.ComponentModel;
using System.Windows.Forms;

using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
    /// <summary>
    /// Replaces special descriptions into controls text
    /// </summary>
    public class CustomDescriptionReplacer : Component
    {
        /// <summary>
        /// The type parent control
        /// </summary>
        private Control _parentControl;

        /// <summary>
        /// The type formatting services
        /// </summary>
        private FormattingService _formattingService;

        /// <summary>
        /// The type Initialized or not flag
        /// </summary>
        private bool _bInitialized = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        //----------------------------------------
        #region Accessors
        //----------------------------------------
        /// <summary>
        /// Gets or sets the parent control
        /// </summary>
        public Control Parent
        {
            get
            {
                return _parentControl;
            }
            set
            {
                _parentControl = value;
                // Each assignment adds another handler and never removes the previous one; an
                // earlier parent keeps this component subscribed.
                if (_parentControl != null)
                {
                    //add perform layout event
                    _parentControl.Layout += new LayoutEventHandler(_parentControl_Layout);
                }
            }
        }

        /// <summary>
        /// Gets the formatting service
        /// </summary>
        private FormattingService Formatter
        {
            get
            {
                // Created lazily on first use, so a replacer that never reaches a runtime layout
                // never builds a FormattingService.
                if (_formattingService == null)
                    _formattingService = new FormattingService();

                return _formattingService;
            }
        }

        #endregion

        //----------------------------------------
        #region C'tor, D'str
        //----------------------------------------
        /// <summary>
        /// Contstructor 
        /// </summary>
        public CustomDescriptionReplacer(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomDescriptionReplacer()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            try
            {
                if( disposing && components != null )
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion

        /// <summary>
        /// Event handler for layout event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _parentControl_Layout(object sender, LayoutEventArgs e)
        {
            // In the designer the placeholder text must stay as typed, so nothing is replaced
            // there.
            if (this.DesignMode)
                return;

            // Layout can fire before the handle exists or after disposal; waiting for Created
            // avoids rewriting text that the designer-generated code has not finished setting.
            if (_parentControl != null && _parentControl.Created &&
                !_parentControl.IsDisposed && !_bInitialized)
            {
                // The flag is set before replacing because changing Text can raise Layout again;
                // that nested call then exits here, so replacement runs only once per instance.
                _bInitialized = true;
                ReplaceDescriptions(_parentControl);
            }
        }

        /// <summary>
        /// Replaces the special descriptions with real infos. This
        /// method recursively checks the child controls of container controls,
        /// thus this function is recursive in nature
        /// </summary>
        /// <param name="c"></param>
        private void ReplaceDescriptions(Control c)
        {
            // take care of the current one
            // 
            c.Text = Formatter.ReplaceDescriptions(c.Text);
            
            // replace all the child controls's descriptions if an only if the control 
            // has child controls
            // 
            if( c.HasChildren )
            {
                // Children of any container are visited, including plain containers
                // such as Panel or GroupBox.
                Control cc = c;
                if (cc != null)
                {
                    foreach (Control ctrl in cc.Controls)
                    {
                        // UserControls are skipped, so their own text and children are left as
                        // they are.
                        if (CanProcessControl(ctrl))
                            ReplaceDescriptions(ctrl);
                    }
                }
            }
        }

        /// <summary>
        /// Control which should not be processed by this component
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool CanProcessControl(Control c)
        {
            // A UserControl derives from ContainerControl, so without this check the recursion
            // would enter it.
            return !(c is UserControl);
        }
    }
}
