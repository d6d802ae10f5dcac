using System;
using System.Collections.Generic;

namespace LANTALOR.Net.FlowView.EasyTrac
{
  // The Main Interface for EasyTrac Functions
  internal interface IEasyTrac
  {
    /// <summary>
    /// Call before any other member; the debug and EasyTrac calls below assume an open connection.
    /// </summary>
    void Connect();
    void Disconnect();
    bool IsConnected();
    // Set RTE in Debug Mode
    short DebugModeOn();
    // Remove RTE from Debug Mode
    short DebugModeOff();
    // Turning EasyTrac On and Off
    short EasyTracOn(short chartNumber, List<int> debugContext);
    /// <summary>
    /// Turning EasyTrac off for a chart does not clear its history; EasyTracClearHistory does that
    /// separately.
    /// </summary>
    short EasyTracOff(short chartNumber);
    // EasyTrac Selection Select to Update
    short EasyTracUpdateStatus(Dictionary<int, Tuple<int, byte[]>> easyTracFlowCharts, bool historicalMode);
    // EasyTrac Status in RTE Clear
    short EasyTracClearHistory(Dictionary<int, Tuple<int, byte[]>> easyTracFlowCharts);
    /// <summary>
    /// Single-chart form of the clear; the dictionary overload clears every listed chart in one
    /// call.
    /// </summary>
    short EasyTracClearHistory(short chartNumber);
  }
}
