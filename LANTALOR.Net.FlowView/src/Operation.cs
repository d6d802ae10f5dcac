/*
 * Records changes to a flow chart as operations, each a typed, named list of steps. Each step
 * captures one flow chart object (a block, connection, connector, row or note) or is a no-op
 * comment. RecorderOperation keeps steps in the order AddOperation is called and numbers them when
 * it dumps. Each step subclass takes its data at construction: deep copies of blocks and
 * connectors, the individual fields of a connection, and a snapshot of a note. The SwapOperation
 * methods overwrite a step's recorded data with that of another step of the same kind, leaving its
 * Action and ObjectType as they were. ToString gives each step a one-line text form for debug
 * output.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView
{
  /// <summary>
  /// Summary description for Operation.
  /// </summary>
  internal sealed class RecorderOperation
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// Gives each operation a fresh debug ID and an empty step list; the name passed in becomes
    /// Description, which is what ToString shows.
    /// </summary>
    internal RecorderOperation(RecorderOperationTypes type, string name)
    {
      // Post-increment: the first operation created gets 0 and the counter moves to 1, the second
      // gets 1, and so on, across every RecorderOperation.
      _itemID = _nextItemID++;
      Steps = new List<RecorderStep>();
      this.Type = type;
      Description = name;
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    /// <summary>
    /// Static, so one counter is shared by all instances; only the constructor reads and advances
    /// it.
    /// </summary>
    static int _nextItemID = 0; // for debugging

    readonly int _itemID; // for debugging

    #endregion - - - - - - Members - - - - - -

    #region - - - - - - Properties - - - - - -

    internal string Description { get; }

    internal RecorderOperationTypes Type { get; }

    /// <summary>
    /// Get-only, but the list itself can change: AddOperation, and any code holding the list, can
    /// add or remove steps.
    /// </summary>
    internal List<RecorderStep> Steps { get; }

    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -

    /// <summary>
    /// Appends at the end, so Steps keeps the order of the calls and Dump numbers steps in that
    /// order; List.Add accepts null and duplicate entries.
    /// </summary>
    public void AddOperation(RecorderStep step)
    {
      Steps.Add(step);
    }

    public override string ToString()
    {
      // For Description "Move" and ID 4 this gives "Move<ID:4>".
      return String.Format("{0}<ID:{1}>", Description, _itemID);
    }

    /// <summary>
    /// Writes a header line, then one indented line per step, made of the index, a comma and the
    /// step's ToString. Step 0 as a RowStep on row 3 prints "0, &lt;action&gt;: Row Index 3". It
    /// uses ToString, not each step's Dump. An empty list prints only the header.
    /// </summary>
    public void Dump()
    {
      Debug.WriteLine("Recorded Operation");
      Debug.Indent();
      for (int i = 0; i < Steps.Count; ++i)
      {
        Debug.WriteLine(String.Format("{0}, {1}", i, Steps[i].ToString()));
      }
      Debug.Unindent();
    }

    #endregion - - - - - - Methods - - - - - -

  } // end of class RecorderOperation

  /// <summary>
  /// Base of all recorded steps: holds which kind of flow chart object the step concerns and what
  /// was done to it, both fixed at construction. Subclasses supply the text form.
  /// </summary>
  internal class RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Constructors - - - - - -

    public RecorderStep(FlowChartObjectTypes objectType, RecorderStepActions operation)
    {
      ObjectType = objectType;
      Action = operation;
    }


    #endregion - - - - - - Constructors - - - - - -

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Properties - - - - - -

    internal FlowChartObjectTypes ObjectType { get; }

    internal RecorderStepActions Action { get; }

    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -

    #region - - - - - - Methods - - - - - -

    /// <summary>
    /// Presents a string corresponding to the step.
    /// </summary>
    /// <returns>
    /// Returns a string corresponding to the step.
    /// </returns>
    public override string ToString()
    {
      // A step whose type does not override ToString shows up in RecorderOperation.Dump as just
      // its index and a comma.
      return String.Empty;
    }
    /// <summary>
    /// Dumps the step.
    /// </summary>
    public virtual void Dump()
    {
    }

    #endregion - - - - - - Methods - - - - - -

    #endregion - - - - - - Methods - - - - - -

  } // end of class RecorderStep

  /// <summary>
  /// Step that concerns no object and carries only a text comment, which is its whole ToString
  /// output.
  /// </summary>
  class NoOpStep : RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// Uses FlowChartObjectTypes.None because no flowchart object is involved.
    /// </summary>
    public NoOpStep(string comment)
      : base(FlowChartObjectTypes.None, RecorderStepActions.NoOp)
    {
      _comment = comment;
    } // end of constructor

    public override string ToString()
    {
      return _comment;
    }

    public override void Dump()
    {
      Debug.WriteLine(ToString());
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    string _comment;
    #endregion - - - - - - Members - - - - - -
  } // end of class NoOpStep

  internal sealed class BlockStep : RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// Keeps three views of a block: the live block reference, the raw value of its OID as a long
    /// taken now, and what DeepCopy returns now. The block must not be null, since block.OID is
    /// read straight away.
    /// </summary>
    internal BlockStep(RecorderStepActions operation, CBlockBase block)
      : base(FlowChartObjectTypes.Block, operation)
    {
      _originalBlock = block;
      // Stored as a plain long, so the value stays as it was when recorded even if the live
      // block's OID changes later.
      _orginalUbid = (long)block.OID.RawValue;
      // RecordedBlock holds the result of DeepCopy, while OriginalBlock keeps the live object
      // itself.
      _recordedBlock = block.DeepCopy();
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    long _orginalUbid;
    CBlockBase _recordedBlock;

    CBlockBase _originalBlock;

    #endregion - - - - - - Members - - - - - -

    #region - - - - - - Properties - - - - - -

    internal long OrginalUbid { get { return _orginalUbid; } }

    internal CBlockBase RecordedBlock { get { return _recordedBlock; } }

    internal CBlockBase OriginalBlock { get { return _originalBlock; } }

    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -

    /// <summary>
    /// Takes over the other step's UBID and recorded block but keeps this step's OriginalBlock,
    /// Action and ObjectType. After a swap, OriginalBlock and RecordedBlock may therefore come from
    /// different blocks.
    /// </summary>
    internal void SwapOperation(BlockStep newBlockStep)
    {
      _orginalUbid = newBlockStep._orginalUbid;
      _recordedBlock = newBlockStep._recordedBlock;
    }

    /// <summary>
    /// Presents a string corresponding to the step.
    /// </summary>
    /// <returns>
    /// Returns a string corresponding to the step.
    /// </returns>
    public override string ToString()
    {
      // For a recorded block whose ToString is X and a UBID of 17, this gives "<action>: X
      // <UBID=17>".
      return String.Format("{0}: {1} <UBID={2}>", Action.ToString(), _recordedBlock.ToString(), _orginalUbid);
    }
    /// <summary>
    /// Dumps the step.
    /// </summary>
    public override void Dump()
    {
      Debug.WriteLine(ToString());
    }

    #endregion - - - - - - Methods - - - - - -
  } // end of class BlockStep

  internal sealed class ConnectionStep : RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// Copies the connection's fields into this step rather than keeping a reference to the
    /// Connection, naming both ends by block address. sourceBlock and connection must not be null.
    /// </summary>
    public ConnectionStep(RecorderStepActions operation, CBlockBase sourceBlock,
      Connection connection) : base(FlowChartObjectTypes.Connection, operation)
    {
      _connectionType = connection.Type;
      _sourceAddress = sourceBlock.Address;
      // A connection with no destination block is recorded as BlockAddress.None, which ToString
      // prints as DstBlk=null.
      if (connection.DestBlock == null)
        _destAddress = BlockAddress.None;
      else
        _destAddress = connection.DestBlock.Address;
      _sourceAnchor = connection.SourceAnchor;
      _destAnchor = connection.DestAnchor;
      _oneScanWait = connection.OneScanWait;
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    ConnectionType _connectionType;
    BlockAddress _sourceAddress;
    BlockAddress _destAddress;

    Anchor _sourceAnchor;
    Anchor _destAnchor;

    bool _oneScanWait;

    #endregion - - - - - - Members - - - - - -

    #region - - - - - - Properties - - - - - -

    internal ConnectionType ConnectionType { get { return _connectionType; } }

    internal BlockAddress SourceAddress { get { return _sourceAddress; } }

    internal BlockAddress DestAddress { get { return _destAddress; } }

    internal Anchor SourceAnchor { get { return _sourceAnchor; } }

    internal Anchor DestAnchor { get { return _destAnchor; } }

    internal bool OneScanWait { get { return _oneScanWait; } }
    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -


    /// <summary>
    /// Overwrites all six recorded fields with the other step's values; Action and ObjectType stay
    /// as this step's own.
    /// </summary>
    public void SwapOperation(ConnectionStep newConnectionStep)
    {
      _connectionType = newConnectionStep.ConnectionType;
      _sourceAddress = newConnectionStep._sourceAddress;
      _destAddress = newConnectionStep._destAddress;
      _sourceAnchor = newConnectionStep._sourceAnchor;
      _destAnchor = newConnectionStep._destAnchor;
      _oneScanWait = newConnectionStep._oneScanWait;
    }

    /// <summary>
    /// Presents a string corresponding to the step.
    /// </summary>
    /// <returns>
    /// Returns a string corresponding to the step.
    /// </returns>
    public override string ToString()
    {
      // The two formats differ only in the last field: the destination address, or the literal
      // null when it is BlockAddress.None. Anchor names are looked up in App.DbgAnchorNames,
      // indexed by each anchor value.
      return _destAddress != BlockAddress.None
        ? string.Format("{0}: Connection <SrcBlk={1}, Type='{2}',SrcA={3},DstA={4},DstBlk={5}>", Action,
          _sourceAddress.ToString(), _connectionType.ToString(), LANTALOR.Net.Utilities.App.DbgAnchorNames[_sourceAnchor],
          LANTALOR.Net.Utilities.App.DbgAnchorNames[_destAnchor], _destAddress.ToString())
        : string.Format("{0}: Connection <SrcBlk={1}, Type='{2}',SrcA={3},DstA={4},DstBlk=null>", Action,
          _sourceAddress.ToString(), _connectionType.ToString(), LANTALOR.Net.Utilities.App.DbgAnchorNames[_sourceAnchor],
          LANTALOR.Net.Utilities.App.DbgAnchorNames[_destAnchor]);
    }
    /// <summary>
    /// Dumps the step.
    /// </summary>
    public override void Dump()
    {
      Debug.WriteLine(ToString());
    }

    #endregion - - - - - - Methods - - - - - -

  } // end of class ConnectionStep

  internal sealed class ConnectorStep : RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// Stores the connector ID as passed in plus a DeepCopy of the connector. Unlike block,
    /// connection and note steps there is no SwapOperation; the Connector setter replaces the
    /// recorded copy instead.
    /// </summary>
    internal ConnectorStep(RecorderStepActions operation, int connectorID, FCEConnector connector)
      : base(FlowChartObjectTypes.Connector, operation)
    {
      _connectorID = connectorID;
      _connector = connector.DeepCopy();
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    int _connectorID;
    FCEConnector _connector;

    #endregion - - - - - - Members - - - - - -

    #region - - - - - - Properties - - - - - -

    internal int ConnectorID { get { return _connectorID; } }

    /// <summary>
    /// Setting this replaces the recorded connector but leaves ConnectorID unchanged.
    /// </summary>
    internal FCEConnector Connector
    {
      get { return _connector; }
      set { _connector = value; }
    }
    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -

    /// <summary>
    /// Presents a string corresponding to the step.
    /// </summary>
    /// <returns>
    /// Returns a string corresponding to the step.
    /// </returns>
    public override string ToString()
    {
      // For connector ID 2 this gives "<action>: Connector #2 <...>", with the copy's own ToString
      // inside the angle brackets.
      return String.Format("{0}: Connector #{1} <{2}>", Action.ToString(), _connectorID, _connector.ToString());
    }
    /// <summary>
    /// Dumps the step.
    /// </summary>
    public override void Dump()
    {
      Debug.WriteLine(ToString());
    }

    #endregion - - - - - - Methods - - - - - -

  } // end of class ConnectorStep

  internal sealed class RowStep : RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// Records only the row index, with no copy of the row's content.
    /// </summary>
    public RowStep(RecorderStepActions operation, int rowIndex)
      : base(FlowChartObjectTypes.Row, operation)
    {
      _rowIndex = rowIndex;
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    int _rowIndex;

    #endregion - - - - - - Members - - - - - -

    #region - - - - - - Properties - - - - - -

    internal int RowIndex { get { return _rowIndex; } }

    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -

    /// <summary>
    /// Presents a string corresponding to the step.
    /// </summary>
    /// <returns>
    /// Returns a string corresponding to the step.
    /// </returns>
    public override string ToString()
    {
      return String.Format("{0}: Row Index {1}", Action.ToString(), _rowIndex);
    }
    /// <summary>
    /// Dumps the step.
    /// </summary>
    public override void Dump()
    {
      Debug.WriteLine(ToString());
    }

    #endregion - - - - - - Methods - - - - - -

  } // end of class RowStep

  internal sealed class NoteStep : RecorderStep
  {
    #region - - - - - - Constructors / Destructors - - - - - -

    /// <summary>
    /// The ID is stored even when the note is null, so ToString can still name the note by ID.
    /// </summary>
    public NoteStep(RecorderStepActions operation, Int64 noteID, CNote note)
      : base(FlowChartObjectTypes.Note, operation)
    {
      _noteID = noteID;
      _recordedNote = Snapshot(note, noteID);
    }

    /// <summary>
    /// A copy of the note as it is now (text, font with its style, position, size, flags), so later
    /// edits of the live note do not change what this step restores.
    /// </summary>
    private static CNote Snapshot(CNote note, Int64 noteID)
    {
      // A null note gives a null snapshot, so RecordedNote is null and ToString falls back to
      // "Note ID-" plus the ID.
      if (note == null) return null;
      // A note with no row, or whose row has no table, is returned as it is, so the step keeps the
      // live note rather than a copy.
      if (note.Row == null || note.Row.Table == null) return note;
      // From here on a new note is built from the live one, and its ID is then set to the step's
      // noteID, so RecordedNote.ID and NoteID agree.
      var copy = new CNote(note);
      copy.ID = noteID;
      // With a null font, the copy keeps whatever font the copy constructor gave it.
      if (note.Font != null) copy.Font = note.Font;
      copy.Deleted = note.Deleted;
      return copy;
    }

    #endregion - - - - - - Constructors / Destructors - - - - - -

    #region - - - - - - Members - - - - - -

    Int64 _noteID;

    CNote _recordedNote;

    #endregion - - - - - - Members - - - - - -

    #region - - - - - - Properties - - - - - -

    internal Int64 NoteID { get { return _noteID; } }

    internal CNote RecordedNote { get { return _recordedNote; } }

    #endregion - - - - - - Properties - - - - - -

    #region - - - - - - Methods - - - - - -

    /// <summary>
    /// Takes both the ID and the recorded note from the other step and keeps this step's Action.
    /// Afterwards both steps refer to the same RecordedNote object.
    /// </summary>
    public void SwapOperation(NoteStep newNoteOp)
    {
      _noteID = newNoteOp.NoteID;
      _recordedNote = newNoteOp.RecordedNote;
    }

    /// <summary>
    /// Presents a string corresponding to the step.
    /// </summary>
    /// <returns>
    /// Returns a string corresponding to the step.
    /// </returns>
    public override string ToString()
    {
      // With no recorded note and ID 12 this gives "<action>: Note ID-12"; otherwise the note's
      // own ToString follows the colon.
      return Action.ToString() + ": " + (_recordedNote == null ? "Note ID-" + _noteID : _recordedNote.ToString());
    }
    /// <summary>
    /// Dumps the step.
    /// </summary>
    public override void Dump()
    {
      Debug.WriteLine(ToString());
    }

    #endregion - - - - - - Methods - - - - - -

  } // end of class NoteStep

} // end of namespace LANTALOR.Net.FlowView
