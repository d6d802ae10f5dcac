namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// lantalorDestBottom and lantalorDestYes share 0, so they compare equal and cannot be told
    /// apart.
    /// </summary>
    public enum LantalorDestTypes
    {
        lantalorDestBottom = 0,
        lantalorDestNo = 1,
        lantalorDestYes = 0
    }
}
