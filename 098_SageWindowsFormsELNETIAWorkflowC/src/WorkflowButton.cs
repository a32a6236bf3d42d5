using System.Windows.Forms;
using System.Drawing;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for WorkflowButton.
	/// </summary>
	public class WorkflowButton : ImageButton
	{
        private System.ComponentModel.IContainer components;
        
        public WorkflowButton() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _bmpButtonImage = GetEmbeddedImage("WorkflowButton.gif");
            _bmpButtonHoverImage = GetEmbeddedImage("WorkflowButton-Hover.gif");
            _bmpButtonPressImage = GetEmbeddedImage("WorkflowButton-Press.gif");
            _bmpButtonDisableImage = GetEmbeddedImage("WorkflowButton-Disabled.gif");
            _bmpButtonShadowPressBottomImage = GetEmbeddedImage("ButtonShadowPress-bottom.bmp"); // reuse image
            // The right shadow images are workflow specific, so the right shadow width used in
            // Load comes from these files.
            _bmpButtonShadowPressRightImage = GetEmbeddedImage("WorkflowButtonShadowPress-right.bmp");
            _bmpButtonShadowBottomImage = GetEmbeddedImage("ButtonShadow-bottom.bmp"); // reuse image
            _bmpButtonShadowRightImage = GetEmbeddedImage("WorkflowButtonShadow-right.bmp");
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
			// WorkflowButton
			// 
			this.Name = "WorkflowButton";
            this.Size = new System.Drawing.Size(96, 52);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
