/*
 * Builds the explorer from a toolbar, a fill area holding one hidden TreeView for each panel that
 * has a tree, and a bottom column of panel buttons. SelectPanel is the common path: it shows the
 * panel's tree, highlights its button and raises PanelButton_Event. Tree selections call
 * SelectPanel and then raise their own event with the node's Tag, which is a chart, a data item
 * type, a log set or a file path. Initialize and the per-tree Initialize methods supply the
 * project objects the fills read, and UnLoad drops them and empties every tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace DALSALIA
{
    /// <summary>
    /// The left side of the Project Center: tool buttons at the top, the tree of the chosen panel in
    /// the middle and one button per info panel at the bottom. It raises events that ProjectCenter
    /// carries out; it changes nothing in the project itself.
    /// </summary>
    public class ProjectExplorer : UserControl
    {
        /// <summary>The order is the index into ProjectCenter's list of info panels.</summary>
        public enum PanelType { Project, Flowchart, Screen, DataItem, DataLog, Document }

        /// <summary>
        /// The ScreenView and AppTracker buttons are created hidden; FlowView and IOView are shown.
        /// </summary>
        public enum ToolType { FlowView, ScreenView, IOView, AppTracker }

        /// <summary>
        /// All the tree events share this enum, and each tree raises only some of its values.
        /// </summary>
        public enum TreeAction { UpdateEnablements, Select, Open, Delete, Duplicate, Build, Rename, Print, NewFlowchart, NewSubchart, XRef }

        /// <summary>What FlowchartPanel may offer for the selected chart.</summary>
        public struct FlowchartEnablements
        {
            public bool IsMoveUpOK;
            public bool IsMoveDownOK;
            public bool EditOrderOK;
        }

        public delegate void PanelButtonEventHandler(PanelType panelType);
        public delegate void ToolButtonEventHandler(ToolType toolType);
        public delegate void FlowchartTreeEventHandler(TreeAction action);
        public delegate void DataItemTreeEventHandler(TreeAction action, DataItemType diType);
        public delegate void DataLogTreeEventHandler(TreeAction action, CDataLogSet logSet);
        public delegate void DocumentTreeEventHandler(TreeAction action, string filePath);

        public event PanelButtonEventHandler PanelButton_Event;
        public event ToolButtonEventHandler ToolButton_Event;
        public event FlowchartTreeEventHandler FlowchartTree_Event;
        public event DataItemTreeEventHandler DataItemTree_Event;
        public event DataLogTreeEventHandler DataLogTree_Event;
        public event DocumentTreeEventHandler DocumentTree_Event;

        /// <summary>
        /// Set in FlowchartTree_AfterSelect from the node's Tag. It is null for a group node, or
        /// after a refill no longer finds the chart.
        /// </summary>
        public CFlowchartBase SelectedFlowchart { get; private set; }
        /// <summary>
        /// Recomputed on every flowchart selection, before UpdateEnablements is raised for the
        /// owner to read it.
        /// </summary>
        public FlowchartEnablements FCEnablements { get; private set; }

        /// <summary>The data item types the tree offers, in the order shown.</summary>
        private static readonly DataItemType[] DataItemTypes =
        {
            DataItemType.Input, DataItemType.Output, DataItemType.Flag, DataItemType.Number, DataItemType.Float,
            DataItemType.Byte, DataItemType.String, DataItemType.Timer, DataItemType.Counter, DataItemType.Register,
            DataItemType.Array, DataItemType.Axis, DataItemType.Comm, DataItemType.SqlQuery, DataItemType.System
        };

        private RegistryTools _registryTools;
        private CFlowWorks _flowWorks;
        /// <summary>
        /// Set by DataLogTree_Initialize. DataLogTree_Fill reads its LogSetList, so this field must
        /// be set before any fill.
        /// </summary>
        private CDataLogManager _dataLogManager;

        private readonly ToolStrip _toolBar;
        private readonly Panel _treeArea;
        private readonly FlowLayoutPanel _panelButtons;
        private readonly TreeView _flowchartTree;
        private readonly TreeView _dataItemTree;
        private readonly TreeView _dataLogTree;
        private readonly TreeView _documentTree;
        /// <summary>
        /// Only panels with a tree are keys here. Project and Screen are absent, and ShowTree
        /// relies on that.
        /// </summary>
        private readonly Dictionary<PanelType, TreeView> _panelTrees;
        /// <summary>
        /// Filled by AddPanelButton in the order the buttons appear.
        /// </summary>
        private readonly Dictionary<PanelType, Button> _buttons = new Dictionary<PanelType, Button>();

        public ProjectExplorer()
        {
            _toolBar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            AddTool("FlowView", ToolType.FlowView, true);
            AddTool("ScreenView", ToolType.ScreenView, false);
            AddTool("IOView", ToolType.IOView, true);
            AddTool("AppTracker", ToolType.AppTracker, false);

            // Docked at the bottom, stacked top-down without wrapping, and sized to fit its
            // buttons.
            _panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
            AddPanelButton("Project", PanelType.Project);
            AddPanelButton("Flowcharts", PanelType.Flowchart);
            // The Screens button is created, so ShowTree still colours it, but it stays hidden.
            AddPanelButton("Screens", PanelType.Screen).Visible = false;
            AddPanelButton("Data Items", PanelType.DataItem);
            AddPanelButton("Data Logs", PanelType.DataLog);
            AddPanelButton("Documents", PanelType.Document);

            _flowchartTree = NewTree(PanelType.Flowchart);
            _dataItemTree = NewTree(PanelType.DataItem);
            _dataLogTree = NewTree(PanelType.DataLog);
            _documentTree = NewTree(PanelType.Document);
            _panelTrees = new Dictionary<PanelType, TreeView>
            {
                { PanelType.Flowchart, _flowchartTree }, { PanelType.DataItem, _dataItemTree },
                { PanelType.DataLog, _dataLogTree }, { PanelType.Document, _documentTree }
            };
            _treeArea = new Panel { Dock = DockStyle.Fill };
            // All four trees fill the same area, and ShowTree makes only one of them visible.
            _treeArea.Controls.AddRange(_panelTrees.Values.ToArray());

            _flowchartTree.ContextMenuStrip = new ContextMenuStrip();
            _flowchartTree.ContextMenuStrip.Items.Add("Open", null, (s, e) => RaiseFlowchart(TreeAction.Open));
            _flowchartTree.ContextMenuStrip.Items.Add("Build", null, (s, e) => RaiseFlowchart(TreeAction.Build));
            _flowchartTree.ContextMenuStrip.Items.Add("Duplicate...", null, (s, e) => RaiseFlowchart(TreeAction.Duplicate));
            // Delete asks for confirmation before raising its event; the other chart items only
            // need a selected chart.
            _flowchartTree.ContextMenuStrip.Items.Add("Delete", null, (s, e) => DeleteFlowchart());
            _flowchartTree.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            // New Flowchart and New Subchart are raised even when no chart is selected.
            _flowchartTree.ContextMenuStrip.Items.Add("New Flowchart", null, (s, e) => FlowchartTree_Event?.Invoke(TreeAction.NewFlowchart));
            _flowchartTree.ContextMenuStrip.Items.Add("New Subchart", null, (s, e) => FlowchartTree_Event?.Invoke(TreeAction.NewSubchart));
            _flowchartTree.AfterSelect += FlowchartTree_AfterSelect;
            // Group nodes carry no chart, so double-clicking one opens nothing.
            _flowchartTree.NodeMouseDoubleClick += (s, e) => { if (e.Node.Tag is CFlowchartBase) RaiseFlowchart(TreeAction.Open); };

            _dataItemTree.ContextMenuStrip = new ContextMenuStrip();
            _dataItemTree.ContextMenuStrip.Items.Add("Cross Reference", null, (s, e) =>
            {
                // This acts on the tree's selected node, because right-clicking a TreeView node
                // does not select it.
                if (_dataItemTree.SelectedNode?.Tag is DataItemType t) DataItemTree_Event?.Invoke(TreeAction.XRef, t);
            });
            _dataItemTree.AfterSelect += (s, e) =>
            {
                if (!(e.Node.Tag is DataItemType t)) return;
                // The panel is switched before the owner hears which type to show.
                SelectPanel(PanelType.DataItem);
                DataItemTree_Event?.Invoke(TreeAction.Select, t);
            };

            _dataLogTree.AfterSelect += (s, e) =>
            {
                if (!(e.Node.Tag is CDataLogSet logSet)) return;
                SelectPanel(PanelType.DataLog);
                DataLogTree_Event?.Invoke(TreeAction.Select, logSet);
            };

            _documentTree.AfterSelect += (s, e) =>
            {
                // Document nodes carry their full path as the Tag, set in DocumentTree_Fill.
                if (!(e.Node.Tag is string path)) return;
                SelectPanel(PanelType.Document);
                DocumentTree_Event?.Invoke(TreeAction.Select, path);
            };
            _documentTree.NodeMouseDoubleClick += (s, e) =>
            {
                if (e.Node.Tag is string path) DocumentTree_Event?.Invoke(TreeAction.Open, path);
            };

            // The fill area is added first, so it docks last and takes the space the toolbar and
            // button column leave.
            Controls.Add(_treeArea);
            Controls.Add(_panelButtons);
            Controls.Add(_toolBar);
            // The flowchart tree is shown before any project is loaded.
            ShowTree(PanelType.Flowchart);
        }

        #region Construction helpers

        private void AddTool(string text, ToolType toolType, bool visible)
        {
            // Each handler captures its own toolType, so each button raises its own tool.
            ToolStripButton button = new ToolStripButton(text) { Visible = visible };
            button.Click += (s, e) => ToolButton_Event?.Invoke(toolType);
            _toolBar.Items.Add(button);
        }

        private Button AddPanelButton(string text, PanelType panelType)
        {
            // The width is set later by ReLayout to fit the explorer.
            Button button = new Button { Text = text, Height = 28, Margin = new Padding(2, 1, 2, 1) };
            button.Click += (s, e) => SelectPanel(panelType);
            _buttons.Add(panelType, button);
            _panelButtons.Controls.Add(button);
            return button;
        }

        private TreeView NewTree(PanelType panelType)
        {
            // Trees are created hidden. HideSelection false keeps the selected node highlighted
            // when the tree loses focus.
            return new TreeView { Dock = DockStyle.Fill, HideSelection = false, Visible = false, Name = panelType + "Tree" };
        }

        private void SelectPanel(PanelType panelType)
        {
            ShowTree(panelType);
            PanelButton_Event?.Invoke(panelType);
        }

        /// <summary>
        /// Shows the tree of a panel; the project and screen panels have none and keep the tree
        /// shown.
        /// </summary>
        private void ShowTree(PanelType panelType)
        {
            // Project and Screen have no tree, so the tree already shown stays visible, but the
            // button highlight still moves.
            if (_panelTrees.ContainsKey(panelType))
            {
                foreach (KeyValuePair<PanelType, TreeView> entry in _panelTrees)
                    entry.Value.Visible = entry.Key == panelType;
            }
            foreach (KeyValuePair<PanelType, Button> entry in _buttons)
                entry.Value.BackColor = entry.Key == panelType ? SystemColors.ControlLight : SystemColors.Control;
        }

        #endregion

        #region Public methods

        public void Initialize(RegistryTools registryTools, CFlowWorks flowWorks, CProjectSettings settings)
        {
            _registryTools = registryTools;
            _flowWorks = flowWorks;
            // The flowchart and document trees are filled here; the data item and data log trees
            // are filled by their own Initialize methods.
            FlowchartTree_Fill();
            DocumentTree_Clear();
            // The tree is cleared first because DocumentTree_Fill only adds nodes.
            DocumentTree_Fill();
            ReLayout();
            // An opened project starts on its project panel.
            SelectPanel(PanelType.Project);
        }

        /// <summary>Fits the panel buttons to the explorer's width.</summary>
        public void ReLayout()
        {
            // Each button takes the explorer's width minus 6 pixels for its margins, and is never
            // narrower than 40.
            foreach (Button button in _buttons.Values)
                button.Width = Math.Max(40, ClientSize.Width - 6);
        }

        public void UnLoad()
        {
            _flowWorks = null;
            _dataLogManager = null;
            // Cleared here as well, because clearing the nodes does not reset this property.
            SelectedFlowchart = null;
            _flowchartTree.Nodes.Clear();
            _dataItemTree.Nodes.Clear();
            _dataLogTree.Nodes.Clear();
            DocumentTree_Clear();
        }

        #endregion

        #region Flowchart tree

        /// <summary>
        /// The project's chart groups, each with its charts; flowcharts show their execution order.
        /// The selected chart stays selected.
        /// </summary>
        public void FlowchartTree_Fill()
        {
            // The selection is remembered by object id, because the refill creates new nodes.
            COID selected = SelectedFlowchart?.OID;
            _flowchartTree.BeginUpdate();
            _flowchartTree.Nodes.Clear();
            if (_flowWorks != null)
            {
                foreach (FCGroup group in _flowWorks.GetActiveGroups())
                {
                    TreeNode groupNode = _flowchartTree.Nodes.Add(_flowWorks.GetGroupText(group));
                    // Standard charts show their order counted from 1; for example, Order 0 and
                    // the name Main give "1: Main". Other kinds show only the name.
                    foreach (CFlowchartBase fc in _flowWorks.GetGroupMembers(group))
                        groupNode.Nodes.Add(new TreeNode(fc.Kind == FCKind.Standard ? string.Format("{0}: {1}", fc.Order + 1, fc.Name) : fc.Name) { Tag = fc });
                }
            }
            _flowchartTree.ExpandAll();
            _flowchartTree.EndUpdate();

            // Group children always carry a chart Tag, so this cast holds.
            TreeNode node = selected == null ? null : ChartNodes().FirstOrDefault(n => ((CFlowchartBase) n.Tag).OID == selected);
            // Setting SelectedNode raises AfterSelect, which rebuilds SelectedFlowchart and the
            // enablements from the new node. If the chart is gone, the selection is cleared
            // instead.
            if (node != null)
                _flowchartTree.SelectedNode = node;
            else
                SelectedFlowchart = null;
        }

        /// <summary>Groups of charts are refilled with the whole tree.</summary>
        public void FlowchartTree_ReFill(FCGroup fcGroup)
        {
            FlowchartTree_Fill();
        }

        public void FlowchartTree_SelectNext()
        {
            SelectChartStep(+1);
        }

        public void FlowchartTree_SelectPrev()
        {
            SelectChartStep(-1);
        }

        /// <summary>
        /// Flattens the chart nodes of all groups in tree order, leaving out the group nodes.
        /// </summary>
        private List<TreeNode> ChartNodes()
        {
            return _flowchartTree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).ToList();
        }

        private void SelectChartStep(int step)
        {
            List<TreeNode> nodes = ChartNodes();
            if (nodes.Count == 0) return;
            // With nothing selected, or with a group node selected, IndexOf gives -1, so +1 picks
            // the first chart and -1 stops at the range check. For example, with three charts and
            // the second selected, Next gives index 2 (the last chart); Next again gives 3 and
            // does nothing.
            int index = nodes.IndexOf(_flowchartTree.SelectedNode) + step;
            if (index < 0 || index >= nodes.Count) return;
            _flowchartTree.SelectedNode = nodes[index];
        }

        private void FlowchartTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // UnLoad clears the tree after the project is gone; a node the tree selects meanwhile selects nothing.
            if (_flowWorks == null) return;

            // A group node selects no chart, so it enables no chart action.
            SelectedFlowchart = e.Node.Tag as CFlowchartBase;

            // This is the count of standard charts in use, minus one. For example, five standard
            // charts with one unused give a lastOrder of 3.
            int lastOrder = _flowWorks.FCContainer.FCList.Count(fc => fc.Kind == FCKind.Standard && !fc.Unused) - 1;
            // Only standard charts that are in use and are not for simulation can be reordered.
            bool ordered = SelectedFlowchart != null && SelectedFlowchart.Kind == FCKind.Standard && !SelectedFlowchart.Unused && !SelectedFlowchart.Simulation;
            FCEnablements = new FlowchartEnablements
            {
                IsMoveUpOK = ordered && SelectedFlowchart.Order > 0,
                IsMoveDownOK = ordered && SelectedFlowchart.Order < lastOrder,
                EditOrderOK = ordered
            };

            // The events are raised in this order: the panel switch, then Select, then
            // UpdateEnablements, which reads the FCEnablements set above.
            SelectPanel(PanelType.Flowchart);
            FlowchartTree_Event?.Invoke(TreeAction.Select);
            FlowchartTree_Event?.Invoke(TreeAction.UpdateEnablements);
        }

        private void RaiseFlowchart(TreeAction action)
        {
            // Chart actions are dropped when a group node is selected or nothing is.
            if (SelectedFlowchart != null) FlowchartTree_Event?.Invoke(action);
        }

        private void DeleteFlowchart()
        {
            if (SelectedFlowchart == null) return;
            if (MessageBox.Show("Delete the flowchart '" + SelectedFlowchart.Name + "'?", Project_Resources.MessageBoxCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // The explorer only asks for the deletion; the owner deletes the chart when it
            // receives TreeAction.Delete.
            FlowchartTree_Event?.Invoke(TreeAction.Delete);
        }

        #endregion

        #region Data item tree

        public void DataItemTree_Initialize(CProjectSettings settings)
        {
            DataItemTree_Configure(settings);
        }

        /// <summary>Counters and registers are listed only while the project enables them.</summary>
        public void DataItemTree_Configure(CProjectSettings settings)
        {
            _dataItemTree.BeginUpdate();
            // The tree is rebuilt from scratch, so a type that was turned off disappears and the
            // tree loses its selection.
            _dataItemTree.Nodes.Clear();
            foreach (DataItemType type in DataItemTypes)
            {
                if (type == DataItemType.Counter && !settings.CountersEnabled) continue;
                if (type == DataItemType.Register && !settings.RegistersEnabled) continue;
                // The node's Tag holds the type itself, which the AfterSelect and Cross Reference
                // handlers read back.
                _dataItemTree.Nodes.Add(new TreeNode(k.DIType2Text[type]) { Tag = type });
            }
            _dataItemTree.EndUpdate();
        }

        #endregion

        #region Data log tree

        public void DataLogTree_Initialize(CDataLogManager dataLogManager)
        {
            _dataLogManager = dataLogManager;
            DataLogTree_Fill();
        }

        /// <summary>Lists the sets; the set given (a new one), else the one selected before, stays selected.</summary>
        public void DataLogTree_Fill(CDataLogSet select = null)
        {
            // The selection is matched by object reference, since the new nodes hold the same set
            // objects.
            object selected = select ?? _dataLogTree.SelectedNode?.Tag;
            _dataLogTree.BeginUpdate();
            _dataLogTree.Nodes.Clear();
            foreach (CDataLogSet logSet in _dataLogManager.LogSetList)
            {
                TreeNode node = _dataLogTree.Nodes.Add(logSet.Description);
                node.Tag = logSet;
                // Setting SelectedNode raises AfterSelect, which selects the data log panel and
                // raises Select for this set.
                if (logSet == selected) _dataLogTree.SelectedNode = node;
            }
            _dataLogTree.EndUpdate();
        }

        /// <summary>The labels follow the sets' names; the selection, and the panel showing it, stay as they are.</summary>
        public void DataLogTree_Relabel()
        {
            // The texts are changed in place, so no node is replaced and no AfterSelect is raised.
            foreach (TreeNode node in _dataLogTree.Nodes)
                node.Text = ((CDataLogSet) node.Tag).Description;
        }

        #endregion

        #region Document tree

        public void DocumentTree_Clear()
        {
            _documentTree.Nodes.Clear();
        }

        /// <summary>The files of the project's Documents folder.</summary>
        public void DocumentTree_Fill()
        {
            string docDir = Path.Combine(App.ProjInfo.ProjectDir, Project_Resources.Directory_Documents);
            // A project with no Documents folder leaves the tree empty.
            if (!Directory.Exists(docDir)) return;
            // Only files are listed, sorted by full path, which within the one folder means by
            // name.
            foreach (string file in Directory.GetFiles(docDir).OrderBy(f => f))
                _documentTree.Nodes.Add(new TreeNode(Path.GetFileName(file)) { Tag = file });
        }

        public void DocumentTree_SelectNext()
        {
            SelectDocumentStep(+1);
        }

        public void DocumentTree_SelectPrev()
        {
            SelectDocumentStep(-1);
        }

        private void SelectDocumentStep(int step)
        {
            // No selection counts as index -1, so Next picks the first document and Previous does
            // nothing. All document nodes are top-level, so Index is the node's position in the
            // list.
            int index = (_documentTree.SelectedNode?.Index ?? -1) + step;
            if (index < 0 || index >= _documentTree.Nodes.Count) return;
            _documentTree.SelectedNode = _documentTree.Nodes[index];
        }

        #endregion
    }
}
