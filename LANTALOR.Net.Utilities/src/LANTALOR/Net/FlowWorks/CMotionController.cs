/*
 * Holds one motion controller from the definitions file, with its top-level commands, its
 * sub-commands and the commands it borrows from the "All" controller. CMotionManager calls
 * AddCommand, AddSubCommand and AddInclusion while reading the file section by section, then calls
 * SortCommands. After that, the lookups search CommandList in its sorted order.
 */
namespace LANTALOR.Net.FlowWorks {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;

  public class CMotionController {
    public string Name;
    public int Group;
    public bool Available;
    public bool Enabled;
    public readonly List<CMotionCommand> CommandList;
    public readonly List<CMotionCommand> SubCommandList;
    private readonly List<CMotionCommand> _inclusionList;

    /// <summary>
    /// Expects at least Name, Group and Available columns. Group must parse as an integer, and
    /// Available is true only for the exact text "true".
    /// </summary>
    public CMotionController(string csvController) {
      string[] split = csvController.Split(',');
      Name = split[0];
      Group = int.Parse(split[1]);
      Available = split[2] == "true";
      CommandList = new List<CMotionCommand>();
      SubCommandList = new List<CMotionCommand>();
      _inclusionList = new List<CMotionCommand>();
    }

    public void AddCommand(string line) {
      // Lines whose controller column starts with "Copley" build the Copley subclass, so its extra
      // columns are read.
      CMotionCommand cmd = line.StartsWith("Copley")
        ? new CCopleyCommand(this,line)
        : new CMotionCommand(this,line);
      CommandList.Add(cmd);
    }

    public void AddSubCommand(string line) {
      // The parent is the first command with the same controller and group columns, so a group's
      // command must be loaded before its sub-commands. A missing parent fails the assert and then
      // throws at cmd.AddSubCommand.
      CMotionCommand cmd = FindCommand(line);
      Debug.Assert(cmd != null);
      // Only the Copley path marks the sub-command with IsSub; the base constructor leaves it
      // false, so GetSubCommandList filters the other sub-commands out.
      CMotionCommand sub = line.StartsWith("Copley")
        ? new CCopleyCommand(this,line,true)
        : new CMotionCommand(this,line);
      cmd.AddSubCommand(sub);
      SubCommandList.Add(sub);
    }

    public CMotionCommand FindCommand(string line) {
      string[] split = line.Split(',');
      string controller = split[0];
      string group = split[1];
      foreach (CMotionCommand cmd in CommandList) {
        if(cmd.Controller == controller && cmd.Group == group)
          return cmd;
      }
      return null;
    }

    public void AddInclusion(string line,List<CMotionCommand> allCmdList) {
      string[] split = line.Split(',');
      Debug.Assert(split.Length == 3);
      // Column 1 is matched against command codes in text form, so "120" finds the command whose
      // Code is 120. An unknown code is skipped silently, and a found command object is shared
      // with the "All" controller.
      CMotionCommand cmd = allCmdList.Find(o => o.Code.ToString() == split[1]);
      if(cmd != null) _inclusionList.Add(cmd);
    }

    /// <summary>
    /// Sorts the commands in this controller into alphabetical order (grouper first then alphabetical)
    /// </summary>
    public void SortCommands() {
      // Example: inclusions B and A sort to A, B and are inserted at positions 0 and 1, ahead of
      // the controller's own sorted commands. Each call inserts the inclusions again, so repeated
      // calls duplicate them.
      CommandList.Sort((o1,o2) => o1.SortKey.CompareTo(o2.SortKey));
      _inclusionList.Sort((o1,o2) => o1.Name.CompareTo(o2.Name));
      for (int i = 0; i < _inclusionList.Count; i++) CommandList.Insert(i,_inclusionList[i]);
    }

    /// <summary>
    /// Return a sub-command list for a given controller and command group
    /// </summary>
    public List<CMotionCommand> GetSubCommandList(CMotionCommand command) {
      // Matches by Group on the controller's flat sub-command list, not on the parent command's
      // own list.
      List<CMotionCommand> subCommandList = SubCommandList.FindAll(o => o.Group == command.Group && o.IsSub);
      return subCommandList;
    }

    public CMotionCommand GetCommandByCode(int code) {
      foreach (CMotionCommand command in CommandList) {
        if(command.Code == code) return command;
        // Each top-level command's code is checked before its sub-commands, and the first match in
        // list order wins.
        CMotionCommand sub = command.GetSubCommandByCode(code);
        if(sub != null) return sub;
      }
      return null;
    }

    public CMotionCommand GetParentCommand(CMotionCommand subCommand) {
      foreach (CMotionCommand command in CommandList) {
        // Returns the first command in CommandList with the same group, which after sorting may be
        // an included command.
        if(command.Group == subCommand.Group) return command;
      }
      return null;
    }

    public override string ToString() {
      string avail = Available ? "Available" : "Unavailable";
      string enabled = Enabled ? "Enabled" : "";
      // Leaves a trailing space when the controller is not enabled.
      return Name + " " + avail + " " + enabled;
    }
  }
}
