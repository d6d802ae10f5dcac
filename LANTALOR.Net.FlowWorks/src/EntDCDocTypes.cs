namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// Bit flags. entDocAllSolterel is 0xFFFFFFF7, every bit except entDocVisio (8).
    /// </summary>
    public enum EntDCDocTypes : uint
    {
        entDocNone = 0u,
        entDocCharts = 1u,
        entDocLibCharts = 2u,
        entDocScreens = 4u,
        entDocVisio = 8u,
        entDocAllSolterel = 4294967287u,
        entDocAll = 4294967295u
    }
}
