using System;
using System.Runtime.InteropServices;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// Abstract base class for design info.
    /// </summary>
    [ComVisible(false)]
    internal class DesignInfoBase : IDesignInfo
    {
        design_dir_def _design;
        protected DesignInfoBase()
        {
        }

        protected DesignInfoBase(design_dir_def design)
        {
            _design = design;
        }

        #region IDesignInfo Members

        /// <summary>
        /// Gets the menu title.
        /// </summary>
        public string Title
        {
            get
            {
                // The fixed-width char field is trimmed, so the merge and Find compare titles
                // without padding.
                string d_title = new string(_design.title).Trim();
                return d_title ;
            }
        }

        /// <summary>
        /// Gets the sub menu text.
        /// </summary>
        public string SubMenu
        {
            get
            {
                string d_sub = new string(_design.sub_menu).Trim();
                return d_sub;
            }
        }

        /// <summary>
        /// Gets the bitmap text.
        /// </summary>
        public string  BitmapText
        {
            get
            {
                return new string(_design.bitmap_text).Trim();
            }
        }

        /// <summary>
        /// Gets the report type.
        /// </summary>
        public int ReportType
        {
            get
            {
                return _design.report_type;
            }
        }

        /// <summary>
        /// Gets the report path name.
        /// </summary>
        public virtual string ReportPath
        {
            get
            {
                // Inquiry designs have no report path, so this base value is an empty string;
                // MnuDesignInfo overrides it.
                return String.Empty;
            }
        }

        /// <summary>
        /// Position of accelerator key in sub menu string
        /// </summary>
        public int SubMenuAcceleratorPosition
        {
            get
            {
                return _design.sub_accel_pos;
            }
        }

        /// <summary>
        /// Position of accelerator key in title string
        /// </summary>
        public int TitleAcceleratorPosition
        {
            get
            {
                return _design.accel_pos;
            }
        }
        #endregion
    }
}
