using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CommonLayoutControls
{
    /// <summary>
    /// Contract for a window's layout regions. Each Show flag controls whether a region is
    /// displayed, separately from whether a control is assigned to it. Setting ContentAreaControl
    /// and NavigationBarControl together breaks the documented exclusivity between them.
    /// ImageAreaControl is write-only and takes any Control, whereas the other regions need a
    /// UserControl. Several flags, such as ShowApplicationHeaderBar, ShowStatusBarArea and
    /// ShowNavigationImageArea, have no matching control property here.
    /// </summary>
    public interface ILayoutControl
    {
        /// <summary>
        /// A User Control that provides the content and layout for the main content area of a window.
        /// The ContentAreaControl and the NavigationBarControl are mutually exclusive.
        /// </summary> 
        UserControl ContentAreaControl { get; set; }
        /// <summary>
        /// A User Control that provides the navigation links within a window. Usually represented within a ribbon control.
        /// The ContentAreaControl and the NavigationBarControl are mutually exclusive.
        /// </summary> 
        UserControl NavigationBarControl { get; set; }
        /// <summary>
        /// A User Control that allows for an optional area of content that is available to the right of the ContentAreaControl.
        /// </summary>
        UserControl FrameControlAreaControl { get; set; }
        /// <summary>
        /// A User Control that allows for the ability to specify an image that can be seen within the ImageArea area.
        /// </summary>
        Control ImageAreaControl { set; }
        /// <summary>
        /// A User Control that allows for optional content.
        /// </summary>
        UserControl ContentDescriptionAreaControl { get; set; }
        /// <summary>
        /// A User Control that allows for optional content.
        /// </summary>
        UserControl HeaderAreaControl { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the ApplicationHeaderBar.
        /// </summary>
        Boolean ShowApplicationHeaderBar { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the Navigation ribbon.
        /// </summary>
        Boolean ShowNavigationBar { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the ImageArea.
        /// </summary>
        Boolean ShowImageArea { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the FrameControl.
        /// </summary>
        Boolean ShowFrameControlArea { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the Navigation ImageArea.
        /// </summary>
        Boolean ShowNavigationImageArea { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the StatusBar area.
        /// </summary>
        Boolean ShowStatusBarArea { get; set; }

        /// <summary>
        /// A flag that indicates whether or not to show the ContentDescriptionArea.
        /// </summary>
        Boolean ShowContentDescriptionArea { get; set; }
    }
}
