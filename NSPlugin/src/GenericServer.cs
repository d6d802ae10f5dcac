using System;

namespace NSPlugin
{
    /// <summary>
    /// Callback for registering an item. AppItemHandle is the ID used later as
    /// DeviceItemValue.Handle.
    /// </summary>
    public delegate int AddItem
        (
        int AppItemHandle,      // App defined handle for item, immutable
        string ItemId,          // IN - Item to add
        int AccessRights,       // OPCAccess Rights
        object InitValue,       // Initial value of item
        short quality,          // Initial quality of item
        DateTime timestamp,    // Initial timestamp
        int scanRate            // Requested scan rate
        );

    /// <summary>
    /// Bit flags; All is the OR of the three event kinds (1|2|4 = 7).
    /// </summary>
    [Flags]
    public enum EventType
    {
        SimpleEvent = 1,
        TrackingEvent = 2,
        ConditionEvent = 4,
        All = 7
    }

    [Flags]
    public enum EventFilter
    {
        ByEvent = 1,
        ByCategory = 2,
        BySeverity = 4,
        ByArea = 8,
        BySource = 16
    }

    public enum EventBrowseType
    {
        Area = 1,
        Source = 2
    }

    [Flags]
    public enum ConditionState
    {
        Enabled = 1,
        Active = 2,
        Acked = 4
    }

    [Flags]
    public enum EventChangeMask
    {
        ActiveState = 0x00000001,
        AckState = 0x00000002,
        EnableState = 0x00000004,
        Quality = 0x00000008,
        Severity = 0x00000010,
        SubCondition = 0x00000020,
        Message = 0x00000040,
        Attribute = 0x00000080
    }

    public enum ClientUpdateHandlingMode
    {
        ManyChanges,
        ManyItems
    }

    public enum ExeStartMode
    {
        Partial,
        Full
    }

    public delegate int DeleteItem(int AppItemHandle);

    /// <summary>
    /// Values match the lookupMode codes returned by GetModeDefinitions.
    /// </summary>
    public enum BROWSEMODE
    {
        REAL = 0,
        // represents actual data <device>.<publication>.<tag name>
        VIRTUAL = 2 // represents a virtual view of the data
        // <folder>.<sub folder>...<item>
    }
}
