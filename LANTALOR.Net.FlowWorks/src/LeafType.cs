/*
 * Flags where Both (3) is Left (1) combined with Right (2).
 */
namespace LANTALOR.Net.FlowWorks
{
    using System;

    [Flags]
    public enum LeafType
    {
        Both = 3,
        Left = 1,
        None = 0,
        Right = 2
    }
}
