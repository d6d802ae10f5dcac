/*
 * Shows a recorder's undo and redo stacks as two trees: one top-level node per operation, with
 * that operation's steps as numbered children. Setup must run before the form loads, because the
 * Load handler builds the trees from the stacks. After that, the editor's calls to Stop, UnDo,
 * ReDo, Rewind and the Erase methods keep the trees current. The buttons here only forward undo
 * and redo to the logic editor, and closing the form notifies it through RecorderFormClosed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView {
    internal partial class FrmRecorder : Form {

        // mdi parent
        private FrmFlowView _host;
        // logic editor for the chart/functions
        private FrmLogicEditorBase _logicEditor;
        // recorder support
        private Recorder _recorder;
        private bool _autoExpand;

        /// <summary>
        /// Setting Checked raises CheckedChanged, which writes the same value back into
        /// _autoExpand.
        /// </summary>
        public FrmRecorder() {
            InitializeComponent();
            _autoExpand = true;
            chkAutoExpand.Checked = _autoExpand;
            btnExpand.Text = _autoExpand ? "Collapse" : "Expand";
        }

        public void Setup(FrmFlowView host, FrmLogicEditorBase editor, Recorder recorder) {
            _host = host;
            _logicEditor = editor;
            _recorder = recorder;
        }

        private void FrmRecorder_Load(object sender, EventArgs e) {
            LoadTrees();
        }

        private void FrmRecorder_FormClosed(object sender, FormClosedEventArgs e) {
            _logicEditor.RecorderFormClosed();
        }

        /// <summary>
        /// Each operation is numbered with the node count before it is added (0, 1, 2 in
        /// enumeration order). The new node is then selected so its steps can be added under
        /// SelectedNode.
        /// </summary>
        private void LoadTrees() {
            foreach (RecorderOperation operation in _recorder.UnDoStack) {
                TreeNode node = new TreeNode(string.Format("{0}, {1}", treeUnDo.Nodes.Count, operation));
                treeUnDo.Nodes.Add(node);
                treeUnDo.SelectedNode = node;
                for (int i = 0; i < operation.Steps.Count; i++) {
                    RecorderStep step = operation.Steps[i];
                    TreeNode stepNode = new TreeNode(string.Format("{0}, {1}", i, step));
                    treeUnDo.SelectedNode.Nodes.Add(stepNode);
                }
            }
            foreach (RecorderOperation operation in _recorder.ReDoStack) {
                TreeNode node = new TreeNode(string.Format("{0}, {1}", treeReDo.Nodes.Count, operation));
                treeReDo.Nodes.Add(node);
                treeReDo.SelectedNode = node;
                for (int i = 0; i < operation.Steps.Count; i++) {
                    RecorderStep step = operation.Steps[i];
                    TreeNode stepNode = new TreeNode(string.Format("{0}, {1}", i, step));
                    treeReDo.SelectedNode.Nodes.Add(stepNode);
                }
            }
            ReExpand();
        }

        /// <summary>
        /// With auto-expand on, each non-empty tree is collapsed and only its first node is
        /// expanded. The buttons follow the node counts, while the labels come from the stacks: the
        /// top operation's description, or the nothing-to-do text when the stack is empty.
        /// </summary>
        private void ReExpand() {
            if (_autoExpand && treeUnDo.Nodes.Count > 0) {
                treeUnDo.CollapseAll();
                treeUnDo.Nodes[0].Expand();
            }
            if (_autoExpand && treeReDo.Nodes.Count > 0) {
                treeReDo.CollapseAll();
                treeReDo.Nodes[0].Expand();
            }
            btnUnDo.Enabled = treeUnDo.Nodes.Count > 0;
            btnReDo.Enabled = treeReDo.Nodes.Count > 0;
            if (_recorder.UnDoStack.Count == 0) lblUnDo.Text = FlowChart_Resources.UnDo_Menu_NothingToUndo;
            else lblUnDo.Text = string.Format(FlowChart_Resources.UnDo_Menu, _recorder.UnDoStack.Peek().Description) + FlowChart_Resources.UnDo_Suffix;
            if (_recorder.ReDoStack.Count == 0) lblReDo.Text = FlowChart_Resources.ReDo_Menu_NothingToRedo;
            else lblReDo.Text = string.Format(FlowChart_Resources.ReDo_Menu, _recorder.ReDoStack.Peek().Description) + FlowChart_Resources.ReDo_Suffix;
        }

        /// <summary>
        /// Expects the finished operation on top of the undo stack. Its node goes to index 0 with
        /// the pre-insert count, so the newest operation comes first and carries the highest
        /// number.
        /// </summary>
        public void Stop() {
            // make a node for treeUnDo bearing the operation .
            // add it as the root node.
            RecorderOperation operation = _recorder.UnDoStack.Peek();
            TreeNode node = new TreeNode(string.Format("{0}, {1}", treeUnDo.Nodes.Count, operation));
            treeUnDo.Nodes.Insert(0, node);
            treeUnDo.SelectedNode = node;
            for (int i = 0; i < operation.Steps.Count; i++) {
                RecorderStep step = operation.Steps[i];
                TreeNode stepNode = new TreeNode(string.Format("{0}, {1}", i, step));
                treeUnDo.SelectedNode.Nodes.Add(stepNode);
            }
            treeReDo.Nodes.Clear();
            ReExpand();
        }

        /// <summary>
        /// The recorder dropped the operation it was recording. Nothing of it reached the trees
        /// (an operation is shown once Stop puts it on the undo stack), so only the buttons and the
        /// labels are brought up to date.
        /// </summary>
        public void Rewind() {
            ReExpand();
        }

        public void UnDo() {
            App.DebugAssert(treeUnDo.Nodes.Count > 0);
            TreeNode node = treeUnDo.Nodes[0];
            treeUnDo.Nodes.RemoveAt(0);
            // Keeps the text from the comma on and prefixes the redo count, so undo node 3 moved
            // onto a one-node redo tree becomes 1. Substring relies on the comma, which every
            // label built here contains.
            node.Text = string.Format("{0}{1}", treeReDo.Nodes.Count, node.Text.Substring(node.Text.IndexOf(',')));
            treeReDo.Nodes.Insert(0, node);
            ReExpand();
        }

        public void ReDo() {
            App.DebugAssert(treeReDo.Nodes.Count > 0);
            TreeNode node = treeReDo.Nodes[0];
            treeReDo.Nodes.RemoveAt(0);
            node.Text = string.Format("{0}{1}", treeUnDo.Nodes.Count, node.Text.Substring(node.Text.IndexOf(',')));
            treeUnDo.Nodes.Insert(0, node);
            ReExpand();
        }

        /// <summary>
        /// The Erase methods skip ReExpand, so the buttons and labels keep their state until the
        /// next call that runs it.
        /// </summary>
        public void EraseAll() {
            treeUnDo.Nodes.Clear();
            treeReDo.Nodes.Clear();
        }

        /// <summary>
        /// Removes the newest undo node, which Stop placed at index 0. The undo tree must not be
        /// empty.
        /// </summary>
        public void EraseLastItem() {
            treeUnDo.Nodes.RemoveAt(0);
        }

        public void EraseReDo() {
            treeReDo.Nodes.Clear();
        }

        private void btnUnDo_Click(object sender, EventArgs e) {
            _logicEditor.Recorder_EditUnDo();
        }

        private void btnReDo_Click(object sender, EventArgs e) {
            _logicEditor.Recorder_EditReDo();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so both trees collapse if either one's first node is
        /// expanded. Otherwise auto-expand is forced on for a single ReExpand, so Expand still
        /// works with AutoExpand unchecked.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e) {
            if (treeUnDo.Nodes.Count > 0 && treeUnDo.Nodes[0].IsExpanded || (treeReDo.Nodes.Count > 0 && treeReDo.Nodes[0].IsExpanded)) {
                treeUnDo.CollapseAll();
                treeReDo.CollapseAll();
                btnExpand.Text = "Expand";
            } else {
                _autoExpand = true;
                ReExpand();
                _autoExpand = chkAutoExpand.Checked;
                btnExpand.Text = "Collapse";
            }
        }

        /// <summary>
        /// Affects only later ReExpand calls; nothing is re-expanded now.
        /// </summary>
        private void chkAutoExpand_CheckedChanged(object sender, EventArgs e) {
            _autoExpand = chkAutoExpand.Checked;
        }
    }
}
