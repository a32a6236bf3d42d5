using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using Sage.Windows.Forms.CompositeControls;
using Sage.Business.Reporting;
using Sage.Business.AOF;

using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Drawing;
using System.Drawing;

namespace Sage.Presentation.Reporting {
    /// <summary>
    /// ReportListTreeView lets user choose a report item.
    /// The item chosen will be sent on IItemSelector.ItemSelected
    /// 
    /// 1 ReportSetup sets form's datasource, which is AppShellDataSet.
    /// 2 ReportListTreeView sets AppShellDataSet's default projection acording to the tableName property which is indicated in DataSet Designer/Connector
    /// 3 ReportListTreeView will implement the property to find and bind datasource in Service
    /// 3 ReportListTreeView tryies getting the context of user selection and bind it with tree
    /// 
    /// FROM API
    /// Controls in this namespace must implement the IDataList interface.
    /// Controls may implement the IEditableList interface to indicate that it
    /// contains data managed by a compatible data manager. In this case, after
    /// calling AddNewRow(), SaveChanges(), or DeleteRow(), the RefreshList method
    /// will be called with the latest projection of data from the source document.
    /// </summary>
    public partial class ReportListTreeView : System.Windows.Forms.UserControl, IDataList, IEditableList {

        /// <summary>
        /// Null until Initialize runs. Initialize, RefreshList and the drop handler all read it, so
        /// Initialize must be called first with a ReportManagerDataManager.
        /// </summary>
        private ReportManagerDataManager _dataManager = null;
        private Syncfusion.Windows.Forms.Tools.TreeViewAdvDragHighlightTracker treeViewDragHighlightTracker;
        /// <summary>
        /// The node being dragged. Each DragOver sets it and the drop clears it.
        /// QueryAllowedPositionsForNode reads it so a node cannot be a drop target for itself.
        /// </summary>
        private TreeNodeAdv currentSourceNode;
        public event EventHandler<System.EventArgs> ListRfreshed;
        #region constructors
        /// <summary>
        /// ReportList's constructor
        /// </summary>
        public ReportListTreeView() {
            InitializeComponent();
            // The tracker wraps reportTree, which exists only after InitializeComponent. Dispose
            // detaches this handler and releases the tracker.
            this.treeViewDragHighlightTracker = new TreeViewAdvDragHighlightTracker(this.reportTree);
            treeViewDragHighlightTracker.QueryAllowedPositionsForNode += new QueryAllowedPositionsEventHandler(this.TreeDragDrop_QueryAllowedPositionsForNode);
        }
        #endregion

        #region IDataList Members

        /// <summary>
        /// Initialize component with a DataManager. This method is called
        /// by the data manager immediately after instantiation for each control
        /// causing the control to get the initial list view from the manager.
        /// </summary>
        /// <param name="dataManager">DataManager object</param>
        public void Initialize(IDataManager dataManager) {
            // The "as" cast leaves the field null for any other IDataManager. The rest of the
            // control needs this type for AppShell, ListDataView and SaveOnMove. The shell must
            // also implement IShellHost.
            this._dataManager = dataManager as ReportManagerDataManager;
            //Set list image
            reportTree.LeftImageList = ((Sage.UI.AppShell.IShellHost)_dataManager.AppShell).SmallAppImages;
            // populate tree view from data base
            this.PopulateTreeViewFromDB(null);
        }

        /// <summary>
        /// Walk all nodes of the report tree.
        /// </summary>
        private void AddContextMenu() {
            this.AddContextMenuToReportNode(this.reportTree.Nodes);
        }

        private void AddContextMenuToReportNode(TreeNodeAdvCollection nodes) {
            for(int i = 0; i < nodes.Count; i++) {
                TreeNodeAdv node = nodes[i];
                if(node.Tag != null) {
                    DataRow r = node.Tag as DataRow;
                }              

                this.AddContextMenuToReportNode (node.Nodes);
            }
        }

