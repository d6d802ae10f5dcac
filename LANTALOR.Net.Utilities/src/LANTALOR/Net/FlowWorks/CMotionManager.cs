namespace LANTALOR.Net.FlowWorks {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using LANTALOR.Net.Utilities;
  using LANTALOR.Net.Utilities.Resources;
  using static LANTALOR.Net.Utilities.DataSets.LantalorDataSet;

  /// <summary>
  /// Manages the dynamic association between a list of motion controllers and the commands
  /// </summary>
  public class CMotionManager {
    private readonly MotionControllersDataTable _motionDT;
    public readonly List<CMotionController> ControllerList;
    private CMotionController _allCommandController;
    public const int nNUMBER_OF_MOTION_PARMS = 5;

    /// <summary>
    /// The file must hold four sections in this fixed order: [Controllers], [Commands],
    /// [SubCommands], [Inclusions]. Each loop stops on the next line starting with "[" and leaves
    /// it in line for the next section's assert. Blank lines are skipped. The asserts only run in
    /// debug builds.
    /// </summary>
    public CMotionManager(MotionControllersDataTable motionDT) {
      _motionDT = motionDT;
      ControllerList = new List<CMotionController>();
      // read the motion definitions file from the support directory
      string infile = App.SupportDir + Project_Resources.File_MotionDefs;
      using (StreamReader reader = new StreamReader(infile)) {
        string line;
        // read the list of all controllers
        line = reader.ReadLine();
        Debug.Assert(line == "[Controllers]");
        while((line = reader.ReadLine()) != null) {
          if(line.StartsWith("[")) {
            break;
          }
          if(line == "") {
            continue;
          }
          CMotionController controller = new CMotionController(line);
          ControllerList.Add(controller);
          // The controller named "All" supplies the command list that inclusion codes are resolved
          // against. Without it, the first [Inclusions] line throws NullReferenceException.
          if(controller.Name == "All") _allCommandController = controller;
        }
        // read the list of all commands for all controllers
        Debug.Assert(line == "[Commands]");
        while((line = reader.ReadLine()) != null) {
          if(line.StartsWith("[")) {
            break;
          }
          if(line == "") {
            continue;
          }
          // Sub-command and inclusion lines are read only after all commands are loaded, because
          // they look up existing commands. A controller name missing from [Controllers] gives
          // null here.
          CMotionController controller = FindController(line);
          Debug.Assert(controller != null);
          controller.AddCommand(line);
        }
        // read the list of all subcommands for all controllers
        Debug.Assert(line == "[SubCommands]");
        while((line = reader.ReadLine()) != null) {
          if(line.StartsWith("[")) {
            break;
          }
          if(line == "") {
            continue;
          }
          CMotionController controller = FindController(line);
          Debug.Assert(controller != null);
          controller.AddSubCommand(line);
        }
        // read the list of all inclusions for all controllers
        Debug.Assert(line == "[Inclusions]");
        while((line = reader.ReadLine()) != null) {
          if(line.StartsWith("[")) {
            break;
          }
          if(line == "") {
            continue;
          }
          CMotionController controller = FindController(line);
          Debug.Assert(controller != null);
          controller.AddInclusion(line,_allCommandController.CommandList);
        }
      } // using
        // sort all the command lists by name (HasSubs+Name, so groupers are listed first)
      foreach (CMotionController controller in ControllerList)
        controller.SortCommands();
      // With no name given, the controller that was Enabled in the table before the rebuild stays
      // active.
      UpdateMotionTable();
    }

    private CMotionController FindController(string line) {
      // The controller name is everything before the first comma. A line without a comma makes
      // Substring throw ArgumentOutOfRangeException.
      string controllerName = line.Substring(0,line.IndexOf(','));
      CMotionController controller = ControllerList.Find(o => o.Name == controllerName);
      return controller;
    }

    public void ChangeActiveController(string name) {
      foreach (CMotionController con in ControllerList) {
        con.Enabled = con.Name == name;
      }
      UpdateMotionTable(name);
    }

    /// <summary>
    /// Update the list of motion controllers in the datatable for user interface (config editor)
    /// </summary>
    private void UpdateMotionTable(string enabledControllerName = "") {
      // get the active controller name if none provided
      if (enabledControllerName == "") {
        // The previous active name must be read before Clear empties the table. If no row is
        // Enabled, the name stays empty and no listed controller is enabled.
        foreach (MotionControllersRow motionDR in _motionDT) {
          if((bool)motionDR["Enabled"]) {
            enabledControllerName = (string)motionDR["Name"];
            break;
          }
        }
      }
      _motionDT.Rows.Clear();
      // add all the available controller in the system based on the datafile
      foreach (CMotionController controller in ControllerList) {
        // Unavailable controllers get no row, and their Enabled flag is left as it was.
        if(!controller.Available) continue;
        controller.Enabled = controller.Name == enabledControllerName;
        MotionControllersRow newrow = _motionDT.NewMotionControllersRow();
        newrow["Name"] = controller.Name;
        newrow["Enabled"] = controller.Enabled;
        newrow["Description"] = controller.Name;
        _motionDT.Rows.Add(newrow);
      }
      // Marks the rebuilt rows as unchanged rather than added.
      _motionDT.AcceptChanges();
    }

    /// <summary>
    /// Returns the active controller object
    /// </summary>
    public CMotionController GetActiveController() {
      // Returns the first enabled controller, or null if none is enabled.
      CMotionController controller = ControllerList.Find(o => o.Enabled);
      return controller;
    }

    /// <summary>
    /// Controllers are searched in file order. Within each one, commands are checked before their
    /// sub-commands, and the first code match wins.
    /// </summary>
    public CMotionCommand GetCommandByCode(int code) {
      foreach (CMotionController controller in ControllerList) {
        CMotionCommand command = controller.GetCommandByCode(code);
        if(command != null) return command;
      }
      return null;
    }

  }

}
