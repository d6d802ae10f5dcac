namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
  // The IOleDbControl Interface
  # region IOleDBControl Interface
  // This Interface can be Referenced by ANY OleDb Control that needs to know what Provider to Use to
  // Connect to the linked Database
  public interface IOleDbControl
  {
    // Pass Back to the Target Block what the Provider Should be
    void UpdateProvider();
  }
  # endregion
}