        /// <summary>
        /// Populates the treeView from the data in a data view.
        /// If no datalist is specified, the list view from the
        /// DataManager is used to initialize the control.
        /// </summary>
        /// <param name="view">Data view</param>
        private void PopulateTreeViewFromDB(DataView view) {

            // A null view means the first load, which takes the manager's ListDataView.
            // RefreshList passes the manager's latest projection instead.
            if(view == null) {
                view = this._dataManager.ListDataView;
            }
            // Each call adds a new "Reports" root, so callers that reload must clear Nodes first,
            // as RefreshList does. CleanUpUnusedGroup expects this root at Nodes[0].
            TreeNodeAdv root = new TreeNodeAdv("Reports");
            this.reportTree.Nodes.Add(root);

            //Set list image
            int reportImageIndex = _dataManager.AppShell.ImageManager.IndexOfIcon("Report");
            TreeViewHelper.PopulateCollectionFromTable(root.Nodes, view, reportImageIndex);


        }

        /// <summary>
        /// Supply the number of rows according to the last refresh operation.
        /// </summary>
        /// <returns>Current row count</returns>
        public long RowCount() {
            return CountRowNodes(reportTree.Nodes);
        }

        private long CountRowNodes(TreeNodeAdvCollection nodes) {
            long count = 0;
            for(int i = 0; i < nodes.Count; i++) {
                TreeNodeAdv node = nodes[i];
                if(node.Tag is DataRow) {
                    count++;
                }
                count += CountRowNodes(node.Nodes);
            }
            return count;
        }

