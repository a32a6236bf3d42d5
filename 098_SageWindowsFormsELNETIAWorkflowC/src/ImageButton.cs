/*
 * User control that draws a task-launching button from a label carrying a face bitmap, plus two
 * picture boxes holding bottom and right shadow strips. Subclasses fill the protected bitmap
 * fields in their constructors. The Load handler then shows the normal or disabled face, sizes the
 * control and its parts from those bitmaps and replaces custom tokens in the caption. Mouse
 * handlers on the label swap between normal, hover and pressed faces and shadows, and a click
 * posts an execute-task message to the shell's local message board.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Business.ELNETIA;
using System.IO;
using System.Reflection;
using System.Xml.XPath;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for ImageButton.
	/// </summary>
	public class ImageButton : System.Windows.Forms.UserControl
	{
        private const string DISPLAY_TEXT_CATEGORY = "Display Text";
        private const string TASK_CATEGORY = "Task";

        #region protected variables
        /// <summary>
        /// Left null here; a subclass constructor must assign these and the four shadow bitmaps
        /// before Load, which reads their sizes directly.
        /// </summary>
        protected System.Drawing.Bitmap _bmpButtonImage;
        protected System.Drawing.Bitmap _bmpButtonHoverImage;
        protected System.Drawing.Bitmap _bmpButtonPressImage;
        protected System.Drawing.Bitmap _bmpButtonDisableImage;
		/// <summary>
		/// Carries both the face image and the caption, and is the only part wired to mouse events;
		/// the shadow boxes do not react.
		/// </summary>
		protected System.Windows.Forms.Label lblImageButton;

        protected System.Drawing.Bitmap _bmpButtonShadowPressBottomImage;
        protected System.Drawing.Bitmap _bmpButtonShadowPressRightImage;
        protected System.Drawing.Bitmap _bmpButtonShadowBottomImage;
        protected System.Drawing.Bitmap _bmpButtonShadowRightImage;
        #endregion

        private System.Windows.Forms.PictureBox pbxButtonShadowBottom;
        private System.Windows.Forms.PictureBox pbxButtonShadowRight;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// ProviderFile, TaskID and TaskXml start as empty strings, which the click handler relies
        /// on when it tests ProviderFile.Length.
        /// </summary>
        protected string _sTaskXml = "";

        public ImageButton()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.Load += new EventHandler(ImageButton_Load);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

                #region dispose images
                // GetEmbeddedImage builds a new Bitmap on every call, so each instance holds its
                // own copies and frees them here.
                if ( _bmpButtonShadowRightImage != null ) _bmpButtonShadowRightImage.Dispose();
                if ( _bmpButtonShadowPressRightImage != null ) _bmpButtonShadowPressRightImage.Dispose();
                if ( _bmpButtonShadowPressBottomImage != null ) _bmpButtonShadowPressBottomImage.Dispose();
                if ( _bmpButtonShadowBottomImage != null ) _bmpButtonShadowBottomImage.Dispose();
                if ( _bmpButtonPressImage != null ) _bmpButtonPressImage.Dispose();
                if ( _bmpButtonImage != null ) _bmpButtonImage.Dispose();
                if ( _bmpButtonHoverImage != null ) _bmpButtonHoverImage.Dispose();
                if ( _bmpButtonDisableImage != null ) _bmpButtonDisableImage.Dispose();
                #endregion
			}
			base.Dispose( disposing );
		}

        #region properties : Caption,TaskXML

        [Description("Text to be displayed on the ImageButton"), Category(DISPLAY_TEXT_CATEGORY)]
        public string Caption
        {
            get
            {
                // The caption lives only in the label; custom tokens in it are replaced once, when
                // the control loads.
                return lblImageButton.Text;
            }
            set
            {
                lblImageButton.Text = value;
            }
        }

        /// <summary>
        /// When non-empty this wins over TaskXml on click and is sent together with TaskID.
        /// </summary>
        [Description("Provider file for the task that this button launches"), Category(TASK_CATEGORY)]
        public string ProviderFile
        {
            get
            {
                return _sProviderFile;
            }
            set
            {
                _sProviderFile = value;
            }
        }

        [Description("Task ID for the task that this button launches"), Category(TASK_CATEGORY)]
        public string TaskID
        {
            get
            {
                return _sTaskID;
            }
            set
            {
                _sTaskID = value;
            }
        }

        [Description("Task ID for the task that this button launches"), Category(TASK_CATEGORY)]
        public string TaskXml
        {
            get
            {
                return _sTaskXml;
            }
            set
            {
                _sTaskXml = value;
            }
        }

        protected string _sProviderFile = "";
        protected string _sTaskID = "";
        #endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageButton));
            this.pbxButtonShadowBottom = new System.Windows.Forms.PictureBox();
            this.lblImageButton = new System.Windows.Forms.Label();
            this.pbxButtonShadowRight = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pbxButtonShadowBottom
            // 
            this.pbxButtonShadowBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pbxButtonShadowBottom.BackColor = System.Drawing.Color.Transparent;
            this.pbxButtonShadowBottom.Image = ((System.Drawing.Image)(resources.GetObject("pbxButtonShadowBottom.Image")));
            this.pbxButtonShadowBottom.Location = new System.Drawing.Point(0, 40);
            this.pbxButtonShadowBottom.Name = "pbxButtonShadowBottom";
            this.pbxButtonShadowBottom.Size = new System.Drawing.Size(101, 5);
            this.pbxButtonShadowBottom.TabIndex = 2;
            this.pbxButtonShadowBottom.TabStop = false;
            // 
            // lblImageButton
            // 
            this.lblImageButton.BackColor = System.Drawing.Color.Transparent;
            this.lblImageButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImageButton.Location = new System.Drawing.Point(0, 0);
            this.lblImageButton.Name = "lblImageButton";
            this.lblImageButton.Size = new System.Drawing.Size(96, 40);
            this.lblImageButton.TabIndex = 4;
            this.lblImageButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblImageButton.Click += new System.EventHandler(this.lblImageButton_Click);
            this.lblImageButton.MouseEnter += new System.EventHandler(this.lblImageButton_MouseEnter);
            this.lblImageButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblImageButton_MouseUp);
            this.lblImageButton.MouseLeave += new System.EventHandler(this.lblImageButton_MouseLeave);
            this.lblImageButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblImageButton_MouseDown);
            // 
            // pbxButtonShadowRight
            // 
            this.pbxButtonShadowRight.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.pbxButtonShadowRight.BackColor = System.Drawing.Color.Transparent;
            this.pbxButtonShadowRight.Image = ((System.Drawing.Image)(resources.GetObject("pbxButtonShadowRight.Image")));
            this.pbxButtonShadowRight.Location = new System.Drawing.Point(97, 0);
            this.pbxButtonShadowRight.Name = "pbxButtonShadowRight";
            this.pbxButtonShadowRight.Size = new System.Drawing.Size(4, 40);
            this.pbxButtonShadowRight.TabIndex = 5;
            this.pbxButtonShadowRight.TabStop = false;
            // 
            // ImageButton
            // 
            this.Controls.Add(this.pbxButtonShadowRight);
            this.Controls.Add(this.lblImageButton);
            this.Controls.Add(this.pbxButtonShadowBottom);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ImageButton";
            this.Size = new System.Drawing.Size(101, 45);
            this.ResumeLayout(false);

        }
		#endregion

        #region event handlers
        private void lblImageButton_Click(object sender, System.EventArgs e)
        {
            // Requires the parent to be a UIElementsBase whose working-set reference is the
            // IAppShell; any other parent makes the cast throw, and so does a null Parent.
            IAppShell appShell = (IAppShell)((UIElementsBase) this.Parent).WorkingSetReferenceAsObject; 
            // Chooses the message: e.g. ProviderFile "" with TaskXml set posts
            // CreateExecuteTaskMessage(TaskXml), while any provider file ignores TaskXml.
            if (this.ProviderFile.Length > 0)
            {
                appShell.LocalMessageBoard.PostMessage(
                        WorkflowUtilities.CreateExecuteTaskFromProviderMessage(this.ProviderFile, this.TaskID),
                        null, new Sage.Messaging.PostMessageReturnImpl());
            }
            else
            {
                appShell.LocalMessageBoard.PostMessage(
                        WorkflowUtilities.CreateExecuteTaskMessage(this.TaskXml),
                        null, new Sage.Messaging.PostMessageReturnImpl());
            }
        }

        /// <summary>
        /// The pressed look swaps the face and both shadow strips to their press variants.
        /// </summary>
        private void lblImageButton_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
        {
            lblImageButton.Image = _bmpButtonPressImage;
            pbxButtonShadowBottom.Image = _bmpButtonShadowPressBottomImage;
            pbxButtonShadowRight.Image = _bmpButtonShadowPressRightImage;
        }
        
        private void lblImageButton_MouseUp (object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The pointer is still over the label on release, so the hover face comes back
            // together with the normal shadows.
            lblImageButton.Image = _bmpButtonHoverImage;
            pbxButtonShadowBottom.Image = _bmpButtonShadowBottomImage;
            pbxButtonShadowRight.Image = _bmpButtonShadowRightImage;
        }

        private void lblImageButton_MouseEnter(object sender, System.EventArgs e)
        {
            lblImageButton.Image = _bmpButtonHoverImage;
            // The hand cursor is set on the whole control and stays set; leaving resets only the
            // face.
            this.Cursor = Cursors.Hand;
        }

        private void lblImageButton_MouseLeave(object sender, System.EventArgs e)
        {
            // Only the face is reset; the shadows were already restored by MouseUp.
            lblImageButton.Image = _bmpButtonImage;
        }

        private void ImageButton_Load(object sender, System.EventArgs e)
        {
            // assign images
            lblImageButton.Image = (this.Enabled) ? _bmpButtonImage : _bmpButtonDisableImage;
            // Shadows always start in their normal, unpressed images.
            pbxButtonShadowBottom.Image = _bmpButtonShadowBottomImage;
            pbxButtonShadowRight.Image = _bmpButtonShadowRightImage;
        
            // A disabled button hides both shadows, so only the disabled face is seen.
            pbxButtonShadowBottom.Visible = this.Enabled; 
            pbxButtonShadowRight.Visible = this.Enabled; 
        
		    // Control size is face plus shadow: for example, a 96x40 face with a 5-pixel-high
		    // bottom strip and a 4-pixel-wide right strip gives 100 wide by 45 high.
		    this.Height = _bmpButtonImage.Height + _bmpButtonShadowBottomImage.Height;
		    this.Width = _bmpButtonImage.Width + _bmpButtonShadowRightImage.Width;
		    
		    lblImageButton.Size = _bmpButtonImage.Size;
		    pbxButtonShadowBottom.Size = _bmpButtonShadowBottomImage.Size;
		    pbxButtonShadowRight.Size = _bmpButtonShadowRightImage.Size;
		    
		    // set image locations
            pbxButtonShadowRight.Left = lblImageButton.Width;
            // The strips sit flush against the face: the right one starts at the face width and
            // the bottom one at the face height.
            pbxButtonShadowBottom.Top = lblImageButton.Height;

            // check for custom tokens in the label and substitute the values if present
            lblImageButton.Text = GlobalUtilities.ReplaceCustomTokens(lblImageButton.Text);

        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Repeats the Load logic so run-time enabling or disabling updates the face and shadow
            // visibility; sizes are not recomputed.
            lblImageButton.Image = (this.Enabled) ? _bmpButtonImage : _bmpButtonDisableImage;
            pbxButtonShadowBottom.Visible = this.Enabled;
            pbxButtonShadowRight.Visible = this.Enabled;
        }

        #endregion

		protected Bitmap GetEmbeddedImage(string strImageName)
		{
            try
            {
	            Assembly oAssembly = Assembly.GetExecutingAssembly();
                // Names are prefixed with the fixed namespace and "Images.", so "SetupButton.gif"
                // resolves to "Sage.Windows.Forms.ELNETIA.WorkflowCenters.Images.SetupButton.gif"
                // in this assembly.
                Stream oImageStream = oAssembly.GetManifestResourceStream("Sage.Windows.Forms.ELNETIA.WorkflowCenters.Images." + strImageName);
                // A missing resource gives a null stream, the Bitmap constructor throws and
                // control reaches the catch below.
                Bitmap bmpImage = new Bitmap(oImageStream);
                return bmpImage;
            }
            catch (System.Exception ex)
            {
                // The failure is shown to the user and then rethrown, so the calling subclass
                // constructor fails as well.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                throw ex;
            }
  		}
	}
}
