/*
 * Builds a column of link labels, when the control loads, from the embedded XML file named by
 * XmlLinkFile. Each LinkItem element goes through LinkItemFactory, and null, invisible and
 * [!Reports] links are skipped. Each label keeps its LinkItem in Tag, so a click calls ExecuteLink
 * with the app shell. After all labels exist they are restacked, the grandparent control is
 * resized to fit, and HTML help items receive the screen point of their label.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Sage.UI.AppShell;
using Sage.UI.Help;



namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
    public partial class TaskLinkListBox : UserControl
	{
		#region Constants
		/// <summary>
		/// Layout is in pixels. Label i, counting only added labels, ends up at y = i*20 + 10, so
		/// three labels sit at 10, 30 and 50.
		/// </summary>
		private const int LINK_LABEL_INDENT = 10;
		private const int LINK_LABEL_VERTICAL_SPACE = 10;
		private const int LINK_LABEL_HEIGHT = 20;
		private const int PARENT_HEADER_HEIGHT = 25;
		#endregion Constants

		#region Private Methods
		private void TaskLinkListBox_Load(object sender, EventArgs e)
		{
			_LoadLinks();
		}

		private void _LoadLinks()
		{
			try
			{
					LinkItemXmlNodeList nodeList = new LinkItemXmlNodeList(XmlLinkFile);

					if (nodeList.Validated)
					{
						XmlNodeList linkNodes = nodeList.NodeList;

					LinkItemFactory linkFactory = new LinkItemFactory(AppShell);

						for (int iNode = 0; iNode < linkNodes.Count; iNode++)
						{
                            LinkItem currentLink = linkFactory.CreateLinkItem(linkNodes[iNode], _helpProvider);

							// The [!Reports] test is applied to Link for every link type, so it
							// filters any item whose task XML, folder path or help keyword
							// contains that text.
							if (currentLink != null && currentLink.Visible && (!currentLink.Link.Contains("[!Reports]")))
							{
								// Add the control and then adjust positioning
								Controls.Add(new LinkLabel());

								// Format the LinkLabel
								LinkLabel currentLinkLabel = (LinkLabel)Controls[(Controls.Count-1)];
								currentLinkLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
									System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

                                currentLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
								currentLinkLabel.Location = new System.Drawing.Point(LINK_LABEL_INDENT, (iNode * LINK_LABEL_VERTICAL_SPACE));
								currentLinkLabel.Size = new System.Drawing.Size(220, LINK_LABEL_HEIGHT);
								currentLinkLabel.Text = currentLink.Text;
                                currentLinkLabel.Cursor = Cursors.Hand;

								// Miscellaneous properties
								currentLinkLabel.TabIndex = iNode;
								currentLinkLabel.TabStop = true;
								// Tag is the only link from a label back to its LinkItem; the
								// click handler and the screen-point pass below both read it.
								currentLinkLabel.Tag = currentLink;
								currentLinkLabel.Click += new EventHandler(currentLinkLabel_Click);
								currentLinkLabel.Enabled = currentLink.Enabled;

                                // This screen point is provisional; it is captured again from
                                // each label's final position once the layout below is done.
                                if (currentLink is HtmlHelpLinkItem)
                                {
                                    ((HtmlHelpLinkItem)currentLink).ScreenLocation = currentLinkLabel.PointToScreen(currentLinkLabel.Location);
                                }
                            }
						}
						// Layout must come before the screen points are taken, because it moves
						// every label away from its provisional iNode*10 position.
						_LayoutTaskLinkListBox();

						foreach (LinkLabel laidOutLabel in _GetLinkLabelControls())
						{
							if (laidOutLabel.Tag is HtmlHelpLinkItem)
							{
								((HtmlHelpLinkItem)laidOutLabel.Tag).ScreenLocation = laidOutLabel.PointToScreen(Point.Empty);
							}
						}
				}
				else
				{
					MessageBox.Show("Validation error on load of: " + XmlLinkFile);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show("Exception in _LoadLinks: " + exc.Message);
			}
		}

		private void currentLinkLabel_Click(object sender, EventArgs e)
		{
			LinkLabel linkLabel = (LinkLabel)sender;

			LinkItem taskLink = (LinkItem)linkLabel.Tag;

			taskLink.ExecuteLink(_appShell);
		}

		private void _LayoutTaskLinkListBox()
		{
			ArrayList linkLabelControls = _GetLinkLabelControls();

            if ((Parent != null) && (Parent.Parent != null))
            {
                // With three labels, the grandparent becomes 20*3 + 20 + 25 = 105 pixels high; its
                // width is kept.
                Parent.Parent.Size =
                    new Size(Parent.Parent.Size.Width,
                        ((LINK_LABEL_HEIGHT*linkLabelControls.Count) + LINK_LABEL_HEIGHT + PARENT_HEADER_HEIGHT));
            }

			for (int i = 0; i < linkLabelControls.Count; i++)
			{
				((LinkLabel)linkLabelControls[i]).Location =
					new Point(LINK_LABEL_INDENT, (i * LINK_LABEL_HEIGHT) + LINK_LABEL_VERTICAL_SPACE);
			}
		}

		private ArrayList _GetLinkLabelControls()
		{
			ArrayList linkLabelControls = new ArrayList();

			// Controls keeps insertion order, so the returned labels are in XML order, minus the
			// skipped items.
			for (int i = 0; i < Controls.Count; i++)
			{
				if (Controls[i] is LinkLabel)
				{
					linkLabelControls.Add(Controls[i]);
				}
			}
			return linkLabelControls;
		}
		#endregion Private Methods
	}
}
