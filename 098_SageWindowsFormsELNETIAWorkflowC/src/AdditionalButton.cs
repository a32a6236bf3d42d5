using System.Windows.Forms;
using System.Drawing;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for AdditionalButton.
	/// </summary>
	public class AdditionalButton : ImageButton
	{
        private System.ComponentModel.IContainer components;
        
        public AdditionalButton() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		    // Images are loaded after InitializeComponent so the base Load handler finds them; a
		    // missing resource shows a message and throws from the constructor.
		    _bmpButtonImage = GetEmbeddedImage("AdditionalButton.gif");
		    _bmpButtonHoverImage = GetEmbeddedImage("AdditionalButton-Hover.gif");
		    _bmpButtonPressImage = GetEmbeddedImage("AdditionalButton-Press.gif");
		    _bmpButtonDisableImage = GetEmbeddedImage("AdditionalButton-Disabled.gif");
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
			// 
			// AdditionalButton
			// 
			this.Name = "AdditionalButton";
		    this.Size = new System.Drawing.Size(96, 40);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
