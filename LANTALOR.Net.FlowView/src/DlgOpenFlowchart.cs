/*
 * Shows a modal tree of flowcharts in four groups under one root: by order, alphabetical,
 * subcharts and unused. The constructor picks up the group nodes from the designer tree. Setup
 * then fills each group from the container and records every node in _node2FC, mapping group nodes
 * to null and leaf nodes to their chart. Tree events set SelectedFlowchart and pick icons; OK,
 * Cancel or a double-click on a chart node closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView {
    /// <summary>
    /// Lists flowcharts by group. After it closes, SelectedFlowchart holds the last one picked, or
    /// null.
    /// </summary>
    public class DlgOpenFlowchart:Form	{
		private TreeNode _nodeRoot;
		private TreeNode _nodeStandard;
		private TreeNode _nodeAllABC;
		private TreeNode _nodeSubchart;
		private TreeNode _nodeUnused;

		public CFlowchartBase SelectedFlowchart { get; private set; }

		// Indices into TreeImageList, in the order of its image keys.
		enum NodeImage {
			/// <summary>
			/// Values match the key order set in InitializeComponent: 0 and 1 are the group icons,
			/// 2 to 4 the standard plain, simulation and unused icons, and 5 to 7 the same three
			/// for subcharts.
			/// </summary>
			NodeClosed = 0,
			NodeOpen = 1,
			Standard = 2,
			Subchart = 5,
			StandardSim = 3,
			SubchartSim = 6,
			StandardUnused = 4,
			SubchartUnused = 7,
		}

		private enum FCType {
			Standard123 = 0,
			AllABC = 1,
			Subchart = 2,
			Unused = 3
		};

		private ImageList _nodeImages		= new ImageList();

		/// <summary>
		/// Holds every node in the tree, so lookups by node from events never miss. Group nodes map
		/// to null and flowchart nodes to their chart.
		/// </summary>
		private Dictionary<TreeNode, CFlowchartBase> _node2FC = new Dictionary<TreeNode, CFlowchartBase>();

		private System.Windows.Forms.TreeView	treeFlowcharts;
		private System.Windows.Forms.Button		btnOK;
		private System.Windows.Forms.Button		btnCancel;
		private System.Windows.Forms.Button		btnHelp;
		private System.Windows.Forms.ImageList	TreeImageList;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// OK starts disabled and is enabled only once a flowchart node is selected.
        /// </summary>
        public DlgOpenFlowchart()	{
			InitializeComponent();

			btnCancel.Enabled	= true;
			btnOK.Enabled		= false;
			btnHelp.Enabled		= false;
			_nodeImages.TransparentColor = System.Drawing.Color.White;

			// These indices depend on the designer tree: one root with the four groups in this
			// order.
			_nodeRoot		= treeFlowcharts.Nodes[0];
			_nodeStandard	= treeFlowcharts.Nodes[0].Nodes[0];
			_nodeAllABC		= treeFlowcharts.Nodes[0].Nodes[1];
			_nodeSubchart	= treeFlowcharts.Nodes[0].Nodes[2];
			_nodeUnused		= treeFlowcharts.Nodes[0].Nodes[3];

			// We added these items manually.
			_node2FC.Add(_nodeRoot, null);
			// These null entries let AfterSelect and the double-click handler tell group nodes
			// from chart nodes.
			_node2FC.Add(_nodeStandard, null);
			_node2FC.Add(_nodeAllABC, null);
			_node2FC.Add(_nodeSubchart, null);
			_node2FC.Add(_nodeUnused, null);

			// The group nodes are collapsed here, so they start with the closed icon.
			SetNodeImageIndex(_nodeRoot);
			SetNodeImageIndex(_nodeStandard);
			SetNodeImageIndex(_nodeAllABC);
			SetNodeImageIndex(_nodeSubchart);
			SetNodeImageIndex(_nodeUnused);
		}

		/// <summary>
		/// Call after construction and before showing, because it relies on the group nodes the
		/// constructor registered. A chart may appear in more than one group, each time under its
		/// own node.
		/// </summary>
		public void Setup(CFCContainer fcContainer) {
			treeFlowcharts.ImageList = TreeImageList;

			foreach (CFlowchartBase fc in fcContainer.GetSortedList(FCKind.Standard, FCSortOrder.ByName, false, false)) {
				TreeNode node = new TreeNode(fc.Name);
				_node2FC.Add(node, fc);
				SetNodeImageIndex(node);
				_nodeStandard.Nodes.Add(node);
			}
			// This group takes all kinds sorted by name.
			foreach (CFlowchartBase fc in fcContainer.GetSortedList(FCKind.AllCharts, FCSortOrder.ByName, true, false)) {
                // Subcharts are left out here because the Subchart group lists them.
                if (fc.Kind==FCKind.Subchart) continue;	// Do not add subcharts to this page.
                TreeNode node = new TreeNode(fc.Name);
				_node2FC.Add(node, fc);
				SetNodeImageIndex(node);
				_nodeAllABC.Nodes.Add(node);
			}
			foreach (CFlowchartBase fc in fcContainer.GetSortedList(FCKind.Subchart, FCSortOrder.ByName, false, false)) {
				TreeNode node = new TreeNode(fc.Name);
				_node2FC.Add(node, fc);
				SetNodeImageIndex(node);
				_nodeSubchart.Nodes.Add(node);
			}
			// Unused flowcharts are ordered by chart order (charts carry no change time).
			foreach (CFlowchartBase fc in fcContainer.GetSortedList(FCKind.Unused, FCSortOrder.ByOrder, false, false)) {
				TreeNode node = new TreeNode(fc.Name);
				_node2FC.Add(node, fc);
				SetNodeImageIndex(node);
				_nodeUnused.Nodes.Add(node);
			}

			// ExpandAll fires AfterExpand for each group, which switches it to the open icon.
			treeFlowcharts.ExpandAll();
		}

		/// <summary>
		/// Picks the icon from the node's state: group nodes show open or closed, and chart nodes
		/// show kind plus status. Unused is tested before Simulation, so a standard chart that is
		/// both unused and in simulation gets StandardUnused, index 4.
		/// </summary>
		private void SetNodeImageIndex(TreeNode node) {
			// Group nodes are found by the Name given in InitializeComponent. Flowchart nodes are
			// created with text only, so they fall to default.
			switch (node.Name) {
			case "fcRootNode":
			case "fcOrderNode":
			case "fcABCNode":
			case "fcSubchartNode":
			case "fcUnusedNode":
				if (node.IsExpanded) {
					node.ImageIndex = (int)NodeImage.NodeOpen;
				}
				else {
					node.ImageIndex = (int) NodeImage.NodeClosed;
				}
				break;
			default:
				// Every node must be in _node2FC before this runs, or the indexer throws
				// KeyNotFoundException; this is why Setup adds each node to the map before setting
				// its image.
				CFlowchartBase fc = _node2FC[node];
				// Group nodes never reach this branch, so a null here means a chart node was
				// mapped to null.
				App.DebugAssert(fc!=null, "");
				if (fc.Kind==FCKind.Standard) {
					if (fc.Unused==true) {
						node.ImageIndex = (int) NodeImage.StandardUnused;
					}
					else {
						if (fc.Simulation==true) {
							node.ImageIndex = (int) NodeImage.StandardSim;
						}
						else {
							node.ImageIndex = (int) NodeImage.Standard;
						}
					}
				}
				else {
					// Kinds other than Standard and Subchart get no ImageIndex assigned here.
					if (fc.Kind==FCKind.Subchart) {
						if (fc.Unused==true) {
							node.ImageIndex = (int) NodeImage.SubchartUnused;
						}
						else if (fc.Simulation==true) {
							node.ImageIndex = (int) NodeImage.SubchartSim;
						}
						else {
							node.ImageIndex = (int) NodeImage.Subchart;
						}
					}
				}
				break;
			}
			// The icon stays the same when the node is selected.
			node.SelectedImageIndex = node.ImageIndex;
		}

		/// <summary>
		/// Sets no DialogResult, so callers check whether SelectedFlowchart is null to tell OK from
		/// Cancel.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			// The event handler will find the FC chosen and store it.
			Close();
		}

		/// <summary>
		/// Clearing the selection is what marks a cancel. Closing from the title bar keeps the last
		/// selection.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) {
			SelectedFlowchart = null;
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e) {
		}

		private void treeFlowcharts_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			// Every tree node is a key in the map, so this indexer does not throw.
			SelectedFlowchart	= _node2FC[e.Node];
			// Group nodes map to null, so OK stays disabled while one is selected.
			btnOK.Enabled		= SelectedFlowchart!=null;
			SetNodeImageIndex(e.Node);
		}

		private void treeFlowcharts_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Same as pressing OK.
			// The event handler will find the FC chosen and store it.
			TreeNode node = treeFlowcharts.GetNodeAt(e.Location);
			// GetNodeAt returns null when the click misses every node. A group node maps to null,
			// so double-clicking it leaves the dialog open.
			if (node==null || _node2FC[node]==null) return;
			Close();
		}

		private void treeFlowcharts_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			SetNodeImageIndex(e.Node);
		}

		/// <summary>
		/// ExpandAll in Setup reaches here for each group, switching it to the open icon.
		/// </summary>
		private void treeFlowcharts_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			SetNodeImageIndex(e.Node);
		}

		/// <summary>
		/// TreeImageList is created on components, so disposing components also releases the
		/// images.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The node Names set here are the ones SetNodeImageIndex switches on. The
		/// root-and-four-groups order is what the constructor's indices rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Standard 123...");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("All abc...");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Subcharts");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Unused");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Flowcharts", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgOpenFlowchart));
            this.treeFlowcharts = new System.Windows.Forms.TreeView();
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeFlowcharts
            // 
            this.treeFlowcharts.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeFlowcharts.ImageIndex = 0;
            this.treeFlowcharts.ImageList = this.TreeImageList;
            this.treeFlowcharts.Location = new System.Drawing.Point(0, 0);
            this.treeFlowcharts.Name = "treeFlowcharts";
            treeNode1.Name = "fcOrderNode";
            treeNode1.Text = "Standard 123...";
            treeNode2.Name = "fcABCNode";
            treeNode2.Text = "All abc...";
            treeNode3.Name = "fcSubchartNode";
            treeNode3.Text = "Subcharts";
            treeNode4.Name = "fcUnusedNode";
            treeNode4.Text = "Unused";
            treeNode5.Name = "fcRootNode";
            treeNode5.Text = "Flowcharts";
            this.treeFlowcharts.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode5});
            this.treeFlowcharts.SelectedImageIndex = 0;
            this.treeFlowcharts.Size = new System.Drawing.Size(197, 370);
            this.treeFlowcharts.TabIndex = 0;
            this.treeFlowcharts.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeFlowcharts_AfterCollapse);
            this.treeFlowcharts.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeFlowcharts_AfterExpand);
            this.treeFlowcharts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFlowcharts_AfterSelect);
            this.treeFlowcharts.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeFlowcharts_MouseDoubleClick);
            // 
            // TreeImageList
            // 
            this.TreeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeImageList.ImageStream")));
            this.TreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeImageList.Images.SetKeyName(0, "fcTreeClosed.bmp");
            this.TreeImageList.Images.SetKeyName(1, "fcTreeOpen.bmp");
            this.TreeImageList.Images.SetKeyName(2, "fcTreeStandard.bmp");
            this.TreeImageList.Images.SetKeyName(3, "fcTreeStandardSimulation.bmp");
            this.TreeImageList.Images.SetKeyName(4, "fcTreeStandardUnused.bmp");
            this.TreeImageList.Images.SetKeyName(5, "fcTreeSubchart.bmp");
            this.TreeImageList.Images.SetKeyName(6, "fcTreeSubchartSimulation.bmp");
            this.TreeImageList.Images.SetKeyName(7, "fcTreeSubchartUnused.bmp");
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(203, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(104, 38);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(203, 56);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 38);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(203, 100);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(104, 38);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // DlgOpenFlowchart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 370);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.treeFlowcharts);
            this.Name = "DlgOpenFlowchart";
            this.Text = "Open Flowchart";
            this.ResumeLayout(false);

        }
	}
}
