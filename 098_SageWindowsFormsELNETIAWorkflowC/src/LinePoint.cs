/*
 * Transparent 1x1 user control that marks one end of a connector line. It can place itself beside
 * an anchor control, centred on the chosen side and offset for button shadows. It draws a line
 * from its own location to the location of its NextPoint on a Graphics the caller supplies, so a
 * chain of points can form a polyline. Dash style and an optional arrow head are taken from its
 * properties when the pen is first built.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Drawing2D = System.Drawing.Drawing2D;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinePoint.
	/// </summary>
	public class LinePoint : System.Windows.Forms.UserControl
	{
        public enum AnchorSide
        {
            /// <summary>
            /// Side of AnchorControl the point is placed against; RIGHT is the default.
            /// </summary>
            TOP = 0, BOTTOM = 1, RIGHT = 2, LEFT = 3
        }

        private const string LINE_CATEGORY = "Line";
        /// <summary>
        /// Width of the drawn line in pixels.
        /// </summary>
        private const int PEN_WIDTH = 3;
        private const int ARROW_CAP_HEIGHT = 3;
        private const int ARROW_CAP_WIDTH = 3;
        // these are the default for the WorkflowCenters buttons.
        private const int WORKFLOW_HORIZONTAL_SHADOW_HEIGHT = 5; 
        /// <summary>
        /// Subtracted from the anchor's width before centring for TOP and BOTTOM, while the
        /// horizontal value is subtracted from its height for LEFT and RIGHT, so the point centres
        /// on the button face without its shadow.
        /// </summary>
        private const int WORKFLOW_VERTICAL_SHADOW_WIDTH = 2;

        /// <summary>
        /// Other end of the line; while it is null this point draws nothing.
        /// </summary>
        private LinePoint _nextPoint;
		private bool _bDashed = false;
        private bool _bArrowCap = false;
        /// <summary>
        /// Created lazily by the first DrawLine and kept until Dispose.
        /// </summary>
        private Pen _pen;
        private AnchorSide _anchorLocation = AnchorSide.RIGHT; 
        private Control _anchorControl;
        private int _nHorizontalShadowHeight = WORKFLOW_HORIZONTAL_SHADOW_HEIGHT;
        private int _nVerticalShadowWidth = WORKFLOW_VERTICAL_SHADOW_WIDTH;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LinePoint()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // A transparent back colour is accepted only after this style is enabled; assigning it
            // first would throw.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Replaces the grey back colour set in InitializeComponent.
            this.BackColor = System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) {components.Dispose();}
                // The cached pen belongs to this control and is released with it.
                if (_pen != null) { _pen.Dispose(); }
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = Color.FromArgb(158, 148, 151);
			this.ForeColor = Color.FromArgb(158, 148, 151);
			this.Name = "LinePoint";
			this.Size = new System.Drawing.Size(1, 1);
			this.Load += new System.EventHandler(this.LinePoint_Load);
		}
		#endregion

        #region properties

        [Description("The Name for the point control that represents the endpoint of the line that originates with this point"), Category(LINE_CATEGORY)]
        public LinePoint NextPoint
        {
            get
            {
                return _nextPoint;
            }
            set
            {
                _nextPoint = value;
            }
        }

        [Description("If true, line will be drawn dashed (default false)"), Category(LINE_CATEGORY)]
        public bool Dashed
        {
            get
            {
                return _bDashed;
            }
            set
            {
                _bDashed = value;
            }
        }

        [Description("If true, line will end with an ArrowCap (default false)"), Category(LINE_CATEGORY)]
        public bool ArrowCap
        {
            get
            {
                return _bArrowCap;
            }
            set
            {
                _bArrowCap = value;
            }
        }

        [Description("The control that the line for this LinePoint originates from, specify AnchorLocation as well when using this.")]
        [Category(LINE_CATEGORY)]
        [RefreshProperties(RefreshProperties.All)]
        public Control AnchorControl
        {
            get
            {
                return _anchorControl;
            }
            set
            {
                // Setting this alone does not move the point; the position is computed when
                // AnchorLocation is set, so assign AnchorControl first.
                _anchorControl = value;
            }
        }

        [Description("The location on the control that the line for this LinePoint originates from, specify AnchorLocation as well when using this.")]
        [Category(LINE_CATEGORY)]
        [RefreshProperties(RefreshProperties.All)]
        public AnchorSide AnchorLocation
        {
            get 
            {
                return _anchorLocation;
            }
            set
            {
                _anchorLocation = value;
                // With no anchor control the location is left as it is.
                if (_anchorControl != null) {_CaculateLocation();}
            }
        }

        [Description("The offset used for calculating the vertical location of the anchored point. Defaults to 5 (reason: WorkflowCenters buttons).")]
        [Category(LINE_CATEGORY)]
        [RefreshProperties(RefreshProperties.All)]
        public int HorizontalShadowHeight
        {
            get
            {
                return _nHorizontalShadowHeight;
            }
            set
            {
                // Changing this does not move the point until AnchorLocation is set again; the
                // same holds for VerticalShadowWidth.
                _nHorizontalShadowHeight = value;
            }
        }

        [Description("The offset used for calculating the horizontal location of the anchored point. Defaults to 2 (reason: WorflowCenters buttons).")]
        [Category(LINE_CATEGORY)]
        [RefreshProperties(RefreshProperties.All)]
        public int VerticalShadowWidth
        {
            get
            {
                return _nVerticalShadowWidth;
            }
            set
            {
                _nVerticalShadowWidth = value;
            }
        }
        #endregion properties

        #region public methods
        public void DrawLine(Graphics graphics)
        {
            if (_nextPoint != null)
            {
                _CreatePen();
                // Locations are relative to each point's parent, so the line lands on the points
                // only when both share the parent whose Graphics is passed in.
                graphics.DrawLine(_pen, this.Location, this.NextPoint.Location);
            }
        }
        #endregion public methods

        #region private methods
        private void LinePoint_Load(object sender, System.EventArgs e)
        {

        }

        private void _CreatePen()
        {
            // Built once, so Dashed and ArrowCap are read only here, and later changes to them do
            // not alter an existing pen.
            if (_pen == null ) 
            { 
                _pen = new Pen(Color.FromArgb(158, 148, 141), 1f);
                _pen.Width = PEN_WIDTH;
                _pen.DashStyle = ((Dashed) ? System.Drawing.Drawing2D.DashStyle.Dash : System.Drawing.Drawing2D.DashStyle.Solid);
                if (ArrowCap)
                {
                    // Filled arrow head 3 wide and 3 high, drawn at the line's end, which is
                    // NextPoint's location.
                    Drawing2D.AdjustableArrowCap newArrowCap = new Drawing2D.AdjustableArrowCap(ARROW_CAP_WIDTH, ARROW_CAP_HEIGHT, true);
                    _pen.CustomEndCap = newArrowCap;
                }
            }
        }

        private void _CaculateLocation()
        {
            // Worked example: an anchor at (10, 20) sized 100x45 with default offsets gives RIGHT
            // (111, 40) from 10+100+1 and 20+(45-5)/2, and TOP (59, 19) from 10+(100-2)/2 and
            // 20-1; the division truncates.
            switch (AnchorLocation)
            {
                case AnchorSide.TOP :
                    // The one-pixel step places the point just outside the anchor's edge rather
                    // than on it.
                    this.Location = new System.Drawing.Point(AnchorControl.Location.X + (AnchorControl.Size.Width - VerticalShadowWidth) / 2, AnchorControl.Location.Y - 1);
                    break;

                case AnchorSide.BOTTOM :
                    this.Location = new System.Drawing.Point(AnchorControl.Location.X + (AnchorControl.Size.Width - VerticalShadowWidth) / 2, AnchorControl.Location.Y + AnchorControl.Size.Height + 1);
                    break;

                case AnchorSide.RIGHT :
                    this.Location = new System.Drawing.Point(AnchorControl.Location.X + AnchorControl.Size.Width + 1, AnchorControl.Location.Y + (AnchorControl.Size.Height - HorizontalShadowHeight) / 2);
                    break;

                case AnchorSide.LEFT :
                    this.Location = new System.Drawing.Point(AnchorControl.Location.X - 1, AnchorControl.Location.Y + (AnchorControl.Size.Height - HorizontalShadowHeight) / 2);
                    break;
            }
        }
        #endregion
	}
}
