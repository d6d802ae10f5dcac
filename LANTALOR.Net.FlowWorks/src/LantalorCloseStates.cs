namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// lantalorQCDoNotClose is 0, so an uninitialized value means do not close.
    /// </summary>
    public enum LantalorCloseStates
    {
        lantalorQCClose = 1,
        lantalorQCDoNotClose = 0,
        lantalorQCStayUp = 2
    }
}
