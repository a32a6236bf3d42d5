/*
 * Selects a folder in the app shell's catalog tree from a path in Link made of segments like
 * [!Name]. If the tree is hidden, a TOGGLE_CATALOG_MENU message is sent first. Each segment is
 * then matched by node text, one level below the previous match, and errors are shown in a message
 * box.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Messaging;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for NavigationLinkItem.
	/// </summary>
	public class NavigationLinkItem : LinkItem
	{
		public NavigationLinkItem()
		{
		}

		public override void ExecuteLink(IAppShell appShell)
		{
			try
			{
                string strNavPath;
                if (!appShell.Catalog.Tree.Visible)
                {
                    IMessageTypeDescriptor messageDescriptor =
                        new MessageTypeDescriptor("TOGGLE_CATALOG_MENU");

                    appShell.LocalMessageBoard.SendMessage(messageDescriptor.Xml, null);
                }

                strNavPath = Link;
                if (strNavPath != null)
                {
                    // Each match is "[!", a word character, at least one more non-] character,
                    // then "]", so a segment needs two or more characters inside. For example,
                    // "[!Payroll][!Setup]" yields "Payroll" and "Setup".
                    Regex regNode = new Regex(@"\[!\w+[^\]]+\]");
                    MatchCollection matchNodeList = regNode.Matches(strNavPath);

                    TreeNodeCollection parentNodeCollection = appShell.Catalog.Tree.Nodes;

                    for (int i = 0; i < matchNodeList.Count; i++)
                    {
                        string currentPartialPath = matchNodeList[i].Value;

                        // remove leading [! and trailing ]
                        currentPartialPath = currentPartialPath.Substring(2, (currentPartialPath.Length - 3));

                        // When a segment matches no node, parentNodeCollection is left unchanged,
                        // so the next segment is searched at the same level.
                        if (parentNodeCollection != null)
                        {
                            foreach (TreeNode node in parentNodeCollection)
                            {
                                if (node.Text == currentPartialPath)
                                {
                                    // Only intermediate nodes are expanded here. The selected node
                                    // is expanded just after, whatever its position, and the tree
                                    // is given focus.
                                    if (i < (matchNodeList.Count - 1))
                                    {
                                        node.Expand();
                                    }

                                    appShell.Catalog.Tree.SelectedNode = node;
                                    appShell.Catalog.Tree.SelectedNode.Expand();
                                    appShell.Catalog.Tree.Select();

                                    // update the sub nodes of the current parent
                                    parentNodeCollection = node.Nodes;

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message);
			}
		}
	}
}
