using System.Windows.Forms;
using System.Drawing;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for SetupButton.
	/// </summary>
	public class SetupButton : ImageButton
	{
        private System.ComponentModel.IContainer components;
        
        public SetupButton() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Images are loaded after InitializeComponent so the base Load handler finds them;
            // Load then resizes the control to these images.
            _bmpButtonImage = GetEmbeddedImage("SetupButton.gif");
            _bmpButtonHoverImage = GetEmbeddedImage("SetupButton-Hover.gif");
            _bmpButtonPressImage = GetEmbeddedImage("SetupButton-Press.gif");
            _bmpButtonDisableImage = GetEmbeddedImage("SetupButton-Disabled.gif");
            _bmpButtonShadowPressBottomImage = GetEmbeddedImage("ButtonShadowPress-bottom.bmp");
            _bmpButtonShadowPressRightImage = GetEmbeddedImage("ButtonShadowPress-right.bmp");
            _bmpButtonShadowBottomImage = GetEmbeddedImage("ButtonShadow-bottom.bmp");
            _bmpButtonShadowRightImage = GetEmbeddedImage("ButtonShadow-right.bmp");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// lblImageButton
			// 
			this.lblImageButton.Name = "lblImageButton";
		    this.lblImageButton.Size = new System.Drawing.Size(98, 40);
			// 
			// SetupButton
			// 
			this.Name = "SetupButton";
            this.Size = new System.Drawing.Size(96, 40);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
