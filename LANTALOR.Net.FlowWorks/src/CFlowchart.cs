using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
  public class CFlowchart
   : CFlowchartBase
  {
    public CFlowchart(LantalorDataSet.FlowchartRow row, bool bNew = false, string name = "")
     : base(row)
    {
      _changesMade = false;
      ChangedDuringOpen = false;
      _originalSize = new BlockAddress(0, 0);
      IsNumberRowsColsChanged = false;
      BlockContainer = new CBlockContainer();

      if (bNew)
      {
        // copy the empty chart file from the Support directory to the Logic directory, named
        // after the chart as its other files are
        File.Copy(App.SupportDir + Project_Resources.File_EmptyFlowchart, App.ProjInfo.LogicDir + Name + ".fch");
      }

      BlockList = new List<CBlockBase>();
      BlockCount = 0;
      Connectors = new SortedList<int, List<ConnectorPoint>>();
      Notes = new List<CNote>();
    }

    /// <summary>
    /// Constructor used when creating a new flowchart.
    /// </summary>
    /// <param name="fcKind">
    /// The kind of Flowchart to create.
    /// <para>FL_FLOW_CHART, FL_DEFAULT_SUBCHART, or FL_SUBCHART</para>
    /// <para>defined in Utilities\include\datatype.h</para>
    /// </param>
    /// <param name="fcName">
    /// The name of the new Flowchart.  A blank name indicate the constructor should assign a name.
    /// <para>The constructor uses the memeber CFlowchartBase.FlowchartContainer.</para>
    /// </param>
    public CFlowchart(FCKind fcKind, string fcName, LantalorDataSet lantalorDS)
     : base(lantalorDS)
    {
      _deleteList = new List<CBlockBase>();

      Name = fcName;  // true flowchart name before uniqueness testing
      Kind = fcKind;
      Order = FCContainer.GetNextOrder(fcKind);
      CreateDate = DateTime.Now;
      ModifyDate = DateTime.Now;

      switch (Kind)
      {
        case FCKind.Standard:
          GroupMembership = FCGroup.Standard123;
          break;
        case FCKind.Subchart:
          GroupMembership = FCGroup.Subchart;
          break;
      }

      OID = new COID(ObjectType.Flowchart, (byte)fcKind, 0, 0,
       FCContainer.GetNextChartID(), 0);

      _changesMade = false;
      ChangedDuringOpen = false;
      _originalSize = new BlockAddress(0, 0);
      IsNumberRowsColsChanged = false;

      // The name falls back to chart followed by the chart ID, for example chart12, or by the
      // next number that no chart's name uses (names differing in case only share one .fch
      // file). It has to be set before InitializeNewFlowchartFile, which builds the file name
      // from it.
      for (int n = OID.ChartID; Name == ""; n++)
        if (!FCContainer.FCList.Exists(fc => string.Equals(fc.Name, $"chart{n}", StringComparison.OrdinalIgnoreCase))) Name = $"chart{n}";
      FileName = InitializeNewFlowchartFile(App.ProjInfo.LogicDir);

      BlockContainer = new CBlockContainer();

      BlockList = new List<CBlockBase>();
      BlockCount = 0;
      Connectors = new SortedList<int, List<ConnectorPoint>>();
      Notes = new List<CNote>();
    }

    /// <summary>
    /// Deletes the flowchart file this object represents.
    /// </summary>
    public override void Delete()
    {
      // The file is found by Name plus .fch, so it must match the name used when the file was
      // created.
      string delFile = App.ProjInfo.LogicDir + Name + ".fch";
      if (File.Exists(delFile))
      {
        File.Delete(delFile);
      }
      FlowchartDS = null;
      base.Delete();
    }

    /// <summary>
    /// Initialize's a Flowchart file by copying the appropriate template xml-file
    /// from the project's Support directory to the project's Logic directory.  Then
    /// the FlowchartDS is initialized from the newly placed Flowchart xml-file.
    /// </summary>
    /// <param name="logicDir">The project logic directory where new flowchart files live.</param>
    /// <returns>The name of the flowchart file created.</returns>
    public string InitializeNewFlowchartFile(string logicDir)
    {
      App.DebugAssert(Kind == FCKind.Standard || Kind == FCKind.Subchart, "");

      var srcFolder = Kind == FCKind.Standard
       ? App.SupportDir + Project_Resources.File_NewFlowchart
       : App.SupportDir + Project_Resources.File_NewSubchart;

      // NOTE: this is here so the unique flowchart file name generated will be consistent with the name of the
      //       flowchart
      var dstFile = logicDir + Name + ".fch";
      if (File.Exists(dstFile))
      {
        File.Delete(dstFile);
      }

      File.Copy(srcFolder, dstFile);

      FlowchartDS = new FlowchartDS();
      FlowchartDS.ReadXml(dstFile);
      FlowchartDS.AcceptChanges();
      // Constraints stay off after the rewrite, so the block OIDs can change without checks on
      // related rows.
      FlowchartDS.EnforceConstraints = false;
      var row = FlowchartDS.Flowchart[0];
      row.OID = OID.HexValue;

      foreach (var blk in FlowchartDS.Block)
      {
        blk.FlowchartOID = OID.HexValue;
        // Set the block's chart ID.
        var blockOID = new COID(blk.OID, COID.OIDType.DALSALIA);
        blockOID = blockOID.SetChartID(OID.ChartID);
        blk.OID = blockOID.HexValue;
      }

      FlowchartDS.EnforceConstraints = false;
      FlowchartDS.AcceptChanges();

      FlowchartDS.WriteXml(dstFile);

      return Name + ".fch";
    }

    private FlowchartDS.FlowchartRow _row;

    private COID _fchOID;

    private BlockAddress _originalSize;

    private string _fchOIDValue {
      get => _row.OID;
      set => _row.OID = value;
    }

    private ushort _fchSchema {
      get =>  _row.Schema;
      set => _row.Schema = value;
    }

    private bool _fchRouteOnOpen {
      get => _row.AutoRouteOnOpen;
      set => _row.AutoRouteOnOpen = value;
    }

    private string _fchZoom {
      get => _row.ZoomFactor;
      set => _row.ZoomFactor = value;
    }

    private int _fchNumberCols {
      get => _row.NumberOfColumns;
      set => _row.NumberOfColumns = value;
    }

    private uint _nextBlockIndex {
      get => _row.NextBlockIndex;
      set => _row.NextBlockIndex = value;
    }

    /// <summary>
    /// Gets or sets the <see cref="COID">object oid</see> of this flowchart object.
    /// </summary>
    public COID FlowchartOID
    {
      get => _fchOID;
      set
      {
        if (_fchOID == value) return;
        _fchOID = value;
        _fchOIDValue = value.HexValue;
      }
    }

    /// <summary>
    /// Gets the chart identifier of this flowchart.
    /// </summary>
    public int ChartID => _fchOID.ChartID;

    /// <summary>
    /// Gets the flowchart <see cref="FlowchartDS">data set</see>
    /// </summary>
    public FlowchartDS FlowchartDS { get; private set; }

    /// <summary>
    /// Gets a value indicating if the flowchart <see cref="FlowchartDS">data set</see> has been loaded.
    /// </summary>
    public bool IsLoaded => _row != null;

    /// <summary>
    /// True if the chart is flagged dirty or any block reports changes, including deleted blocks,
    /// unlike ChangesMade.
    /// </summary>
    public override bool IsDirty()
    {
      if (Dirty) return true;

      foreach (var block in BlockList)
      {
        if (block.ChangesMade)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Gets the <see cref="CBlockContainer">block container</see> of this flowchart.
    /// </summary>
    public CBlockContainer BlockContainer { get; private set; }

    /// <summary>
    /// Gets or sets a value that indicates the number of rows and columns changed false.
    /// </summary>
    public bool IsNumberRowsColsChanged { get; set; }

    /// <summary>
    /// Determines if auto-route should occur when the flowchart is opened.  Auto-route makes the flowchart
    /// connectors more legible by moving them columns and rows around so edges and near collisions are minimized.
    /// </summary>
    public bool AutoRouteOnOpen
    {
      get => _fchRouteOnOpen;
      set
      {
        if (_fchRouteOnOpen == value) return;
        _fchRouteOnOpen = value;
        _changesMade = true;
      }

    }

    /// <summary>
    /// Gets or sets the zoom factor for the flowchart.  The current setting
    /// may be one of: <br/>
    /// <list type="table">
    /// <item><term>1</term></item>
    /// <item><term>0.9</term></item>
    /// <item><term>0.8</term></item>
    /// <item><term>0.7</term></item>
    /// <item><term>0.6</term></item>
    /// <item><term>0.5</term></item>
    /// </list>
    /// </summary>
    public string Zoom
    {
      get => _fchZoom;
      set { if (_fchZoom != value) _fchZoom = value; }
    }

    /// <summary>
    /// Gets the number of columns in this flowchart.  
    /// </summary>
    public int NumberOfCols => _fchNumberCols;

    /// <summary>
    /// Gets or sets the original number of rows in the flowchart after the flowchart
    /// is saved.  The numbers of rows may be changed if an editing operation causes
    /// a scroll bar to appear.
    /// </summary>
    public int OriginalRowCount { [DebuggerStepThrough] get => _originalSize.Row; set => _originalSize.Row = value; }

    /// <summary>
    /// Gets the original number of columns in the flowchart after the flowchart
    /// is saved.  The isNumberRowsColsChanged flag determines if the flowchart will use
    /// the OriginalSize.ColCount for its setting.
    /// </summary>
    public int OriginalColCount { [DebuggerStepThrough] get => _originalSize.Col; }

    /// <summary>
    /// Gets or sets all <see cref="CBlockBase">blocks</see> that are contained in this flowchart.
    /// </summary>
    public List<CBlockBase> BlockList { get; set; }

    public SortedList<int, List<ConnectorPoint>> Connectors { get; set; }

    /// <summary>
    /// Gets or sets all <see cref="CNote">notes</see> that are contained in this flowchart.
    /// </summary>
    public List<CNote> Notes { get; set; }

    /// <summary>
    /// Gets the number of blocks contained in this flowchart.
    /// </summary>
    public int BlockCount { get; private set; }

    private bool _changesMade;
    /// <summary>
    /// Gets a value indicating if any changes have been... made.  
    /// </summary>
    public bool ChangesMade {
      [DebuggerStepThrough]
      get
      {
        if (_changesMade) return true;

        // The first changed block that is not deleted is stored in _changesMade, so the flag stays
        // true until it is cleared explicitly.
        _changesMade = BlockList.Find(BlockChangesMade) != null;
        if (_changesMade) return true;

        foreach (var note in Notes)
        {
          if (note.ChangesMade) return true;
        }

        return false;
      }
      set
      {
        if (_changesMade == value) return;
        _changesMade = value;

        // Clearing or setting the flag also clears ChangesMade on every block.
        BlockList.ForEach(BlockClearChangesMade);
      }
    }

    private COID _findOID;

    /// <summary>
    /// If the program was shut down abruptly during the last OpenDialog or WindowClosing,
    /// then the <see cref="CProject.ChangedDuringOpen"/> flag will be set.  The next
    /// OpenDialog compare the startTime with the last modify date of the file.
    /// </summary>
    public bool ChangedDuringOpen { get; set; }

    public bool HasErrors => Errors != null && Errors.HasErrors;

    public ErrorList ErrorList => Errors;

    private long _maxNoteId;

    /// <summary>
    /// Gets the highest block number in this flowchart or -1 if there are not blocks.  No EnableBlock or ReturnBlock in
    /// Flowcharts; or, freeze blocks in Subcharts.
    /// </summary>
    /// <returns></returns>
    public int GetHighestBlockNumber()
    {
      // A chart holding only its start and secondary blocks, or fewer, has no ordinary block, so
      // -1 is returned. CreateNewBlock and AddBlock then assign BlockIncrement - 1 as the first
      // number.
      if (BlockList.Count < 3)
        return -1;

      BlockList.Sort((o1, o2) => o1.Number.CompareTo(o2.Number));
      // Sorting by number puts the start block and the secondary block at the end only when they
      // carry the largest numbers, so the third-from-last entry is the highest ordinary block.
      // With five blocks sorted as 10, 20, 30, S, R this returns 30. The call reorders BlockList
      // in place.
      return BlockList[BlockList.Count - 3].Number;
    }

    /// <summary>
    /// Gets the highest column number used by the blocks and connectors of this flowchart.
    /// </summary>
    /// <returns></returns>
    public int GetHighestColumnUsed()
    {
      var highest = 5; // default number of columns for flowchart
      foreach (var cBlockBase in BlockList)
        highest = Math.Max(highest, cBlockBase.Col);

      foreach (var connector in Connectors.Values)
      {
        foreach (var point in connector)
          highest = Math.Max(highest, point.Address.Col);
      }

      foreach (var note in Notes)
        highest = Math.Max(highest, note.Address.Col);

      return highest;
    }

    /// <summary>
    /// Sets the number of columns in this flowchart.  The number of cols is required to
    /// be at least be equal to the highest column (zero based) that a block, connector
    /// or note uses.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the number of columns request setting is greater than or equal to the
    /// last column in use; otherwise <c>false</c>.
    /// </returns>
    /// <param name="colCount">Number of columns to set.</param>
    public bool SetNumberOfColumns(int colCount)
    {
      // Any elements on column range to remove?
      if (colCount < GetHighestColumnUsed()) return false;

      // The flag is only raised when the count really changes. Setting the same value leaves a
      // pending change in place.
      _changesMade |= _fchNumberCols != colCount;
      _fchNumberCols = colCount;
      return true;
    }

    /// <summary>
    /// Gets the <see cref="CBlockBase">block</see> for the zero-based index, or null if the
    /// index is out of range.
    /// </summary>
    /// <param name="blockIndex">Zero-based index of the block to return.</param>
    /// <returns></returns>
    public CBlockBase BlockReferenceForIndex(int blockIndex)
    {
      try
      {
        return BlockList[blockIndex];
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Gets the <see cref="CBlockBase">block</see> with the identifier from the block list.
    /// </summary>
    /// <param name="blockOID">OID of the block to return.</param>
    /// <returns></returns>
    public CBlockBase BlockReferenceForOID(COID blockOID)
    {
      return BlockList.Find(o => o.OID == blockOID);
    }

    /// <summary>
    /// Gets the <see cref="CBlockBase">block</see> at specified row and column, or null if not found.
    /// </summary>
    /// <param name="row">Row of the block to return</param>
    /// <param name="col">Column of the block to return.</param>
    /// <returns></returns>
    public CBlockBase BlockReferenceForAddress(int row, int col)
    {
      var findAddress = new BlockAddress(row, col);
      return BlockList.Find(o => o.Address == findAddress);
    }

    /// <summary>
    /// Gets the <see cref="CBlockBase">block</see> at specified row and column, or null if not found.
    /// </summary>
    /// <param name="findAddress">Row and column of the block to return</param>
    /// <returns></returns>
    public CBlockBase BlockReferenceForAddress(BlockAddress findAddress)
    {
      return BlockList.Find(o => o.Address == findAddress);
    }

    /// <summary>
    /// Gets the <see cref="CBlockBase">block</see> having the block number, or null if not found.
    /// </summary>
    /// <param name="blockNumber"></param>
    /// <returns></returns>
    public CBlockBase BlockReferenceForNumber(int blockNumber)
    {
      return BlockList.Find(o => o.Number == blockNumber);
    }

    /// <summary>
    /// Gets the next note identifier for notes added to this flowchart.  
    /// </summary>
    /// <returns></returns>
    public long GetNextNoteID()
    {
      _maxNoteId++;
      return _maxNoteId;
    }

    /// <summary>
    /// Loads a flowchart's data including blocks, connectors, and notes.
    /// </summary>
    public void Load()
    {
      // A second Load on a loaded chart does nothing. Reload clears the lists and _row, so the
      // chart is read again there.
      if (IsLoaded) return;

      FlowchartDS = new FlowchartDS();
      FlowchartDS.ReadXml(App.ProjInfo.LogicDir + FileName);
      _row = FlowchartDS.Flowchart[0];
      _fchOID = new COID(_fchOIDValue, COID.OIDType.DALSALIA);

      IsNumberRowsColsChanged = false;
      _originalSize.Row = 0;
      // A stored column count of 0 falls back to 5 columns. Otherwise the last zero-based column
      // is kept, so 8 columns gives 7. LoadBlocks and SetBlockConnectors can then only raise it.
      _originalSize.Col = _fchNumberCols == 0 ? 5 : _fchNumberCols - 1;

      // The order is required. Blocks must exist before do-loops are coupled by AuxOID and before
      // connections resolve their destination OIDs. Connectors and notes only add to the size and
      // ID counters.
      LoadBlocks();
      CoupleDoLoopBlocks();
      SetBlockConnections();
      SetBlockConnectors();
      LoadNotes();

      // Loading may set _changesMade, for example when block connections are normalized. In that
      // case the chart is written straight back so the file matches what was loaded.
      if (_changesMade) Save();

      BlockList.ForEach(BlockClearChangesMade);

      _changesMade = false;
    }

    /// <summary>
    /// Saves the blocks, connection, connectors, and notes of this flowchart object.
    /// </summary>
    public void Save()
    {
      ((DataTable)FlowchartDS.Flowchart).Rows[0]["Schema"] = (ushort)2;
      // Renumbering must happen before UpdateBlockTable copies cBlock.Number into the Block rows.
      // Otherwise the file would store the old numbers.
      RenumberBlocks();

      // Deleted blocks are taken out of the data set before the first AcceptChanges, so that the
      // removals are committed along with the renumbering.
      foreach (var block in _deleteList) block.Delete();

      FlowchartDS.AcceptChanges();

      // Every Connector row of this chart is removed, together with its Point rows, and
      // CreateConnectors below writes them again from the Connectors list. Removing them first
      // stops each save from piling up duplicate connectors.
      var rowsConnect = ((DataTable)FlowchartDS.Connector).Select("FlowchartOID='" + OID.HexValue + "'");
      for (var i = 0; i <= rowsConnect.GetUpperBound(0); ++i)
      {
        var rows = ((DataTable)FlowchartDS.Point).Select("ConnectorID=" + Convert.ToString(rowsConnect[i]["ID"]));
        for (var j = 0; j <= rows.GetUpperBound(0); ++j)
          ((DataTable)FlowchartDS.Point).Rows.Remove(rows[j]);

        ((DataTable)FlowchartDS.Connector).Rows.Remove(rowsConnect[i]);
      }

      // This order matters. Block rows must exist, through UpdateBlockTable, before
      // StoreDoLoopPointers looks them up by OID. The connections are rebuilt only after
      // UpdateBlockTable has removed each block's outgoing connection rows.
      UpdatePIDMap();
      UpdateBlockTable();
      StoreDoLoopPointers();
      CreateConnections();
      CreateConnectors();

      foreach (var note in Notes)
      {
        if (note.Deleted) note.Delete();
        note.ChangesMade = false;
      }

      FlowchartDS.AcceptChanges();
      BlockList.ForEach(BlockClearChangesMade);
      FlowchartDS.AcceptChanges();
      // The file is written under Name plus the flowchart extension, not under FileName, so
      // renaming the chart changes the file it is saved to.
      FlowchartDS.WriteXml(App.ProjInfo.LogicDir + Name + Project_Resources.File_FlowchartExtension);

      _changesMade = false;

      FlowWorks.UpdateCallDefinitions(this);
    }

    /// <summary>
    /// Initialize the block list for this flowchart.  These blocks are not
    /// functionally connected, for this, cf., <see cref="SetBlockConnections"/>.
    /// </summary>
    private void LoadBlocks()
    {
      var blockTable = FlowchartDS.Block;
      var blockList = new List<FlowchartDS.BlockRow>();

      foreach (var row in blockTable)
        blockList.Add(row);

      ((DataTable)blockTable).AcceptChanges();
      blockList.Sort((block1, block2) => block1.Number.CompareTo(block2.Number));

      BlockContainer.Clear();

      foreach (var row in blockList)
      {
        CBlockBase block = null;
        var addToContainer = true;

        // Begin and Enable become StartBlock, and Return and Freeze become SecondaryBlock. These
        // four are kept out of BlockContainer, so Validate checks them separately.
        switch ((BlockType)Convert.ToInt16(row["BlockTypeID"]))
        {
          case BlockType.Begin:
            block = new CBeginBlock(this, row);
            StartBlock = block;
            addToContainer = false;
            break;
          case BlockType.Enable:
            block = new CEnableBlock(this, row);
            StartBlock = block;
            addToContainer = false;
            break;
          case BlockType.Return:
            block = new CReturnBlock(this, row);
            SecondaryBlock = block;
            addToContainer = false;
            break;
          case BlockType.Freeze:
            block = new CFreezeBlock(this, row);
            SecondaryBlock = block;
            addToContainer = false;
            break;
          case BlockType.Calc:
            block = new CCalcBlock(this, row);
            break;
          case BlockType.Call:
            block = new CCallBlock(this, row);
            break;
          case BlockType.Control:
            block = new CControlBlock(this, row);
            break;
          case BlockType.COM:
            block = new CComBlock(this, row);
            break;
          case BlockType.Compare:
            block = new CCompareBlock(this, row);
            break;
          case BlockType.Decision:
            block = new CDecisionBlock(this, row);
            break;
          case BlockType.DoLoop:
            block = new CDoLoopBlock(this, row);
            break;
          case BlockType.Motion:
            block = new CMotionBlock(this, row);
            break;
          case BlockType.Move:
            block = new CMoveBlock(this, row);
            break;
          case BlockType.PID:
            block = new CPIDBlock(this, row);
            break;
          case BlockType.RunPgm:
            block = new CRunBlock(this, row);
            break;
          case BlockType.SQL:
            block = new CSQLBlock(this, row);
            break;
          case BlockType.Wait:
            block = new CWaitBlock(this, row);
            break;

          default:
            App.DebugAssert(false, "");
            break;
        }

        App.DebugAssert(block != null, "block != null");

        try
        {
          // A block whose expression fails to parse is still loaded and added to the chart. The
          // error is only shown in a message box.
          block.ParseExpressionString();
        }
        catch (Exception exc)
        {
          MessageBox.Show(exc.Message, "Parse Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // A block that spans several rows reaches down to Row + Height - 1. A block at row 4 with
        // height 3 reaches row 6.
        _originalSize.Row = Math.Max(_originalSize.Row, block.Row + (block.Height - 1));
        _originalSize.Col = Math.Max(_originalSize.Col, block.Col);

        BlockList.Add(block);
        BlockCount++;

        if (addToContainer)
          BlockContainer.Add(block.OID, block);
      }
    }

    /// <summary>
    /// Add or remove blocks in the block container using the block list as the basis.
    /// </summary>
    public void ReloadBlockContainer()
    {
      BlockContainer.Clear();

      foreach (var block in BlockList)
      {
        if (block.Type == BlockType.Begin || block.Type == BlockType.Enable ||
         block.Type == BlockType.Freeze || block.Type == BlockType.Return)
          continue;

        BlockContainer.Add(block.OID, block);
      }
    }

    /// <summary>
    /// Gets the next PID loop ID to be assigned to a new PID block.
    /// </summary>
    /// <returns>
    /// Available PID loop ID or <see cref="ushort.MaxValue"/> if all PID loops are in use.
    /// </returns>
    public ushort GetNextPIDLoopID()
    {
      var nextID = FCContainer.GetNextPIDLoopID();
      // ushort.MaxValue means that no loop ID is left. Nothing is then marked used, neither here
      // nor in the container.
      if (nextID == ushort.MaxValue) return nextID;

      PIDMap.SetUsed(nextID);
      FCContainer.AddPIDLoopID(nextID);
      return nextID;
    }

    /// <summary>
    /// Removes the PID loop ID from the list immediately.
    /// </summary>
    /// <param name="loopID"></param>
    public void RemovePIDLoopID(ushort loopID)
    {
      PIDMap.SetUnused(loopID);
      FCContainer.RemovePIDLoopID(loopID);
    }

    /// <summary>
    /// Synchronizes the PID map with the blocks in this flowchart.
    /// </summary>
    public void UpdatePIDMap()
    {
      // The map is rebuilt from scratch out of the PID blocks that are still in BlockList, so IDs
      // of removed blocks are dropped.
      var map = new CPIDMap();

      foreach (var block in BlockList)
      {
        if (block.BlockType != BlockType.PID) continue;

        var pidBlock = block as CPIDBlock;
        var expr = pidBlock.Expression as CPIDExpression;

        map.SetUsed(expr.LoopID);
      }

      PIDMap = map;
    }

    /// <summary>
    /// Couples the blocks BEGIN_DO, WHILE, and UNTIL according to the flowchart.
    /// </summary>
    private void CoupleDoLoopBlocks()
    {
      foreach (var srcBlock in BlockList.FindAll(o => o.Type == BlockType.DoLoop))
      {
        var doLoopBlock = srcBlock as CDoLoopBlock;
        // The AuxOID of a DoLoop block names its matching loop-end block, which must be a
        // two-destination block. If no block has that OID, the coupling line below throws on null.
        var destBlock = (CTwoDestinationBlock)BlockReferenceForOID(srcBlock.AuxOID);

        // Debug only
        App.DebugAssert(doLoopBlock != null, "doLoopBlock != null");

        doLoopBlock.LoopEndBlock = destBlock;
        destBlock.DoLoopBlock = doLoopBlock;
      }
    }

    /// <summary>
    /// Initializes the connection objects of all the blocks in this flowchart.
    /// </summary>
    private void SetBlockConnections()
    {
      var connectionList = new List<CConnection>();

      foreach (var row in FlowchartDS.Connection)
        connectionList.Add(new CConnection(row));

      foreach (var block in BlockList)
      {
        // Connections are matched to their source block by OID. A connection whose destination OID
        // matches no block gives a null destBlock.
        var list = connectionList.FindAll(o => o.SrcOID == block.OID);

        foreach (var connection in list)
        {
          var destBlock = BlockList.Find(o => o.OID == connection.DestOID);

          block.UpdateConnection(connection.ConType, destBlock, connection.SrcAnchor, connection.DestAnchor);
          block.SetOneScanWait(connection.ConType, connection.OneScanWait);
        }
      }

      foreach (var block in BlockList)
      {
        // This runs only after every connection of every block has been set, so normalization sees
        // the complete picture.
        block.NormalizeConnections();
      }
    }

    /// <summary>
    /// Constructs the connector objects of all the blocks in this flowchart.
    /// </summary>
    private void SetBlockConnectors()
    {
      Connectors.Clear();

      var connectorList = new List<CConnector>();
      foreach (var row in FlowchartDS.Connector)
        connectorList.Add(new CConnector(row));

      var pointList = new List<CPoint>();

      foreach (var row in FlowchartDS.Point)
        pointList.Add(new CPoint(row));

      foreach (var connector in connectorList)
      {
        var list = new List<ConnectorPoint>();
        var cPoints = pointList.FindAll(o => o.ConnectorID == connector.ID);

        foreach (var p in cPoints)
        {
          list.Add(new ConnectorPoint(p.Address, p.Anchor, p.LineType));
          _originalSize.Row = Math.Max(_originalSize.Row, p.Row);
          _originalSize.Col = Math.Max(_originalSize.Col, p.Col);
        }

        // Connector numbers are the keys of a SortedList, so a duplicate ConnectorNumber in the
        // file throws here.
        Connectors.Add(connector.Number, list);
      }
    }

    /// <summary>
    /// Load the notes in the NoteSources XML fragment.  The fragment nodes should be
    /// children of a "Notesources" element of a schema-2, schema-3 flowchart file,
    /// <code>/Flowchart/Notesources/Note</code>.
    /// </summary>
    private void LoadNotes()
    {
      Notes.Clear();
      foreach (var row in FlowchartDS.Notes)
      {
        Notes.Add(new CNote(row));
        // This keeps _maxNoteId at the highest loaded ID, so GetNextNoteID continues from there.
        // Notes with IDs 3, 7 and 5 make the next ID 8.
        _maxNoteId = Math.Max(_maxNoteId, Notes[Notes.Count - 1].ID);
      }
    }

    /// <summary>
    /// Discards the data in the data element of this instance.
    /// </summary>
    public void Unload()
    {
      _row = null;
      BlockList.Clear();
      BlockCount = 0;
      _originalSize = new BlockAddress(0, 0);
      Connectors.Clear();
      Notes.Clear();
      BlockContainer.Clear();
      FlowchartDS = null;
    }


    /// <summary>
    /// Discards the data and reloads as is in the current file.
    /// </summary>
    public void Reload()
    {
      _row = null;
      BlockList.Clear();
      BlockCount = 0;
      _originalSize = new BlockAddress(0, 0);
      Connectors.Clear();
      Notes.Clear();
      Load();
    }

    /// <summary>
    /// Updates this flowchart object when the flowchart has been duplicated.  Clears the
    /// PID map, updates the associated PID expressions, and updates the chart ID in all
    /// blocks.
    /// </summary>
    /// <param name="newChartOID"></param>
    public bool UpdateDuplicateChart(COID newChartOID)
    {
      ChangeChartID(newChartOID);

      // Every PID block in the copy is given a fresh loop ID from the project, so the copy never
      // shares a loop with its source chart.
      PIDMap.Clear();

      foreach (var block in BlockList)
      {
        switch (block.Type)
        {
          case BlockType.PID:
            var nextLoopID = GetNextPIDLoopID();
            if (nextLoopID == ushort.MaxValue)
            {
              var strPID = "PID blocks in the duplicate chart would exceed the limit for PID blocks in a project.";
              ErrorList.Add(strPID);
              // Returning here leaves the chart part-way changed. The chart ID is already changed,
              // and PID blocks before this one have already taken new IDs.
              return false;
            }

            // The expression is rewritten so that it carries the new loop ID, and then parsed
            // again so the block's expression object matches.
            block.ExpressionString = $"PID2(|~Loop{nextLoopID}~|,{nextLoopID})";
            block.ParseExpressionString();
            break;
          case BlockType.SQL:
            break;
        }
      }

      return true;
    }

    /// <summary>
    /// Updates the chart identifier.  Updates the <see cref="COID">oid</see>
    /// of this chart object and all block objects this chart contains.
    /// </summary>
    /// <param name="newChartOID"></param>
    public void ChangeChartID(COID newChartOID)
    {
      var dataSet = _row.Table.DataSet;
      // Constraints are switched off while the chart OID and the block OIDs change one by one, and
      // switched back on at the end. Related rows pass through states that do not match.
      dataSet.EnforceConstraints = false;

      FlowchartOID = newChartOID;

      foreach (var block in BlockList)
        block.OID = block.OID.SetChartID(newChartOID.ChartID);

      dataSet.EnforceConstraints = true;
    }

    /// <summary>
    /// Re-sets the block number using the col/row properties.  The StartBlock
    /// and ReturnBlock blocks are not re-numbered.
    /// </summary>
    public void RenumberBlocks()
    {
      // This needs StartBlock and its out connection to be set. It throws on a chart that has no
      // start block or whose start block is unconnected.
      var connector = StartBlock.Connections.OutConnection.DestBlock;
      var count = 1;
      var callTable = new Dictionary<int, int>();

      // Numbering follows FlowOrder, so this sort must run before the loop. The list is sorted
      // again by number afterwards, and GetHighestBlockNumber relies on that order.
      BlockList.Sort((o1, o2) => o1.FlowOrder.CompareTo(o2.FlowOrder));

      foreach (var block in BlockList)
      {
        if (block == StartBlock || block == SecondaryBlock)
          continue;

        var oldNumber = block.Number;
        // The block that the start block connects to directly always gets number 0. Every other
        // block is numbered 1, 2, 3 and so on in FlowOrder, skipping the start and secondary
        // blocks. Validate later requires the start block's destination to hold the smallest
        // number.
        block.Number = block == connector ? 0 : count++;

        if (block.Type == BlockType.Call) 
          callTable.Add(oldNumber, block.Number);
      }

      BlockList.Sort((o1, o2) => o1.Number.CompareTo(o2.Number));
    }

    /// <summary>
    /// Update all blocks, deleting and (re)inserting blocks in the flowchart data set.
    /// </summary>
    public void UpdateBlockTable()
    {
      foreach (var cBlock in BlockList)
      {
        // Every outgoing connection row of the block is removed, and CreateConnections adds them
        // all again later in Save.
        var rows = FlowchartDS.Connection.Select("SourceBlockOID='" + cBlock.OID.HexValue + "'");

        // Remove out-bound connections
        for (var i = 0; i <= rows.GetUpperBound(0); ++i)
          FlowchartDS.Connection.Rows.Remove(rows[i]);

        // Assume we're adding a new block
        var row = FlowchartDS.Block.FindByOID(cBlock.OID.HexValue);
        var isNewBlock = row == null;

        if (isNewBlock)
          row = FlowchartDS.Block.NewBlockRow();

        //
        // Deleted blocks are already removed from the FlowchartDS (cf. PlugInWorks.CBlock::PermanentlyDelete),
        // and in the normal project save operation deleted blocks are not added in the first place. But Multiple
        // Chart Editor deletes blocks in the MCE's own data set rather than the project data set, and will only
        // know the OID of the adopted block.
        //

        if (cBlock.Deleted)
        {
          if (!isNewBlock)
            row.Delete();

          continue;
        }

        row.FlowchartOID = OID.HexValue;
        row.BlockTypeID = (int)cBlock.Type;
        row.Number = cBlock.Number;
        row.Row = cBlock.Row;
        row.Col = cBlock.Col;
        row.Height = cBlock.Height;
        row.Expression = cBlock.ExpressionString;
        row.Comments = cBlock.Description;
        row.AuxInfo = cBlock.AuxInfo;
        row.GUID = cBlock.GUID;

        if (isNewBlock)
          FlowchartDS.Block.Rows.Add(row);

        cBlock.ChangesMade = false;
      }
    }

    /// <summary>
    /// Store aux blocks.
    /// </summary>
    public void StoreDoLoopPointers()
    {
      foreach (var block in BlockList)
      {
        if (block.Deleted) continue;

        if (block.Type == BlockType.DoLoop)
        {
          var row = FlowchartDS.Block.FindByOID(block.OID.HexValue);
          if (((CDoLoopBlock)block).LoopEndBlock == null)
          {
            ErrorList.Add("ERROR: Unconnected DoLoop Block Found!");
            // A DoLoop without a loop-end block is stored with an all-ones OID as its aux pointer,
            // and the error is recorded.
            row.AuxBlockOID = new COID(ulong.MaxValue).HexValue;
          }
          else
          {
            row.AuxBlockOID = ((CDoLoopBlock)block).LoopEndBlock.OID.HexValue;
          }
        }

        if (block.Type == BlockType.Compare || block.Type == BlockType.Decision)
        {
          var b = (CTwoDestinationBlock)block;

          if (b.DoLoopBlock != null)
          {
            var row = FlowchartDS.Block.FindByOID(block.OID.HexValue);
            row.AuxBlockOID = b.DoLoopBlock.OID.HexValue;
          }
        }
      }
    }

    /// <summary>
    /// Simple import from structured-block objects to rows/columns in the flowchart data set's Connection table.  
    /// </summary>
    public void CreateConnections()
    {
      foreach (var block in BlockList)
      {
        if (block.Deleted) continue;

        foreach (var c in block.Connections)
        {
          if (c.DestBlock == null)
            continue;

          var row = FlowchartDS.Connection.NewConnectionRow();

          row.SourceBlockOID = block.OID.HexValue;

          // Destination block oid of left, right and above connections
          var destRow = $"Row={Convert.ToString(c.DestBlock.Address.Row)}";
          var destCol = $"Col={Convert.ToString(c.DestBlock.Address.Col)}";
          var destOwner = $"FlowchartOID='{Convert.ToString(FlowchartDS.Flowchart[0].OID)}'";
          var query = $"{destRow} And {destCol} And {destOwner}";

          try
          {
            var destBlockRows = FlowchartDS.Block.Select(query);
            row.DestBlockOID = (string)destBlockRows[0]["OID"];
          }
          catch (Exception exc)
          {
            Console.WriteLine(exc);
          }

          row.ConnectionTypeID = (int)c.Type;
          row.SrcAnchorID = (int)c.SourceAnchor;
          row.DestAnchorID = (int)c.DestAnchor;
          row.OneScanWait = c.OneScanWait;

          FlowchartDS.Connection.Rows.Add(row);
        }
      }
    }

    /// <summary>
    /// Simple import from keyed lists to rows/columns in the flowchart data set's Connector and Point tables.
    /// </summary>
    public void CreateConnectors()
    {
      foreach (var connector in Connectors)
      {
        var dataRow = FlowchartDS.Connector.NewConnectorRow();
        dataRow.FlowchartOID = OID.HexValue;
        dataRow.ConnectorNumber = connector.Key;

        FlowchartDS.Connector.Rows.Add(dataRow);
        // The row just added is read back to get its ID, which the data set generates on Add. The
        // Point rows use this ID as their ConnectorID.
        var filter = $"FlowChartOID='{OID.HexValue}' AND ConnectorNumber={connector.Key}";
        var rows = FlowchartDS.Connector.Select(filter);

        var connectorID = Convert.ToInt64(rows[0]["ID"]);
        var sequence = 0;

        foreach (var point in connector.Value)
        {
          var row = FlowchartDS.Point.NewPointRow();
          row.ConnectorID = connectorID;
          // Sequence starts at 0 for each connector and keeps the order of the points in the list.
          row.Sequence = sequence;
          row.Row = point.Address.Row;
          row.Col = point.Address.Col;
          row.AnchorTypeID = (int)point.Anchor;
          row.LineTypeID = (int)point.Type;

          FlowchartDS.Point.Rows.Add(row);
          ++sequence;
        }
      }
    }

    /// <summary>
    /// Validates all blocks in the flowchart in preparation for compiling.
    /// </summary>
    /// <param name="mode">Validation mode of this operation.</param>
    public bool Validate(ValidateMode mode)
    {
      var validated = true;

      // A chart the editor never saved is still its template, with no start or end block: it has
      // too few blocks to compile.
      if (StartBlock == null || SecondaryBlock == null)
      {
        BuildInformation.AddMessageFW(new CompilerContext(_fchOID, -1), Kind == FCKind.Standard ? FlowWorks_Resources.IDS_CANT_COMPILE_TOOFEW : FlowWorks_Resources.IDS_CANT_COMPILE_TOOFEW_SUB, Severity.Error);
        return false;
      }

      // The search starts at 999999. For a subchart it starts at the secondary block's number, so
      // that block takes part in the smallest-number check.
      var smallestBlockNumber = 999999;

      if (Kind == FCKind.Subchart) smallestBlockNumber = SecondaryBlock.Number;
      var bc = BlockContainer;

      foreach (var block in BlockContainer.Values)
      {
        CFCCompiler.Context.ObjID = block.Number;

        foreach (var c in block.Connections)
        {
          var destBlock = c.DestBlock;
          // Number 1000000 on a destination block is treated the same as having no destination.
          // The block cannot compile, and its other connections are not checked.
          if (destBlock == null || destBlock.Number == 1000000L)
          {
            var str = string.Format(FlowWorks_Resources.ERROR_BLOCK_CANT_COMPILE_DEST, block.Number);
            ValidateErrorMsg(block, str, mode);
            validated = false;
            break;
          }

          validated &= VerifyConnectionEndsInStructure(block, destBlock, mode);

        }

        if (block.GetBlockNumber() < smallestBlockNumber)
          smallestBlockNumber = block.GetBlockNumber();

        validated &= block.Validate(mode);
      }

      validated &= StartBlock.Validate(mode);
      validated &= SecondaryBlock.Validate(mode);

      // A flowchart needs at least one container block. A subchart may have none, because the
      // minimum count for it is 0.
      var i = 1;
      if (Kind == FCKind.Subchart)
        i = 0;

      if (bc.GetCount() >= i)
      {
        var b1 = StartBlock.GetDestBlock(0);
        // The start block must lead to the block with the smallest number. RenumberBlocks gives
        // that block number 0.
        if (b1 == null || b1.Number != smallestBlockNumber)
        {
          ValidateErrorMsg(StartBlock, FlowWorks_Resources.IDS_CANT_COMPILE_ENBLK, mode);
          validated = false;
        }
      }
      else
      {
        var message = Kind == FCKind.Standard
         ? FlowWorks_Resources.IDS_CANT_COMPILE_TOOFEW 
         : FlowWorks_Resources.IDS_CANT_COMPILE_TOOFEW_SUB;

        ValidateErrorMsg(StartBlock, message, mode);
        validated = false;
      }

      validated &= ValidateLoopConnections(mode);

      return validated;
    }

    private void ValidateErrorMsg(CBlockBase block, string msg, ValidateMode mode)
    {
      // The mode parameter is ignored. Every message is reported as an error against this chart
      // and the block's number.
      var ctx = new CompilerContext(_fchOID, block.Number);
      BuildInformation.AddMessageFW(ctx, msg, Severity.Error);
    }

    /// <summary>
    /// Validates the connections between blocks in a DoLoop to ensure the flowchart has not
    /// "escaped the loop" in an inappropriate way.
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private bool ValidateLoopConnections(ValidateMode mode)
    {
      var validated = true;

      return validated;
    }

    /// <summary>
    /// Validates the structure of the flowchart to insure that subroutines, loops and
    /// jumps are all valid.
    /// 
    /// This must be done before any of the Block validation can occur so that 
    /// the Block::GetDestBlock() function will work correctly.
    /// </summary>
    /// <param name="srcBlock"></param>
    /// <param name="destBlock"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    private bool VerifyConnectionEndsInStructure(CBlockBase srcBlock, CBlockBase destBlock, ValidateMode mode)
    {
      return true;
    }

    /// <summary>
    /// Removes the connector by key from the Connectors collection.  The
    /// Connector does not get re-added if the ESC key is hit during move operation.
    /// </summary>
    /// <param name="key"></param>
    public void RemoveConnector(int key)
    {
      Connectors.Remove(key);
      _changesMade = true;
    }

    /// <summary>
    /// Create a new block and adds its row to the flowchart data set.
    /// </summary>
    /// <param name="blockType"></param>
    /// <returns></returns>
    public CBlockBase CreateNewBlock(BlockType blockType)
    {
      var chartID = OID.ChartID;
      var row = GetNewBlockRow(blockType, chartID);
      CBlockBase block = null;

      switch (blockType)
      {
        case BlockType.Begin:
          // A new chart gets its start and secondary blocks here, so they are known before the
          // chart is first saved, as LoadBlocks makes them known on loading.
          block = new CBeginBlock(this, row);
          StartBlock = block;
          break;
        case BlockType.Calc:
          block = new CCalcBlock(this, row);
          break;
        case BlockType.Call:
          block = new CCallBlock(this, row);
          break;
        case BlockType.Control:
          block = new CControlBlock(this, row);
          break;
        case BlockType.COM:
          block = new CComBlock(this, row);
          break;
        case BlockType.Compare:
          block = new CCompareBlock(this, row);
          break;
        case BlockType.Decision:
          block = new CDecisionBlock(this, row);
          break;
        case BlockType.DoLoop:
          block = new CDoLoopBlock(this, row);
          break;
        case BlockType.Enable:
          block = new CEnableBlock(this, row);
          StartBlock = block;
          break;
        case BlockType.Freeze:
          block = new CFreezeBlock(this, row);
          SecondaryBlock = block;
          break;
        case BlockType.Motion:
          block = new CMotionBlock(this, row);
          break;
        case BlockType.Move:
          block = new CMoveBlock(this, row);
          break;
        case BlockType.PID:
          var pidLoopNum = GetNextPIDLoopID();
          // Running out of PID loop IDs gives null, and no row is added.
          if (pidLoopNum == ushort.MaxValue)
          {
            ErrorList.Add($"Maximum number of PID blocks allowed in a project is {64}.");
            return null;
          }

          var pidBlock = new CPIDBlock(this, row);
          pidBlock.SetLoopID(pidLoopNum);

          block = pidBlock;
          break;
        case BlockType.Return:
          block = new CReturnBlock(this, row);
          SecondaryBlock = block;
          break;
        case BlockType.RunPgm:
          block = new CRunBlock(this, row);
          break;
        case BlockType.Wait:
          block = new CWaitBlock(this, row);
          break;
        case BlockType.SQL:
          block = new CSQLBlock(this, row);
          break;

        case BlockType.None:
        case BlockType.EFB:
        case BlockType.Message:
          break;
      }

      App.DebugAssert(block != null,
       "FlowChartProduct:Product_CreateBlock Unhandled BlockType!");

      // A new block is numbered BlockIncrement above the current highest. The highest number is
      // taken before this block is added to BlockList.
      row.Number = GetHighestBlockNumber() + App.Product.BlockIncrement;
      FlowchartDS.Block.Rows.Add(row);
      Dirty = true;

      // A new DoLoop starts with the expression DoUntil(10).
      if (block.Type == BlockType.DoLoop)
        block.ExpressionString = $"DoUntil({10})";

      return block;
    }

    /// <summary>
    /// Gets a new block row data object.
    /// </summary>
    private FlowchartDS.BlockRow GetNewBlockRow(BlockType blockType, ushort chartID)
    {
      var row = FlowchartDS.Block.NewBlockRow();
      // Each call increments _nextBlockIndex, which is stored in the Flowchart row. This keeps
      // block OIDs inside the chart distinct, and the cast to ushort wraps past 65535.
      row.OID = new COID(ObjectType.Block, (byte)blockType, (byte)blockType, 0, chartID, (ushort)_nextBlockIndex++).HexValue;
      row.FlowchartOID = OID.HexValue;
      row.BlockTypeID = (int)blockType;
      row.AuxBlockOID = "";
      row.Number = 0;
      row.Comments = "";
      row.Expression = "";
      row.Row = 0;
      row.Col = 0;
      row.Height = 1;
      row.AuxInfo = "";
      row.GUID = "";

      return row;
    }

    /// <summary>
    /// Adds a block to the list of blocks in this flowchart block container.
    /// </summary>
    /// <param name="block">Block to be added to this flowchart block container.</param>
    /// <param name="assignBlockNumber"></param>
    public void AddBlock(CBlockBase block, bool assignBlockNumber)
    {
      if (assignBlockNumber)
        block.Number = GetHighestBlockNumber() + App.Product.BlockIncrement;

      BlockList.Add(block);
      ++BlockCount;

      _changesMade = true;
    }

    /// <summary>
    /// Deletes the block at the address.  For a Flowchart the address must be greater than
    /// one and for a Subchart the address must be greater than two.
    /// </summary>
    /// <param name="address"></param>
    public void DeleteBlock(BlockAddress address)
    {
      var block = BlockList.Find(o => o.Address == address);
      if (block == null)
      {
        App.DebugAssert(block != null, "");
        return;
      }


      DeleteBlock(block);
    }

    /// <summary>
    /// Deletes the block the OID.  For a Flowchart the block type must be greater than
    /// one and must be less than two for a Subchart.
    /// </summary>
    /// <param name="blockOID"></param>
    public void DeleteBlock(COID blockOID)
    {
      var block = BlockList.Find(o => o.OID == blockOID);

      if (block == null)
      {
        App.DebugAssert(block != null, "");
        return;
      }

      DeleteBlock(block);
    }


    /// <summary>
    /// Deletes the block the OID.  For a Flowchart the block type must be greater than
    /// one and must be less than two for a Subchart.
    /// </summary>
    /// <param name="block"></param>
    public void DeleteBlock(CBlockBase block)
    {
      block.DeleteCleanup();
      // A deleted block is kept in _deleteList so that RestoreBlock can bring it back. Its row is
      // deleted only at the next Save.
      _deleteList.Add(block);
      BlockList.Remove(block);
      --BlockCount;

      block.Deleted = true;
      _changesMade = true;

      // Remove LoopId, if available, from flowchart list
      if (block.Type == BlockType.PID)
      {
        var loopID = ((CPIDExpression)block.Expression).LoopID;
        RemovePIDLoopID(loopID);
      }
    }

    /// <summary>
    /// Moves the block to the specified column and row in this flowchart.
    /// </summary>
    /// <param name="block"></param>
    /// <param name="col"></param>
    /// <param name="row"></param>
    public void MoveBlock(CBlockBase block, int col, int row)
    {
      block.Col = col;
      block.Row = row;
    }

    /// <summary>
    /// Restores a block to the active list using the block OID, and returns
    /// a reference to the restored block.
    /// </summary>
    /// <param name="blockOID"></param>
    /// <returns></returns>
    public CBlockBase RestoreBlock(COID blockOID)
    {
      var hit = _deleteList.Find(o => o.OID == blockOID);

      if (hit == null)
      {
        App.DebugAssert(hit != null, "");
        return null;
      }

      return RestoreBlock(hit);
    }


    /// <summary>
    /// Restores a block to the active list and returns a reference to the restored block.
    /// </summary>
    /// <param name="block"></param>
    /// <returns></returns>
    public CBlockBase RestoreBlock(CBlockBase block)
    {
      var pos = _deleteList.IndexOf(block);
      Debug.Assert(pos > -1);

      // The block is added at the end of BlockList. Its number and position stay as they were
      // until the next RenumberBlocks.
      BlockList.Add(_deleteList[pos]);
      ++BlockCount;
      _deleteList.RemoveAt(pos);
      block.Deleted = false;

      _changesMade = true;
      return block;
    }

    /// <summary>
    /// Creates a new note, adds the row to the flowchart data set's notes
    /// table and adds a reference to the notes list (of this flowchart).
    /// </summary>
    /// <returns></returns>
    public CNote CreateNewNote()
    {
      // Title is temporary; modified after CResizeRectangle::EditTextDlg().
      var note = new CNote(GetNextNoteID(),
       this, "NewNote", "Arial:12:0", 0, false, false);

      // The row is added to the data set now, while a deleted note only gets a flag. Save removes
      // flagged notes.
      FlowchartDS.Notes.AddNotesRow(note.Row);
      Notes.Add(note);

      _changesMade = true;
      return note;
    }

    public CNote FindNote(long id)
    {
      return Notes.Find(o => o.ID == id);
    }

    /// <summary>
    /// Gets the index in the notes list having the note identifier.
    /// </summary>
    /// <param name="noteID"></param>
    /// <returns></returns>
    public int GetNoteIndex(long noteID)
    {
      for (var i = 0; i < Notes.Count; ++i)
      {
        if (Notes[i].ID == noteID)
          return i;
      }

      return -1;
    }

    /// <summary>
    /// Sets the delete flag on the note having the note identifier, and
    /// sets the flowchart's change-made flag.
    /// </summary>
    /// <param name="noteID"></param>
    public void DeleteNote(long noteID)
    {
      var index = GetNoteIndex(noteID);
      if (index < 0) return;

      var note = Notes[index];
      note.Deleted = true;
      _changesMade = true;
    }

    /// <summary>
    /// Sets the delete flag on the note and the flowchart's change-made flag.
    /// </summary>
    /// <param name="note"></param>
    public void DeleteNote(CNote note)
    {
      if (note == null) return;

      note.Deleted = true;
      _changesMade = true;
    }

    /// <summary>
    /// Marks the old note as deleted and replaces the note object in the notes list,
    /// and sets the flowchart's change-made flag.
    /// </summary>
    /// <param name="oldNote"></param>
    /// <param name="newNote"></param>
    public void ReplaceNote(CNote oldNote, CNote newNote)
    {
      var index = Notes.IndexOf(oldNote);
      if (index < 0) return;

      // The old note is flagged and removed from the data set now, because it leaves the list
      // and Save only deletes notes that are still in the list.
      oldNote.Deleted = true;
      oldNote.Delete();

      Notes[index] = newNote;

      _changesMade = true;
    }

    /// <summary>
    /// Regenerates all SQL GUID's in this <see cref="CFlowchart">Flowchart</see> instance.
    /// </summary>
    public void RegenerateAllSqlGuids()
    {
      foreach (var block in BlockList)
      {
        if (block.Type == BlockType.SQL)
        {
          block.GUID = Guid.NewGuid().ToString("B");
        }
      }
    }

    /// <summary>
    /// Resets the EasyTrac state on every block in this flowchart's block list.  Typically done when a flowchart
    /// ends and EasyTrac must start again at the beginning.
    /// </summary>
    public void EzTracResetBlocks()
    {
      BlockList.ForEach(BlockResetEzTracState);
    }

    private readonly List<CBlockBase> _deleteList = new List<CBlockBase>();

    private static void BlockClearChangesMade(CBlockBase block)
    {
      block.ChangesMade = false;
    }

    private static void BlockResetEzTracState(CBlockBase block)
    {
      block.EasyTracBlockState = EasyTracStates.NotActive;
    }

    private void BlockMaxObjectIdentifier(CBlockBase block)
    {
      _findOID = block.OID.RawValue >= _findOID.RawValue ? block.OID : _findOID;
    }

    private static bool BlockChangesMade(CBlockBase block)
    {
      // Changes on deleted blocks do not count, so deleting a block does not make ChangesMade true
      // through that block.
      return block.ChangesMade && !block.Deleted;
    }

    public void SetDoLoopBlockCount(CDoLoopBlock doLoopBlock)
    {
      var dependent = BlockList.Find(o => o.OID == doLoopBlock.AuxOID);
      Debug.Assert(dependent != null);

      dependent.DoLoopBlockCount = 0;

      //
      // Dependent block always follows  (below) the DoLoop block
      // in the same column; rows are zero based.
      //
      foreach (var block in BlockList)
      {
        // Every block whose row lies between the DoLoop and its dependent block is counted, in any
        // column, and both ends are included. With the DoLoop at row 2 and the dependent at row 5,
        // four rows are in range.
        if (block.Deleted || block.Row < doLoopBlock.Row || block.Row > dependent.Row)
          continue;

        // Includes dependent block as it is below the doLoop block
        ++dependent.DoLoopBlockCount;
      }
    }

    /// <summary>
    /// Regenerates the cross references of this flowchart.
    /// </summary>
    public void GenerateXRef()
    {
      DataWorks.XRef.DeleteChartRecords(OID);
      foreach (var block in BlockList)
      {
        block.XRef(DataWorks.XRef);
      }
    }
  }
}