        /// <summary>
        /// Move the highlight to the row specified by the DataRow argument.
        /// After invoking this method, the SelectedRow should equal the argument
        /// </summary>
        /// <param name="row">DataRow to be selected</param>
        public void SelectRow(DataRow row) {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Return the selected row
        /// </summary>
        public DataRow SelectedRow {
            get {
                // Group nodes and the root carry no DataRow, so selecting one gives null.
                TreeNodeAdv node = this.reportTree.SelectedNode;
                if(node != null) {
                    return node.Tag as DataRow;
                }
                return null;
            }
        }

        /// <summary>
        /// Event indicating a new row was selected by the user.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        #endregion IDataList Members

        #region UI event handler

        /// <summary>
        /// Raise SelectionChanged when a report node is selected.
        /// </summary>
        private void reportTree_AfterSelect(object sender, EventArgs e) {
            TreeNodeAdv selection = this.reportTree.SelectedNode;
            // Only report nodes (row attached, no children) raise SelectionChanged. Selecting a
            // group or the root raises nothing.
            if(selection != null && this.SelectionChanged != null && TreeViewHelper.IsReportNode(selection)) {
                DataRow selectedRow = selection.Tag as DataRow;
                this.SelectionChanged(sender, new SelectionEventArgs(selectedRow));
            }

        }

        public void OnMove(object sender, EventArgs e) {

        }

        public void OnPrint(object sender, EventArgs e) {
            MessageBox.Show("Print report list");
        }

        protected void MoveButton_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Update the sort order and group path of object with new position.
        /// </summary>
        /// <param name="resultNode">moved node</param>
        /// <param name="newIndex">new index of the node</param>
        private void SyncronizeNodeData(TreeNodeAdv resultNode, int newIndex) {
            // Group nodes have no row and are skipped. The group path is the node's full path
            // minus its own text, e.g. "Reports\Sales\Monthly" gives "Reports\Sales". Report nodes
            // always sit under the root, so a separator is present.
            DataRow row = resultNode.Tag as DataRow;
            if(row != null) {
                string path = resultNode.FullPath;
                int lastIndex = path.LastIndexOf('\\');
                string groupPath = path.Substring(0, lastIndex);
                ReportMenuDB.SetGroupPath(row, groupPath);
                ReportMenuDB.SetGroupOrder(row, newIndex);
            }
        }

        private bool CanMoveNode(TreeNodeAdv moveNode) {
            if(moveNode.Tag is DataRow) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Find the node with the given path
        /// </summary>
        private TreeNodeAdv FindNodeByPath(string path) {
            // The search starts at the top-level collection, so the path must begin with the root
            // text "Reports".
            string[] keys = path.Split('\\');

            TreeNodeAdvCollection currentCol = this.reportTree.Nodes;
            TreeNodeAdv current = null;
            for(int i = 0; i < keys.Length; i++) {
                current = null;
                foreach(TreeNodeAdv node in currentCol) {
                    if((node.Text == keys[i])) {
                        // Middle segments match only nodes with children, while the last segment
                        // matches any node. Among same-named siblings, the last match wins.
                        if(i == keys.Length - 1 | node.HasChildren)
                            current = node;
                    }
                }
                // Returns null at the first segment with no match.
                if(current == null) {
                    return current;
                }
                currentCol = current.Nodes;
            }
            return current;
        }

        /// <summary>
        /// Delete node
        /// </summary>
        /// <param name="node">node to delete</param>
        private void DeleteNode(TreeNodeAdv node) {
            TreeNodeAdv parent = node.Parent;
            if(parent == null) {
                this.reportTree.Nodes.Remove(node);
            }
            else {
                parent.Nodes.Remove(node);
            }

        }

        /// <summary>
        /// Insert new node before or after targetNode based on option
        /// </summary>
        /// <param name="targetNode">target node</param>
        /// <param name="newNode">new node</param>
        /// <param name="option">Before or After</param>
        /// <param name="newIndex">new index</param>
        private TreeNodeAdv InsertNewNode(TreeNodeAdv targetNode, TreeNodeAdv newNode, TreeViewHelper.InsertOption option, out int newIndex) {
            TreeNodeAdv result = null;
            // Before takes the target's index and After the next one. For a target at index 2,
            // Before inserts at 2 and pushes the target to 3, while After inserts at 3.
            int index = targetNode.Index;

            if(option == TreeViewHelper.InsertOption.Before) {
                newIndex = index;
            }
            else {
                newIndex = index + 1;
            }
            TreeNodeAdv parent = targetNode.Parent;
            if(parent != null) {
                parent.Nodes.Insert(newIndex, newNode);
                result = parent.Nodes[newIndex];
            }
            else {
                this.reportTree.Nodes.Insert(newIndex, newNode);
                result = this.reportTree.Nodes[newIndex];
            }
            return result;
        }

        /// <summary>
        /// Clone a node with data
        /// </summary>
        /// <param name="node">Ori node</param>
        /// <returns>copied node</returns>
        private TreeNode NewCopy(TreeNode node) {
            TreeNode result = node.Clone() as TreeNode;
            // Tag is set explicitly so the copy refers to the same DataRow as the original.
            result.Tag = node.Tag;
            return result;
        }

        /// <summary>
        /// Remove blank node under reports
        /// </summary>
        private void CleanUpUnusedGroup() {
            // The root is never removed itself, even when it is left with no children.
            TreeNodeAdv root = this.reportTree.Nodes[0];
            //recursive
            CleanUpUnusedGroupInCollection(root.Nodes);
        }

        private void CleanUpUnusedGroupInCollection(TreeNodeAdvCollection nodes) {
            // Walking backwards means removing nodes[i] does not shift the nodes still to be
            // visited.
            for(int i = nodes.Count - 1; i >= 0; i--) {
                TreeNodeAdv node = nodes[i];
                // Group nodes with no children are removed. A node with a row and children counts
                // as a group and is walked into.
                if(!TreeViewHelper.IsReportNode(node)) {
                    if(node.Nodes.Count == 0) {
                        node.Parent.Nodes.Remove(node);
                    }
                    else {
                        CleanUpUnusedGroupInCollection(node.Nodes);
                    }

                }
            }
        }
        public void AddAndSelectRow(DataRow row) {
            if(this.SelectionChanged != null) {
                // -2 marks the row as not yet stored. SaveChanges inserts any row whose id is
                // below zero. Nothing happens without a SelectionChanged listener.
                ReportMenuDB.SetReportMenuId(row, -2L); // remove info
                TreeNodeAdv selectedNode = this.reportTree.SelectedNode;
                if(selectedNode != null) {
                    // Selecting a report gives its parent's path and selecting a group gives the
                    // group's own path. Both "Reports\Sales\Monthly" (report) and "Reports\Sales"
                    // (group) give "Reports\Sales".
                    string groupPath = TreeViewHelper.GetGroupPath(selectedNode);
                    ReportMenuDB.SetGroupPath(row, groupPath);
                }

                this.SelectionChanged(this, new SelectionEventArgs(row));
            }
        }

        #endregion UI event handler

        /// <summary>
        /// refresh report tree
        /// </summary>
        /// <param name="view">provide data list</param>
        /// <param name="dataChanged">changed record from data manager</param>
        public void RefreshList(DataView view, DataChange dataChanged) {
            this.reportTree.SuspendLayout();
            // Clearing is required because PopulateTreeViewFromDB adds a new root on every call.
            // Every group is expanded after each refresh.
            this.reportTree.Nodes.Clear();
            //repopulate tree view
            PopulateTreeViewFromDB(view);
            this.reportTree.ExpandAll();

            // dataChanged must not be null. A null RowChanged skips reselection.
            DataRow updatedRow = dataChanged.RowChanged;
            if(updatedRow != null) {
                string name = ReportMenuDB.GetName(updatedRow);
                string path = ReportMenuDB.GetGroupPath(updatedRow);
                // Stored group paths keep the "Reports" prefix, e.g. "Reports\Sales" plus
                // "Monthly" gives "Reports\Sales\Monthly". That path matches from the top-level
                // root.
                TreeNodeAdv node = FindNodeByPath(String.Format(
                        CultureInfo.CurrentCulture,
                        "{0}\\{1}",
                        path,
                        name));
                this.reportTree.SelectedNode = node;

            }
            this.reportTree.ResumeLayout();

            if(this.ListRfreshed != null) {
                this.ListRfreshed(this, new System.EventArgs());
            }

        }


        #region Drag and Drop event handlers
        /// <summary>
        /// Initiate drag and drop operation
        /// </summary>
        private void reportTree_ItemDrag(object sender, ItemDragEventArgs e) {
            TreeViewAdv reportTreeView = sender as TreeViewAdv;
            TreeNodeAdv[] nodes = e.Item as TreeNodeAdv[];
            // Only the first dragged node is used. Groups and the root never start a drag. The
            // node itself is the payload that DragOver and DragDrop read back.
            TreeNodeAdv selectedNode = nodes[0];
            if(TreeViewHelper.IsReportNode(selectedNode)) {
                reportTreeView.DoDragDrop(selectedNode, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// End drag and drop operation when Escape key is pressed.
        /// </summary>
        private void reportTree_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
            if(e.EscapePressed) { e.Action = DragAction.Cancel; }
        }

        /// <summary>
        /// Update drag marker.
        /// </summary>
        private void reportTree_DragOver(object sender, DragEventArgs e) {
            bool canDrop = true;
            TreeNodeAdv destinateNode = null;
            TreeViewAdv treeView = sender as TreeViewAdv;
            // The event gives screen coordinates, and the hit test needs client coordinates.
            Point p = treeView.PointToClient(new Point(e.X, e.Y));
            // Reset on every pass, so it stays null when the payload is not a tree node.
            this.currentSourceNode = null;
            if(e.Data.GetDataPresent(typeof(TreeNodeAdv))) {
                destinateNode = treeView.GetNodeAtPoint(p);
                TreeNodeAdv sourceNode = (TreeNodeAdv)e.Data.GetData(typeof(TreeNodeAdv));
                this.currentSourceNode = sourceNode;
                canDrop = this.CanDrop(sourceNode, destinateNode);
            }
            else {
                canDrop = false;
            }

            if(canDrop) {
                e.Effect = DragDropEffects.Move;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
            // The highlight follows the pointer even when the drop is refused. Over empty space
            // the destination is null.
            this.treeViewDragHighlightTracker.SetHighlightNode(destinateNode, p);
        }

        private bool CanDrop(TreeNodeAdv sourceNode, TreeNodeAdv destinationNode) {
            // Refuses nodes from another tree, empty space, the source itself, and the source's
            // current parent, since dropping into its own group would not move it.
            if(sourceNode.TreeView != this.reportTree || destinationNode == null || destinationNode == sourceNode.Parent || destinationNode == sourceNode) {
                return false;
            }
            return true;

        }
        private void reportTree_DragLeave(object sender, EventArgs e) {
            this.treeViewDragHighlightTracker.ClearHighlightNode();
        }

        private void reportTree_DragDrop(object sender, DragEventArgs e) {
            TreeViewAdv reportTreeView = sender as TreeViewAdv;
            TreeNodeAdv sourceNode = (TreeNodeAdv)e.Data.GetData(typeof(TreeNodeAdv));
            // The target and position are captured before the highlight is cleared.
            TreeNodeAdv targetNode = this.treeViewDragHighlightTracker.HighlightNode;
            TreeViewDropPositions dropPosition = this.treeViewDragHighlightTracker.DropPosition;
            this.treeViewDragHighlightTracker.ClearHighlightNode();
            this.currentSourceNode = null;

            if(targetNode != null) {
                switch(dropPosition) {
                    case TreeViewDropPositions.AboveSelectedNode:
                        sourceNode.Move(targetNode, NodePositions.Above);
                        break;
                    case TreeViewDropPositions.BelowSelectedNode:
                        sourceNode.Move(targetNode, NodePositions.Below);
                        break;
                    case TreeViewDropPositions.OnSelectedNode:
                        // A drop onto a group appends the node to the end of that group's
                        // children. Expanding keeps the moved node visible.
                        sourceNode.Move(targetNode.Nodes);
                        targetNode.Expand();
                        break;
                    default:
                        break;

                }
            }
            // This must run after Move so FullPath and Index reflect the new place. The order is
            // the zero-based index among all siblings, groups included. Only the dragged row gets
            // a new path and order and is saved; sibling rows are not rewritten.
            SyncronizeNodeData(sourceNode, sourceNode.Index);
            //clean unused groups
            CleanUpUnusedGroup();
            // This saves without rebinding because the tree already shows the new order.
            _dataManager.SaveOnMove(sourceNode.Tag);
            if(this.ListRfreshed != null) {
                this.ListRfreshed.Invoke(this, new EventArgs());
            }
            reportTreeView.SelectedNode = sourceNode;
        }

        /// <summary>
        /// Syncfusion's evenhandler to control drag hightlight marks
        /// </summary>
        private void TreeDragDrop_QueryAllowedPositionsForNode(object sender, QueryAllowedPositionsEventArgs e) {
            if(TreeViewHelper.IsReportNode(e.HighlightNode)) {
                if(e.HighlightNode != this.currentSourceNode) {
                    // Report nodes accept drops above or below only, for reordering, never drops
                    // into them. The dragged node itself accepts nothing.
                    e.AllowedPositions = TreeViewDropPositions.AboveSelectedNode
                                         | TreeViewDropPositions.BelowSelectedNode;
                }
                else {
                    e.AllowedPositions = TreeViewDropPositions.None;
                }
                // Each half of the node picks a side, e.g. a 20 px node gets 10 px at top and 10
                // px at bottom.
                this.treeViewDragHighlightTracker.EdgeSensitivityOnTop = e.HighlightNode.Bounds.Height / 2;
                this.treeViewDragHighlightTracker.EdgeSensitivityAtBottom = e.HighlightNode.Bounds.Height / 2;
                e.ShowSelectionHighlight = false;

            }
            else {
                // Groups and the root accept drops only onto them. Edge zones are a quarter of the
                // height, e.g. 5 px each on a 20 px node.
                e.AllowedPositions = TreeViewDropPositions.OnSelectedNode;
                this.treeViewDragHighlightTracker.EdgeSensitivityOnTop =
                    e.HighlightNode.Bounds.Height / 4;
                this.treeViewDragHighlightTracker.EdgeSensitivityAtBottom =
                    e.HighlightNode.Bounds.Height / 4;
                // The group is highlighted only when CanDrop accepts it and the pointer is in the
                // on-node position.
                e.ShowSelectionHighlight = (this.CanDrop(this.currentSourceNode, e.HighlightNode)
                                            && (e.NewDropPosition == TreeViewDropPositions.OnSelectedNode));
            }
        }

        #endregion Drag and Drop event handlers

        /// <summary>
        /// Event raised before selection is changed.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler SelectionChanging;
    }
}
