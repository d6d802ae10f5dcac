using System;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// The chart model seen from the project: loading, building and the chart list operations
    /// that CFlowWorks carries out.
    /// </summary>
    public interface IFlowWorks
    {
        CFCContainer FCContainer { get; }
        bool HasChanges { get; }
        void Load();
        void Build();
        void BuildFlowchart(COID fcOID);
        CFlowchart NewChart(FCKind fcKind);
    }

    /// <summary>
    /// The relation a compare operator tests; Always marks operators that are not comparisons.
    /// </summary>
    public enum CompareToken
    {
        Always = 0,
        EQ,
        GT,
        GE,
        LT,
        LE
    }

    /// <summary>
    /// The action a control block applies to one data item. A cleared node holds -1.
    /// </summary>
    public enum ControlAction
    {
        TurnOn = 0,
        TurnOff,
        PulseOneBit,
        Start,
        Stop,
        Reset,
        ClearAppend,
        Increment,
        Decrement
    }

    /// <summary>
    /// What a com block does with its port.
    /// </summary>
    public enum ComOperation
    {
        Undefined = 0,
        Read,
        Write,
        Control
    }

    /// <summary>
    /// The kind of a block's outgoing connection, stored as ConnectionTypeID in the chart file.
    /// </summary>
    public enum ConnectionType
    {
        Out = 0,
        Yes = 1,
        No = 2
    }

    /// <summary>
    /// The trace state of a block or connection shown by the editor.
    /// </summary>
    public enum EasyTracStates
    {
        NotActive = 0,
        Off,
        Never,
        Sometimes,
        Always
    }

    /// <summary>
    /// The colour coding of an editor block.
    /// </summary>
    public enum ColorFlowType
    {
        None = 0
    }

    /// <summary>
    /// The framing bytes of a wait statement in the compiled token stream.
    /// </summary>
    public enum TokenID : byte
    {
        WaitBeginToken = 0x57, // 'W'
        WaitEndToken   = 0x77, // 'w'
        EndToken       = 0x3B, // ';'
        CodeMarker     = 0xFF
    }

    /// <summary>
    /// The side of an editor block a connection attaches to.
    /// </summary>
    public enum Attachment
    {
        None = 0,
        Top,
        Bottom,
        Left,
        Right
    }
}
