using System;
using System.Data;
using System.Windows.Forms;

using Sage.Business.Reporting;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.Presentation.Reporting {
    /// <summary>
    /// Builds group nodes from the stored paths and classifies nodes as reports or groups.
    /// </summary>
    class TreeViewHelper {
        public enum InsertOption { Before, After }
        /// <summary>
        /// Based on the data in the data view, create 
        /// trees in tree view.
        /// </summary>
        /// <param name="root">root node</param>
        /// <param name="view">Data view</param>
        /// <param name="imageIndex">image index</param>
        public static void PopulateCollectionFromTable(TreeNodeAdvCollection root, DataView view, int imageIndex) {
            // Rows are added in view order, so sibling order follows the view's sort.
            foreach(DataRowView drv in view) {
                string groupPath = "";
                TreeNodeAdv node = CreateTreeNodeWithData(drv.Row, imageIndex, out groupPath);
                InsertNodeInCollection(root, node, groupPath);

            }
        }

        /// <summary>
        /// Insert node in the collection
        /// </summary>
        /// <param name="collection">Parent node collection</param>
        /// <param name="node">node to insert</param>
        /// <param name="fullPath">new node's path relative to the root</param>
        public static void InsertNodeInCollection(TreeNodeAdvCollection collection, TreeNodeAdv node, string fullPath) {
            // An empty path places the node directly in the given collection, under the root.
            if(fullPath == string.Empty) {
                collection.Add(node);
                return;
            }
            // "Sales\Monthly" finds or creates group "Sales", then "Monthly" inside it, and
            // appends the node there.
            string[] keys = fullPath.Split('\\');
            TreeNodeAdvCollection currentCol = collection;
            TreeNodeAdv current = null;
            foreach(string key in keys) {

                // Only group nodes are matched, so a report with the same name as a segment is not
                // reused as a group.
                if((current = FindGroupNode(currentCol, key)) == null) {
                    TreeNodeAdv newNode = new TreeNodeAdv(key);
                    int index = currentCol.Add(newNode);
                    current = currentCol[index];
                    // A null Tag is what marks a group node.
                    current.Tag = null;
                }
                currentCol = current.Nodes;
            }
            currentCol.Add(node);
        }

        /// <summary>
        /// Find the group node (node not containing report id) in parent node,
        /// with text of path
        /// </summary>
        /// <param name="parent">search parent node</param>
        /// <param name="path">search text</param>
        /// <returns>node found if success, or null if fail</returns>
        private static TreeNodeAdv FindGroupNode(TreeNodeAdvCollection parent, string path) {
            foreach(TreeNodeAdv n in parent) {
                if((n.Text == path) && !IsReportNode(n))
                    return n;
            }
            return null;
        }

        /// <summary>
        /// Determine if a node is a report 
        /// reports are node without child and with a row object attached
        /// </summary>
        public static bool IsReportNode(TreeNodeAdv node) {
            // A node with a row that also holds children counts as a group.
            return (node.Tag is DataRow && (!node.HasChildren));
        }

        /// <summary>
        /// The group path relative to report root 
        /// </summary>
        /// <param name="node">node with the group path</param>
        /// <returns></returns>
        public static string GetGroupPath(TreeNodeAdv node) {
            string path = node.FullPath;
            if(TreeViewHelper.IsReportNode(node)) {
                int lastIndex = path.LastIndexOf('\\');
                return path.Substring(0, lastIndex);
            }
            return path;
        }

        /// <summary>
        /// Create a new node with report data.
        /// </summary>
        /// <param name="row">data</param>
        /// <param name="imageIndex">image</param>
        /// <param name="groupPath">output group path relative to report root</param>
        /// <returns></returns>
        public static TreeNodeAdv CreateTreeNodeWithData(DataRow row, int imageIndex, out string groupPath) {
            string text = ReportMenuDB.GetName(row);
            string newGroupPath = ReportMenuDB.GetGroupPath(row);
            // Stored paths start at "Reports", but nodes are inserted relative to the root.
            // "Reports\Sales" becomes "\Sales", then "Sales".
            newGroupPath = newGroupPath.Replace("Reports", ""); //strip "Reports" in path
            // An empty result stays empty and places the report directly under the root.
            if(newGroupPath.Length > 0 && newGroupPath[0] == '\\') {
                newGroupPath = newGroupPath.Substring(1);
            }

            TreeNodeAdv result = new TreeNodeAdv(text);
            result.Tag = row;
            result.LeftImageIndices = new int[] { imageIndex };
            groupPath = newGroupPath;

            return result;

        }
    }
}
