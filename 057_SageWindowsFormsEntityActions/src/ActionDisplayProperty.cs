#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	/// <summary>
	/// A list of property bags that define various things about the displayed Actions
	/// </summary>
	#region Class ActionDisplayProperty
	public class ActionDisplayProperty
	{

		/// <summary>
		/// Holds one display entry for an action; every property is a plain field with no
		/// validation, so the reader fills them from a metadata row and unset optional values stay
		/// at their defaults (null strings, false flags, Keys.None, order 0).
		/// </summary>
		public ActionDisplayProperty()
		{
		}

		#region DisplayMethodType
		/// <summary>
		/// Decides which menu, toolbar or context menu list this entry falls into when actions are
		/// sorted per type.
		/// </summary>
		private DisplayMethodType _DisplayMethodType;
		/// <summary>
		/// Specified whether the handler is a drop downmenu, toolbar,
		/// context menu option or something
		/// </summary>
		public DisplayMethodType DisplayMethodType
		{
			get
			{
				return _DisplayMethodType;
			}
			set
			{
				_DisplayMethodType = value;
			}
		}

		#endregion


		#region AddSeparator
		private bool _bAddSeparator;
		/// <summary>
		/// Should a separator be added in the menu?
		/// </summary>
		public bool AddSeparator
		{
			get
			{
				return _bAddSeparator;
			}
			set
			{
				_bAddSeparator = value;
			}
		}
		#endregion

		#region ParentGroup
		/// <summary>
		/// Stored under the ParentName metadata column; left null when that column is null.
		/// </summary>
		private string _ParentName;
		/// <summary>
		/// The drop down menu being added to
		/// </summary>
		public string ParentGroup
		{
			get
			{
				return _ParentName;
			}
			set
			{
				_ParentName = value;
			}
		}
		#endregion

		#region ToolTipBody
		private string _ToolTipBody;
		/// <summary>
		/// Body portion of the tooltip
		/// </summary>
		public string ToolTipBody
		{
			get
			{
				return _ToolTipBody;
			}
			set
			{
				_ToolTipBody = value;
			}
		}
		#endregion

		#region ToolTipHeader
		/// <summary>
		/// When a shortcut key is also shown, the reader appends it in brackets here, so this may
		/// differ from the raw metadata text.
		/// </summary>
		private string _ToolTipHeader;
		/// <summary>
		/// Header portion of the tooltip.  This comes
		/// 1st on the rendered tooltip
		/// </summary>
		public string ToolTipHeader
		{
			get
			{
				return _ToolTipHeader;
			}
			set
			{
				_ToolTipHeader = value;
			}
		}
		#endregion

		#region ToolTipFooter
		private string _ToolTipFooter;
		/// <summary>
		/// The footer portion of the tooltip
		/// </summary>
		public string ToolTipFooter
		{
			get
			{
				return _ToolTipFooter;
			}
			set
			{
				_ToolTipFooter = value;
			}
		}
		#endregion

		#region Text
		private string _Text;
		/// <summary>
		/// The display text of the action
		/// </summary>
		public string DisplayText
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
			}
		}
		#endregion

		#region Action Name
		private string _Name;
		/// <summary>
		/// The name of the action
		/// </summary>
		public string ActionName
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}
		#endregion

		#region Shortcut Key
		/// <summary>
		/// May combine several Keys flags, e.g. "Control_D" becomes Keys.Control | Keys.D.
		/// </summary>
		private Keys _KeyCode;
		/// <summary>
		/// The shortcut key (if any) to use for the action
		/// </summary>
		public Keys ShortcutKey
		{
			get
			{
				return _KeyCode;
			}
			set
			{
				_KeyCode = value;
			}
		}
		#endregion

		#region Action Image
		private System.Drawing.Image _image;
		/// <summary>
		/// The Image reference for the action
		/// </summary>
		public Image ActionImage
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}
		#endregion

		#region ShowToolTip
		private bool _ShowToolTip;
		/// <summary>
		/// Flag that determines if the tooltip should be displayed
		/// </summary>
		public bool ShowToolTip
		{
			get
			{
				return _ShowToolTip;
			}
			set
			{
				_ShowToolTip = value;
			}
		}
		#endregion

		#region ShowIcon
		private bool _ShowIcon;
		/// <summary>
		/// Flag that determines if the icon should be displayed
		/// </summary>
		public bool ShowIcon
		{
			get
			{
				return _ShowIcon;
			}
			set
			{
				_ShowIcon = value;
			}
		}
		#endregion

		#region ShowText
		private bool _ShowText;
		/// <summary>
		/// Flag that determines if the text should be displayed
		/// </summary>
		public bool ShowText
		{
			get
			{
				return _ShowText;
			}
			set
			{
				_ShowText = value;
			}
		}
		#endregion

		#region ShowAccelerator
		private bool _ShowAccelerator;
		/// <summary>
		/// Flag that determines if the accelerator key should be displayed
		/// </summary>
		public bool ShowAccelerator
		{
			get
			{
				return _ShowAccelerator;
			}
			set
			{
				_ShowAccelerator = value;
			}
		}
		#endregion

		#region Placement Order
		/// <summary>
		/// Used as the dictionary key when sorting actions per display type, so two entries of the
		/// same type must not share a value.
		/// </summary>
		private int _Order;
		/// <summary>
		/// The placement in the menu or toolbar that the option should show up
		/// </summary>
		public int Order
		{
			get
			{
				return _Order;
			}
			set
			{
				_Order = value;
			}
		}
		#endregion
	}
	#endregion
}
