namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// default(LantalorExpandDirection) is Down (0). Invalid (-1) lies outside the real direction
    /// range.
    /// </summary>
    public enum LantalorExpandDirection
    {
        lantalorExpandChartInvalid = -1,
        lantalorExpandChartDown = 0,
        lantalorExpandChartLeft = 1,
        lantalorExpandChartRight = 2,
        lantalorExpandChartUp = 3,
        lantalorExpandFit = 4
    }
}
