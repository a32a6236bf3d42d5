namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using Syncfusion.Windows.Forms.Tools;
	using Sage.Formatting;

	/// <summary>
	/// A class that holds the steps for a Wizard Control.
	/// </summary>
	[DesignTimeVisible( false )]
	[ToolboxItem( false )]
	public sealed class WizardNavigationBar : System.Windows.Forms.UserControl
	{
		#region Member Variables

		private System.Windows.Forms.Panel pnlTopBuffer;	
		private System.Windows.Forms.Panel pnlLeftBuffer;
		private System.Windows.Forms.Panel pnlLinksHost;
		private Syncfusion.Windows.Forms.Tools.TreeViewAdv trvNavigationLinks;

		private int _iCurrentSelectedNode;

	    private IStringFormatter _oStringFormatter;

		private NavigationLinkCollection _lstNavigationLinks;

		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.Panel pnlBottomBuffer;
		private System.Windows.Forms.Panel pnlRightBuffer;
		private System.ComponentModel.IContainer components;

		private int _nLinkWidth;

		//error message constants
		private const string PANEL_CONDITION_FAILED_ERR = 
			"A Panel type of object is expected, condition failed.";

		//width of link buffer
		private const int LINK_TEXT_WIDTH = 20;

		//width of sub link buffer
		private const int SUB_LINK_TEXT_WIDTH = 17;

		//constants used for positioning the next and previous buttons and labels
		private const int LINK_POSITION_OFFSET = 14;

		//constants used for positioning the sub link
		private const int SUB_LINK_POSITION_OFFSET = 4;

		//constants used for height of list box (allow for wide chars and offset)
		private const int LINK_HEIGHT = 16;

		private System.Windows.Forms.Label lblSteps;

		//x position of sub link when hosted in a button (during active mode)
		private const int SUB_LINK_X_POS = 9;

		#endregion

		#region Constructor
		/// <summary>
		/// InitializeComponent must run first, since it creates pnlLinksHost whose designer width
		/// is captured here.
		/// </summary>
		public WizardNavigationBar()
			: base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this._nLinkWidth = pnlLinksHost.Width;
		}

		#endregion

		#region Events
		/// <summary>
		/// Event fires when the navigation bar has been clicked on.
		/// </summary>
		public event WizardNavigationBarEventHandler LinkClicked;
		#endregion

		#region Properties
		/// <summary>
		/// Gets and sets the navigation steps stored in 
		/// a CollectionBase of NavigationLink objects.
		/// </summary>
		public NavigationLinkCollection NavigationLinks
		{
			get
			{
				return this._lstNavigationLinks;
			}
			
			set
			{
				// Handlers stay subscribed on any collection replaced here, because only Dispose
				// unregisters them and it uses whatever collection is current at that time.
				this._lstNavigationLinks = value;

				//refresh the event registration
				this.RegisterUnregisterNavigationObjectEvents(true);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Generates a tree of lay elements based on the links
		/// supplied to the object using the NavigationLinks collection
		/// </summary>
		public void CreateNavigationTree() 
		{
			// With no collection assigned this returns without touching the tree; nodes already
			// present are kept, and a second call appends a duplicate set.
			if (this.NavigationLinks == null) 
				return;

			TreeNodeAdv treeNode;

			int nLinkCount = this.NavigationLinks.Count;
			NavigationLink navigationLink;

			bool bCurrentSubLink = false;
			string sParentLink = string.Empty;

			for(int i =0; i < nLinkCount; i++) 
			{
				navigationLink = this.NavigationLinks[i];
				// A new top-level node is made for every plain link, and for a sub-level link only
				// when its parent text differs from the group just built. Sub-level links that
				// share a parent but are not adjacent therefore get a second parent node listing
				// the whole group again.
				if ((!bCurrentSubLink)
					|| (!navigationLink.SubLevelElement)
					|| (sParentLink != navigationLink.ParentLinkText))
				{
					bCurrentSubLink = false;

					sParentLink = navigationLink.ParentLinkText;
					
					//generate a node for the new link
					treeNode = new TreeNodeAdv();

					//Add the node to the navigation control
					this.trvNavigationLinks.Nodes.Add(treeNode);

					//expand the link
					if(navigationLink.SubLevelElement) 
					{
						//the link has sub links, generate them
						this.GenerateSubLinks(sParentLink, treeNode);
						// The parent node keeps a null Tag. Code that casts Tag to int relies on a
						// try/catch or on checking HasChildren first.
						treeNode.Text = StringFormatHelper.ReplaceCustomTokens(navigationLink.ParentLinkText, _oStringFormatter);

						bCurrentSubLink = true;
					}
					else
					{
						//set the text
						treeNode.Text = StringFormatHelper.ReplaceCustomTokens(navigationLink.LinkText, _oStringFormatter);

						//store the index for quick access
						treeNode.Tag = i;
					}

					treeNode.CollapseAll();
				}
			}
		}
 
		/// <summary>
		/// Sets the wizard navigation bar to show the new link properties as active.
		/// </summary>
		/// <param name="nNewLinkIndex">New link to set as active.</param>
		public void SetActiveLink(int nNewLinkIndex) 
		{
			// Stored before the tree is updated so that hover and reset leave this index in its
			// active color.
			_iCurrentSelectedNode = nNewLinkIndex;

			this.trvNavigationLinks.CollapseAll();

			foreach(TreeNodeAdv treeNode in this.trvNavigationLinks.Nodes)
			{
				{
					if (treeNode.HasChildren)
					{
						bool bFoundSubNode = false;

						// Parent nodes always get image 0, whether or not one of their children is
						// active.
						treeNode.LeftImageIndices = new int[]{0};

						foreach(TreeNodeAdv subNode in treeNode.Nodes)
						{
							// Only the last child's result matters for expansion, but each child
							// is checked in turn, so the parent expands as soon as the active
							// child is reached.
							bFoundSubNode = this.ChangeLinkAppearance(subNode, nNewLinkIndex);

							if (bFoundSubNode && !treeNode.Expanded)
								treeNode.Expand();
						}
					}
					else
					{
						this.ChangeLinkAppearance(treeNode, nNewLinkIndex);
					}
				}
			
			}
		}

		public void SetCustomTokenReplacer(IStringFormatter oStringFormatter)
		{
			this._oStringFormatter = oStringFormatter;
		}
	
		/// <summary>
		/// Builds a sub node structure for the parent link text parameter
		/// </summary>
		/// <param name="sParentLink">String for parent link our sub link text will track</param>
		/// <param name="trvNode">The node to append the sub links to</param>
		private void GenerateSubLinks(string sParentLink, TreeNodeAdv trvNode) 
		{
			NavigationLink navigationLink;

			int nLinkCount = this.NavigationLinks.Count;
			TreeNodeAdv subNode;

			// The whole collection is scanned, so every sub-level link with this parent text is
			// gathered, including ones that are not adjacent.
			for(int i = 0; i < nLinkCount; i++) 
			{
				navigationLink = this.NavigationLinks[i];

				if(navigationLink.ParentLinkText == sParentLink && navigationLink.SubLevelElement) 
				{
					subNode = new TreeNodeAdv(
						StringFormatHelper.ReplaceCustomTokens(navigationLink.LinkText, _oStringFormatter));

					trvNode.Nodes.Add(subNode);

					//store the index so we can compare quickly later on
					subNode.Tag = i;
				}
			}
		}

		/// <summary>
		/// Hides the popup control if it is visible.
		/// </summary>
		private void HidePopup()
		{
			try
			{
				// Each link in the chain is checked because the popup host can be absent or
				// already closed. Any exception from hiding it is swallowed.
				if((this.trvNavigationLinks != null) &&
					(this.trvNavigationLinks.ToolTipControl != null) &&
					(this.trvNavigationLinks.ToolTipControl.PopupHost != null) &&
					(this.trvNavigationLinks.ToolTipControl.PopupHost.IsShowing()))
					this.trvNavigationLinks.ToolTipControl.PopupHost.HidePopup();

			} catch {}
		}

		/// <summary>
		/// Unregister / register the events on any NavigationObjects which may exist within this.NavigationLinks
		/// </summary>
		/// <param name="bRegister"></param>
		private void RegisterUnregisterNavigationObjectEvents(bool bRegister)
		{

			if (this.NavigationLinks != null)
			{
				// Delegates built from the same method compare equal, so the -= calls remove what
				// the += calls added. Registering twice on one collection doubles the handlers.
				for (int i=0; i<this.NavigationLinks.Count; i++)
				{
					if (bRegister)
					{
						this.NavigationLinks[i].LinkStatusChanged += new NavigationLinkStatusEventHandler(OnLinkStatusChanged);
						// The same handler serves both events, so a text change also reapplies the
						// enabled state and a status change also refreshes the text.
						this.NavigationLinks[i].LinkTextChanged += new NavigationLinkTextChangedEventHandler(OnLinkStatusChanged);
					}
					else
					{
						this.NavigationLinks[i].LinkStatusChanged -= new NavigationLinkStatusEventHandler(OnLinkStatusChanged);
						this.NavigationLinks[i].LinkTextChanged -= new NavigationLinkTextChangedEventHandler(OnLinkStatusChanged);
					}

				}
			}

		}

		/// <summary>
		/// Utility function to change the link text based on a node index.
		/// Returns true if the link ia sub link.
		/// </summary>
		/// <param name="trvNode">The node item we wish to change the property of</param>
		/// <param name="nNewLinkIndex">The index to identify the node to change</param>
		private bool ChangeLinkAppearance(TreeNodeAdv trvNode, int nNewLinkIndex) 
		{
			try 
			{
				// A node with a null Tag (a parent) throws here; the catch makes that return false
				// with its color left as it was.
				int nNodeIndex = (int)trvNode.Tag;

				if(nNodeIndex == nNewLinkIndex) 
				{
					// Active colour is RGB 39,104,163; inactive is 82,77,73, and hover uses
					// 127,163,0.
					trvNode.TextColor = Color.FromArgb(39,104,163);
					trvNode.Expand();
					trvNode.LeftImageIndices = new int[]{1};
					return true;
				}
				else
				{
					trvNode.TextColor = Color.FromArgb(82,77,73);
					trvNode.LeftImageIndices = new int[]{0};
				}
			} catch {}

			return false;
		}

		/// <summary>
		/// Resets the color of the links unless index corresponds to an active link.
		/// </summary>
		private void ResetLinkColor()
		{
			try
			{
				foreach(TreeNodeAdv trvNode in this.trvNavigationLinks.Nodes) 
				{
					if (trvNode.HasChildren) 
					{
						trvNode.TextColor = Color.FromArgb(82,77,73);
						
						foreach(TreeNodeAdv trvSubNode in trvNode.Nodes)
						{
							// The active link keeps its highlight while everything else drops back
							// to the inactive colour.
							if(_iCurrentSelectedNode != (int)trvSubNode.Tag) 
							{
							 
								trvSubNode.TextColor = Color.FromArgb(82,77,73);
							}
						}
					}	
					else 
					{
						if(_iCurrentSelectedNode != (int)trvNode.Tag) 
						{
							trvNode.TextColor = Color.FromArgb(82,77,73);
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Fires when the user clicks on a navigation link and confirms the link object.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLinkClicked(object sender, EventArgs e)
		{
			TreeViewAdv trvSender = (sender as TreeViewAdv);

			//only work with links if the user did in fact originate the event
			if(trvSender != null) 
			{
				// The node is found from the last mouse position, not from the selection, so a
				// click on empty space gives null and reports -1.
				TreeNodeAdv trvNode = this.trvNavigationLinks.PointToNode(this.trvNavigationLinks.LastMousePositionToClient());

				//put a notification here for the link index
				if(trvNode != null && trvNode.Enabled) 
				{
					if(this.LinkClicked != null) 
					{
						int nLinkIndex = 0;
	
					
						//sub node clickability is determined by the parent label
						//if you click on the parent you assume the action of the first child node
						if(trvNode.HasChildren)
						{
							// A collapsed parent acts as its first enabled child. If no child is
							// enabled, nothing is raised.
							if(!trvNode.Expanded) 
							{
								foreach(TreeNodeAdv trvSubNode in trvNode.Nodes)
								{
									if(trvSubNode.Enabled) 
									{
										nLinkIndex = (int)trvSubNode.Tag;
										this.LinkClicked(nLinkIndex);
										return;
									}
								}
							}
							else 
							{
								// Clicking an expanded parent reports -1, meaning no step.
								this.LinkClicked(-1);
								return;
							}
						}
						else 
						{
							//the item clicked on is a regular old sub node
							nLinkIndex = (int)trvNode.Tag;
							this.LinkClicked(nLinkIndex);
							return;
						}
					}			
				} 
				else if(this.LinkClicked != null)
				{
					this.LinkClicked(-1);
				}
			}
		}
	
		/// <summary>
		/// Fires when the user hovers the navigation bar with the mouse.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseHover(object sender, EventArgs e)
		{
			//reset the link colors
			ResetLinkColor();
		
			//get the item that the mouse is hovering over.
			TreeNodeAdv trvNode = this.trvNavigationLinks.PointToNode(this.trvNavigationLinks.LastMousePositionToClient());

			bool bCurrentSelected = false;
			//current selected link should not be hot tracked
			try
			{
				// Tag is null on parent nodes and trvNode itself may be null; both throw here and
				// leave bCurrentSelected false.
				bCurrentSelected = (this._iCurrentSelectedNode == (int)trvNode.Tag);
			}
			catch 
			{
				//item is the parent
			}
		
				if (trvNode != null && trvNode.Enabled && !bCurrentSelected) 
				{
					// The tooltip is hidden only when it belongs to some other node, which avoids
					// flicker on the node under the mouse.
					if (trvNode.Text != this.trvNavigationLinks.ToolTipControl.Text)
						HidePopup();

					//when we're in this context we know the mouse is over a link
					trvNode.TextColor = Color.FromArgb(127,163,0);
				
					this.trvNavigationLinks.Cursor = Cursors.Hand;
				} 
				else 
				{
					this.trvNavigationLinks.Cursor = Cursors.Default;
				}
		}

		/// <summary>
		/// Fires when the user hovers the mouse away from the navigation bar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseLeave(object sender, EventArgs e)
		{
			//as soon as the mouse leaves the navigation bar we want it to return
			//to its regular color
			this.ResetLinkColor();
		}

		/// <summary>
		/// Fires when the popup of any explanation code is displayed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPopup(object sender, EventArgs e)
		{

			Point pt = this.trvNavigationLinks.ToolTipControl.PopupHost.Location;
			
			//Nudge the popup down 19 pixels to make things look better
			this.trvNavigationLinks.ToolTipControl.PopupHost.Location = new Point(pt.X, pt.Y + 19);
		}

		private void OnBuffer_MouseHover(object sender, EventArgs e)
		{
			HidePopup();
		}

		private void OnBuffer_MouseLeave(object sender, EventArgs e)
		{
			HidePopup();
		}

		private void OnVisibleChanged(object sender, EventArgs e)
		{
			if (!this.trvNavigationLinks.Visible)
				HidePopup();
		}

		/// <summary>
		/// Fires when a NavigationLink in our navigationpbject collection has it LinkEnabled property change
		/// We need to reenable the corresponding tree node if it exists.
		/// </summary>
		/// <param name="sender"></param>
		private void OnLinkStatusChanged(object sender)
		{
			NavigationLink objLink = sender as NavigationLink;

			if  (objLink == null)
				return;

			// If pnlLinksHost holds no controls, the change is ignored.
			int nLinkCount = this.pnlLinksHost.Controls.Count;

			if  (nLinkCount <= 0)
				return;

			// IndexOf gives the same index stored in the node Tags. It is -1 for a link not in the
			// collection, and then no node matches.
			int nLinkIndex = this.NavigationLinks.IndexOf(objLink);
			bool bLinkEnabled = objLink.LinkEnabled;

			foreach (TreeNodeAdv trvNode in this.trvNavigationLinks.Nodes)
			{
				if (trvNode.HasChildren) 
				{
					
					foreach(TreeNodeAdv trvSubNode in trvNode.Nodes)
					{
						// Sub nodes are checked before their parent's own Tag, which avoids
						// casting a null Tag.
						if((int)trvSubNode.Tag == nLinkIndex)
						{
							trvSubNode.Enabled = bLinkEnabled;
							trvSubNode.Text = StringFormatHelper.ReplaceCustomTokens(objLink.LinkText, _oStringFormatter);
							return;
						}
					}
				}
				else 
				{
					if((int)trvNode.Tag == nLinkIndex)
					{
						trvNode.Enabled = bLinkEnabled;
						trvNode.Text = StringFormatHelper.ReplaceCustomTokens(objLink.LinkText, _oStringFormatter);
						return;
					}
				}
			}
		}

		#endregion

		#region Component Designer
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Handlers are removed before disposal so that the links do not keep calling into
				// this disposed control.
				RegisterUnregisterNavigationObjectEvents(false);

				HidePopup();

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		/// 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardNavigationBar));
			this.pnlTopBuffer = new System.Windows.Forms.Panel();
			this.pnlLeftBuffer = new System.Windows.Forms.Panel();
			this.pnlLinksHost = new System.Windows.Forms.Panel();
			this.trvNavigationLinks = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.pnlBottomBuffer = new System.Windows.Forms.Panel();
			this.pnlRightBuffer = new System.Windows.Forms.Panel();
			this.lblSteps = new System.Windows.Forms.Label();
			this.pnlTopBuffer.SuspendLayout();
			this.pnlLinksHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trvNavigationLinks)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlTopBuffer
			// 
			this.pnlTopBuffer.BackColor = System.Drawing.Color.Transparent;
			this.pnlTopBuffer.Controls.Add(this.lblSteps);
			this.pnlTopBuffer.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTopBuffer.Location = new System.Drawing.Point(0, 0);
			this.pnlTopBuffer.Name = "pnlTopBuffer";
			this.pnlTopBuffer.Size = new System.Drawing.Size(264, 56);
			this.pnlTopBuffer.TabIndex = 1;
			this.pnlTopBuffer.MouseHover += new System.EventHandler(this.OnBuffer_MouseHover);
			this.pnlTopBuffer.MouseLeave += new System.EventHandler(this.OnBuffer_MouseLeave);
			// 
			// pnlLeftBuffer
			// 
			this.pnlLeftBuffer.BackColor = System.Drawing.Color.Transparent;
			this.pnlLeftBuffer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftBuffer.Location = new System.Drawing.Point(0, 56);
			this.pnlLeftBuffer.Name = "pnlLeftBuffer";
			this.pnlLeftBuffer.Size = new System.Drawing.Size(17, 344);
			this.pnlLeftBuffer.TabIndex = 2;
			this.pnlLeftBuffer.MouseHover += new System.EventHandler(this.OnBuffer_MouseHover);
			this.pnlLeftBuffer.MouseLeave += new System.EventHandler(this.OnBuffer_MouseLeave);
			// 
			// pnlLinksHost
			// 
			this.pnlLinksHost.BackColor = System.Drawing.Color.Transparent;
			this.pnlLinksHost.Controls.Add(this.trvNavigationLinks);
			this.pnlLinksHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlLinksHost.Location = new System.Drawing.Point(17, 56);
			this.pnlLinksHost.Name = "pnlLinksHost";
			this.pnlLinksHost.Size = new System.Drawing.Size(231, 336);
			this.pnlLinksHost.TabIndex = 3;
			// 
			// trvNavigationLinks
			// 
			this.trvNavigationLinks.AllowDrop = true;
			this.trvNavigationLinks.AllowKeyboardSearch = false;
			this.trvNavigationLinks.AllowMouseBasedSelection = true;
			this.trvNavigationLinks.BackColor = System.Drawing.Color.Transparent;
			this.trvNavigationLinks.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			treeNodeAdvStyleInfo1.ShowPlusMinus = false;
			this.trvNavigationLinks.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
																												   new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
			this.trvNavigationLinks.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
			this.trvNavigationLinks.BorderColor = System.Drawing.Color.Transparent;
			this.trvNavigationLinks.BorderSingle = System.Windows.Forms.ButtonBorderStyle.None;
			this.trvNavigationLinks.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.trvNavigationLinks.Cursor = System.Windows.Forms.Cursors.Default;
			this.trvNavigationLinks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvNavigationLinks.EnableIntelliMouse = true;
			this.trvNavigationLinks.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.trvNavigationLinks.FullRowSelect = true;
			this.trvNavigationLinks.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
			this.trvNavigationLinks.HelpTextControl.Border3DStyle = System.Windows.Forms.Border3DStyle.Sunken;
			this.trvNavigationLinks.HelpTextControl.BorderSingle = System.Windows.Forms.ButtonBorderStyle.Solid;
			this.trvNavigationLinks.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trvNavigationLinks.HelpTextControl.IgnoreKeys = true;
			this.trvNavigationLinks.HelpTextControl.Location = new System.Drawing.Point(732, 0);
			this.trvNavigationLinks.HelpTextControl.Name = "helpText";
			this.trvNavigationLinks.HelpTextControl.RestrictWidth = 0;
			this.trvNavigationLinks.HelpTextControl.Size = new System.Drawing.Size(50, 17);
			this.trvNavigationLinks.HelpTextControl.TabIndex = 0;
			this.trvNavigationLinks.HelpTextControl.Text = "help text";
			this.trvNavigationLinks.HelpTextControl.Visible = false;
			this.trvNavigationLinks.HorizontalThumbTrack = true;
			this.trvNavigationLinks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.trvNavigationLinks.InactiveSelectedNodeBackground = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			this.trvNavigationLinks.InactiveSelectedNodeForeColor = System.Drawing.Color.Transparent;
			this.trvNavigationLinks.Indent = 0;
			this.trvNavigationLinks.ItemHeight = 24;
			this.trvNavigationLinks.LeftImageList = this.imgList;
			this.trvNavigationLinks.LineColor = System.Drawing.Color.Transparent;
			this.trvNavigationLinks.Location = new System.Drawing.Point(0, 0);
			this.trvNavigationLinks.Name = "trvNavigationLinks";
			this.trvNavigationLinks.SelectedNodeBackground = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			this.trvNavigationLinks.SelectedNodeForeColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(163)), ((System.Byte)(0)));
			this.trvNavigationLinks.ShowDragNodeCue = false;
			this.trvNavigationLinks.ShowLines = false;
			this.trvNavigationLinks.ShowPlusMinus = false;
			this.trvNavigationLinks.ShowRootLines = false;
			this.trvNavigationLinks.Size = new System.Drawing.Size(231, 336);
			this.trvNavigationLinks.SmartSizeBox = false;
			this.trvNavigationLinks.TabIndex = 0;
			this.trvNavigationLinks.TabStop = false;
			this.trvNavigationLinks.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
			this.trvNavigationLinks.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			this.trvNavigationLinks.ToolTipControl.Border3DStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
			this.trvNavigationLinks.ToolTipControl.BorderSingle = System.Windows.Forms.ButtonBorderStyle.Solid;
			this.trvNavigationLinks.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trvNavigationLinks.ToolTipControl.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.trvNavigationLinks.ToolTipControl.IgnoreKeys = true;
			this.trvNavigationLinks.ToolTipControl.IgnoreMouseMessages = true;
			this.trvNavigationLinks.ToolTipControl.Location = new System.Drawing.Point(642, 0);
			this.trvNavigationLinks.ToolTipControl.Name = "toolTip";
			this.trvNavigationLinks.ToolTipControl.RestrictWidth = 150;
			this.trvNavigationLinks.ToolTipControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trvNavigationLinks.ToolTipControl.Size = new System.Drawing.Size(40, 17);
			this.trvNavigationLinks.ToolTipControl.TabIndex = 1;
			this.trvNavigationLinks.ToolTipControl.Text = "toolTip";
			this.trvNavigationLinks.ToolTipControl.Visible = false;
			this.trvNavigationLinks.ToolTipControl.Click += new System.EventHandler(this.OnLinkClicked);
			this.trvNavigationLinks.ToolTipControl.Popup += new System.EventHandler(this.OnPopup);
			this.trvNavigationLinks.TransparentControls = true;
			this.trvNavigationLinks.VerticalThumbTrack = true;
			this.trvNavigationLinks.VScrollPos = 1;
			this.trvNavigationLinks.Click += new System.EventHandler(this.OnLinkClicked);
			this.trvNavigationLinks.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.trvNavigationLinks.MouseHover += new System.EventHandler(this.OnMouseHover);
			this.trvNavigationLinks.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
			// 
			// imgList
			// 
			this.imgList.ImageSize = new System.Drawing.Size(4, 7);
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.White;
			// 
			// pnlBottomBuffer
			// 
			this.pnlBottomBuffer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottomBuffer.Location = new System.Drawing.Point(17, 392);
			this.pnlBottomBuffer.Name = "pnlBottomBuffer";
			this.pnlBottomBuffer.Size = new System.Drawing.Size(247, 8);
			this.pnlBottomBuffer.TabIndex = 4;
			this.pnlBottomBuffer.MouseHover += new System.EventHandler(this.OnBuffer_MouseHover);
			this.pnlBottomBuffer.MouseLeave += new System.EventHandler(this.OnBuffer_MouseLeave);
			// 
			// pnlRightBuffer
			// 
			this.pnlRightBuffer.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlRightBuffer.Location = new System.Drawing.Point(248, 56);
			this.pnlRightBuffer.Name = "pnlRightBuffer";
			this.pnlRightBuffer.Size = new System.Drawing.Size(16, 336);
			this.pnlRightBuffer.TabIndex = 5;
			this.pnlRightBuffer.MouseHover += new System.EventHandler(this.OnBuffer_MouseHover);
			this.pnlRightBuffer.MouseLeave += new System.EventHandler(this.OnBuffer_MouseLeave);
			// 
			// lblSteps
			// 
			this.lblSteps.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSteps.Location = new System.Drawing.Point(26, 24);
			this.lblSteps.Name = "lblSteps";
			this.lblSteps.Size = new System.Drawing.Size(216, 23);
			this.lblSteps.TabIndex = 0;
			this.lblSteps.Text = "Steps";
			// 
			// WizardNavigationBar
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.pnlLinksHost);
			this.Controls.Add(this.pnlRightBuffer);
			this.Controls.Add(this.pnlBottomBuffer);
			this.Controls.Add(this.pnlLeftBuffer);
			this.Controls.Add(this.pnlTopBuffer);
			this.Name = "WizardNavigationBar";
			this.Size = new System.Drawing.Size(264, 400);
			this.pnlTopBuffer.ResumeLayout(false);
			this.pnlLinksHost.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trvNavigationLinks)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
