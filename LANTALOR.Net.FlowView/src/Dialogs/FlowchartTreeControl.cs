using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView.Dialogs
{
  public class FlowchartTreeControl : UserControl
  {
    private TreeNode _nodeRoot;
    private TreeNode _nodeStandard;
    private TreeNode _nodeAllABC;
    private TreeNode _nodeSubchart;
    private TreeNode _nodeUnused;
    private TreeNode _nodeEFB;
    private readonly ImageList _nodeImages;

    private enum FCType
    {
      Standard123,
      AllABC,
      Subchart,
      Unused
    }

    #region Lifecyle

    public FlowchartTreeControl()
    {
      InitializeComponent();

      _nodeImages = new ImageList();
      // White pixels in the node images are drawn transparent.
      _nodeImages.TransparentColor = Color.White;

      _node2FC = new Dictionary<TreeNode, CFlowchartBase>();
      _expandableNodes = new List<TreeNode>();
    }

    #endregion

    #region Properties

    /// <summary>
    /// When true, the numbered, alphabetical, subchart and unused groups are built under one root,
    /// and ShowSubcharts and ShowEFBs are not consulted by SetupTree. The external-module group
    /// only exists when this is false.
    /// </summary>
    public bool ShowAll { get; set; } = true;

    public bool ShowSubcharts { get; set; } = false;
    public bool ExpandSubcharts { get; set; } = false;
    public bool ShowEFBs { get; set; } = false;
    public bool ExpandEFBs { get; set; } = false;

    #endregion

    #region Control Lifecycle

    public void SetupTree()
    {
      if (ShowAll)
      {
        _nodeRoot = _flowchartTree.Nodes.Add("fcRootNode", "Flowchart");
        _nodeStandard = _nodeRoot.Nodes.Add("fcOrderNode", "Standard 123...");
        _nodeAllABC = _nodeRoot.Nodes.Add("fcABCNode", "All abc...");
        _nodeSubchart = _nodeRoot.Nodes.Add("fcSubchartNode", "Subcharts");
        _nodeUnused = _nodeRoot.Nodes.Add("fcUnusedNode", "Unused");

        _node2FC.Add(_nodeRoot, null);
        _node2FC.Add(_nodeStandard, null);
        _node2FC.Add(_nodeAllABC, null);
        _node2FC.Add(_nodeSubchart, null);
        _node2FC.Add(_nodeUnused, null);

        SetNodeImageIndex(_nodeRoot);
        SetNodeImageIndex(_nodeStandard);
        SetNodeImageIndex(_nodeAllABC);
        SetNodeImageIndex(_nodeSubchart);
        SetNodeImageIndex(_nodeUnused);
      }
      else
      {
        if (ShowEFBs)
        {
          _nodeEFB = _flowchartTree.Nodes.Add("fcEFBNode", "External Modules");
          _node2FC.Add(_nodeEFB, null);
          SetNodeImageIndex(_nodeEFB);
        }

        if (ShowSubcharts)
        {
          _nodeSubchart = _flowchartTree.Nodes.Add("fcSubchartNode", "Subcharts");
          _node2FC.Add(_nodeSubchart, null);
          SetNodeImageIndex(_nodeSubchart);
        }
      }
    }

    /// <summary>
    /// Builds the group nodes and then fills them, so call it once per control instance.
    /// </summary>
    public void Setup(CFCContainer fcContainer)
    {
      SetupTree();

      if (ShowAll)
      {
        // Standard Flowcharts
        foreach (CFlowchartBase fc in fcContainer.GetSortedList(LANTALOR.Net.Utilities.FCKind.Standard, LANTALOR.Net.Utilities.FCSortOrder.ByOrder, false, false))
        {
          TreeNode node = new TreeNode(fc.Name);
          _node2FC.Add(node, fc);
          SetNodeImageIndex(node);
          _nodeStandard.Nodes.Add(node);
        }
      }

      if (ShowAll)
      {
        // ABC Flowcharts
        foreach (CFlowchartBase fc in fcContainer.GetSortedList(LANTALOR.Net.Utilities.FCKind.AllCharts, LANTALOR.Net.Utilities.FCSortOrder.ByOrder, true, false))
        {
          // External modules are left out of the alphabetical group.
          if (fc.Kind == LANTALOR.Net.Utilities.FCKind.ExtModule)
            continue;

          TreeNode node = new TreeNode(fc.Name);
          _node2FC.Add(node, fc);
          SetNodeImageIndex(node);
          _nodeAllABC.Nodes.Add(node);
        }
      }

      if (ShowAll || ShowSubcharts)
      {
        // Subcharts
        foreach (CFlowchartBase fc in fcContainer.GetSortedList(LANTALOR.Net.Utilities.FCKind.Subchart, LANTALOR.Net.Utilities.FCSortOrder.ByOrder, true, true))
        {
          TreeNode node = new TreeNode(fc.Name);
          _node2FC.Add(node, fc);
          SetNodeImageIndex(node);
          _nodeSubchart.Nodes.Add(node);
        }
      }

      if (ShowAll)
      {
        // Unused
        foreach (CFlowchartBase fc in fcContainer.GetSortedList(LANTALOR.Net.Utilities.FCKind.Unused, LANTALOR.Net.Utilities.FCSortOrder.ByName, false, false))
        {
          TreeNode node = new TreeNode(fc.Name);
          _node2FC.Add(node, fc);
          SetNodeImageIndex(node);
          _nodeUnused.Nodes.Add(node);
        }
      }

      // Collapses everything first so that only the expansions below decide what is open.
      _flowchartTree.CollapseAll();

      // In ShowAll mode, opens the first group, the numbered charts.
      _nodeRoot?.Nodes[0].ExpandAll();

      if (_nodeSubchart != null && ExpandSubcharts)
      {
        _nodeSubchart.ExpandAll();
        if (_nodeSubchart.Nodes.Count > 0)
          _flowchartTree.SelectedNode = _nodeSubchart.Nodes[0];
      }

      // In ShowAll mode the tree has a single top-level node, so this branch only applies when
      // both the external-module and subchart nodes exist. Nodes[1] is then the subchart node.
      if (_nodeEFB != null && ExpandEFBs)
        _nodeEFB.ExpandAll();
      else if (_flowchartTree.Nodes.Count > 1)
        _flowchartTree.Nodes[1].Expand();
    }

    // Used by subcharts compiler to add EFBs and other sunbcharts to subchart input dialog
    public void ShowSubchartsAndEFBs(CFCContainer fcContainer, LANTALOR.Net.Utilities.COID callingChartOID)
    { 
      foreach (CFlowchartBase fc in fcContainer.GetSortedList(LANTALOR.Net.Utilities.FCKind.Subchart, LANTALOR.Net.Utilities.FCSortOrder.ByOrder, true, true))
      {
        // Leaves the calling chart out of its own list of choices.
        if (fc.OID == callingChartOID)
          continue;

        TreeNode node = new TreeNode(fc.Name);
        _node2FC.Add(node, fc);
        SetNodeImageIndex(node);
        _nodeSubchart.Nodes.Add(node);
      }

      List<CFlowchartBase> cEFBList = fcContainer.FCList.FindAll(o => o.Kind == LANTALOR.Net.Utilities.FCKind.ExtModule);
      List<CExternalModule> castedEFBList = cEFBList.ConvertAll(x => (CExternalModule)x);
      castedEFBList.Sort(CompareEFBName);

      string namePrefix = "";
      TreeNode moduleNode = null;
      // A new module node is opened whenever ModuleName differs from the previous entry's. Entries
      // of one module only share a node when the sort leaves them adjacent.
      foreach (CExternalModule efb in castedEFBList)
      {
        if (namePrefix != efb.ModuleName)
        {
          namePrefix = efb.ModuleName;
          moduleNode = _nodeEFB.Nodes.Add(efb.ModuleName);
          _node2FC.Add(moduleNode, null);
        }
        LANTALOR.Net.Utilities.App.DebugAssert(moduleNode != null);

        TreeNode node = new TreeNode(efb.Name);
        _node2FC.Add(node, efb);
        SetNodeImageIndex(node);
        moduleNode.Nodes.Add(node);
      }
    }

    public void ExpandSubchartNode() 
    { 
      if (_nodeSubchart == null) return;
      _nodeSubchart.Expand();
    }

    #endregion

    private void SetNodeImageIndex(TreeNode node)
    {
    }

    private void SelectNode (TreeNode node)
    {
      // FullPath joins node texts with the tree's default backslash separator, so the part count
      // minus one is the depth. Example: "Flowchart\Standard 123...\Main" splits into 3 parts,
      // giving depth 2, a chart entry.
      int nodeDepth = node.FullPath.Split('\\').Length - 1;

      _flowchartTree.SelectedNode = node;

      // In ShowAll mode depth 0 is the root and depth 1 is a group; otherwise groups sit at depth 0.
      // Neither is treated as a chart.
      if (nodeDepth < (_nodeRoot != null ? 2 : 1)) // Ignore everything except bottom-tier nodes
        SelectedFlowchart = null;
      else
        SelectedFlowchart = _node2FC[node];
    }

    #region Special Purpose

    /// <summary>
    /// Programmatically move directly to a specific chart (when dialog is re-display after an error)
    /// </summary>
    /// <param name="chart"></param>
    public void SelectChart (CFlowchartBase chart)
    {
      TreeNode rNode = null;

      // Slow because this is a two-to-one lookup and must search with a loop!
      foreach (TreeNode node in _node2FC.Keys)
      {
        CFlowchartBase chrt = _node2FC[node];
        if (chrt is null)
          continue;

        if (chrt.OID == chart.OID)
        {
          rNode = node;
          break;
        }
      }
      LANTALOR.Net.Utilities.App.DebugAssert(rNode != null);
      SelectNode(rNode);
    }

    /// <summary>
    /// Sorts by module name followed by chart name, joined into one string, with an ordinal-culture
    /// string compare.
    /// </summary>
    public static int CompareEFBName(CExternalModule fc1, CExternalModule fc2)
    {
      string sortString1 = fc1.ModuleName + fc1.Name;
      string sortString2 = fc2.ModuleName + fc2.Name;
     
      return sortString1.CompareTo(sortString2);
    }

    #endregion

    #region Event Handlers

    private readonly Dictionary<TreeNode, CFlowchartBase> _node2FC;
    private readonly List<TreeNode> _expandableNodes;

    public CFlowchartBase SelectedFlowchart { get; private set; }

    public event Action<object, CFlowchartBase> FlowchartSelected_Event;

    private void FlowchartTree_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Every node in the tree must be registered in _node2FC, or this indexer throws. Group and
      // module nodes map to null, so selecting them raises no event.
      var fc = _node2FC[e.Node];
      if (fc is null)
        return;

      SelectedFlowchart = _node2FC[e.Node];
      FlowchartSelected_Event?.Invoke(this, SelectedFlowchart);
    }

    private void FlowchartTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
    { 
      if (e.Node == null) return; // Handles tiney circle in bottom-right corner

      // We need to draw the nodes out here because this is a Windows forms bug.  
      // By default, the tree control only highlights the selected nodes when the 
      // tree has focus.  Otherwise, the node does not appear to be selected. Infuriating.
      // From MSDN:
      //    You can configure the system-selected colors that the TreeView control uses 
      //    when drawing selected tree nodes. You configure the system colors by using 
      //    the SystemColors class, and changing the selected text and background properties 
      //    to the desired colors. Notice that the TreeView control's AreaInvalidated method 
      //    is also called. This causes the control to invalidate the nodes that are currently displayed, 
      //    so that they are redrawn with the new selected colors.

      // So, we handle the rendering here and always show the selected colors, even when we've lost focus

      bool nodeIsSelected = (e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected;

      // Handle selected nodes that would not properly be highlighted (pointer grabbed focus)
      if (nodeIsSelected)              
      {
        // Draw background highlight
        Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
        // With OwnerDrawText, e.Bounds covers only the label, so the highlight is drawn behind the
        // text and not across the whole row.
        e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);

        // (Don't use e.Graphics.DrawString as the text appears blurry)
        TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, SystemColors.HighlightText, TextFormatFlags.Default);
      }
      else
      {
        // Draw background highlight
        Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
        e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);

        // (Don't use e.Graphics.DrawString as the text appears blurry)
        TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, SystemColors.ControlText, TextFormatFlags.Default);
      }
    }

    private void FlowchartTree_DoubleClick(object sender, EventArgs e)
    {
      // Not currently used, but available
    }

    private void FlowchartTree_AfterCollapse(object sender, TreeViewEventArgs e)
    {
      SetNodeImageIndex(e.Node);
    }

    private void FlowchartTree_AfterExpand(object sender, TreeViewEventArgs e)
    {
      SetNodeImageIndex(e.Node);
    }
    #endregion Event Handlers

    #region Windows Forms Generated

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) 
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private System.ComponentModel.IContainer components = null;
    private TreeView _flowchartTree;

    private void InitializeComponent()
    {
      this._flowchartTree = new TreeView();
      this.SuspendLayout();
      // 
      // _flowchartTree
      // 
      this._flowchartTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowchartTree.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this._flowchartTree.HideSelection = false;
            this._flowchartTree.Location = new System.Drawing.Point(0, 0);
      this._flowchartTree.Name = "_flowchartTree";
      this._flowchartTree.Size = new System.Drawing.Size(150, 150);
      this._flowchartTree.TabIndex = 2;
      this._flowchartTree.AfterCollapse += new TreeViewEventHandler(this.FlowchartTree_AfterCollapse);
      this._flowchartTree.AfterExpand += new TreeViewEventHandler(this.FlowchartTree_AfterExpand);
      this._flowchartTree.DrawNode += new DrawTreeNodeEventHandler(this.FlowchartTree_DrawNode);
      this._flowchartTree.AfterSelect += new TreeViewEventHandler(this.FlowchartTree_AfterSelect);
      this._flowchartTree.DoubleClick += new EventHandler(this.FlowchartTree_DoubleClick);
      // 
      // FlowchartTreeControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._flowchartTree);
      this.Name = "FlowchartTreeControl";
      this.ResumeLayout(false);
    }

    #endregion Windows Forms Generated
  }
}
