/*
 * Parses one comma-separated line of the motion definitions into a command: controller, group,
 * name, numeric code, return type, parameter count, parameter types and names, description and
 * units. CCopleyCommand reads four more columns. A command with a non-empty group column becomes a
 * group, whose sub-commands are attached later through AddSubCommand and looked up by code.
 * Parameters live in fixed-size arrays, and a return value, when present, takes slot 0 ahead of
 * the listed parameters.
 */
namespace LANTALOR.Net.FlowWorks {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Utilities;

  public class CMotionCommand {
    public string Controller;
    public string Group;
    public string Name;
    public int Code;
    public string RetType; // float, char, etc..
    public int ParamCount;
    public string[] ParamNames;
    public DataItemType[] ParamTypes;
    /// <summary>
    /// Maps type words from the definitions file to data item types; Combo and Parameter both map
    /// to Enum. A word not in this table fails the debug assert and then throws on lookup.
    /// </summary>
    public static readonly Dictionary<string,DataItemType> String2TypeMap = new Dictionary<string,DataItemType>
      { { "Flag",DataItemType.Flag },{ "Float",DataItemType.Float },{ "Number",DataItemType.Number },
        { "String",DataItemType.String },{ "Combo",DataItemType.Enum },
        { "Parameter",DataItemType.Enum } };
    public string Description;
    public string Units;
    private readonly CMotionController _controller;
    public string DisplayMember { get; private set; } // tooltip for subcommands
    public bool HasSubs { get; } // command group
    public bool IsSub { get; set; } // this command is a sub-command
    public string ControllerName => _controller.Name;
    public bool HasReturn => RetType != "";
    /// <summary>
    /// Prefixes "0" for plain commands and "1" for group commands. Sorting by this key therefore
    /// puts every plain command ahead of every group command, ordered by Name within each; for
    /// groups, Name already carries the "..." suffix.
    /// </summary>
    public string SortKey => (HasSubs ? "1" : "0") + Name;
    private readonly List<CMotionCommand> _subCommandList;

    public CMotionCommand(CMotionController controller,string csCommand) {
      _subCommandList = new List<CMotionCommand>();
      _controller = controller;
      // Both arrays have nNUMBER_OF_MOTION_PARMS (5) slots. A return value plus listed parameters
      // beyond that count throws IndexOutOfRangeException.
      ParamTypes = new DataItemType[CMotionManager.nNUMBER_OF_MOTION_PARMS];
      ParamNames = new string[CMotionManager.nNUMBER_OF_MOTION_PARMS];
      string[] split = SplitCsvLine(csCommand);
      Controller = split[0].Trim();
      Group = split[1].Trim();
      Name = split[2].Trim();
      // int.Parse throws on a blank or non-numeric code column.
      Code = int.Parse(split[3]);
      RetType = split[4].Trim();
      // Example: return type "Float", count "2" and a quoted types field "Number,Flag" give
      // ParamCount 3. The slots are then Return as Float, followed by Number and Flag.
      ParamCount = split[5] == "" ? 0 : int.Parse(split[5]);
      int j = 0;
      if(HasReturn) {
        ParamCount++;
        App.DebugAssert(String2TypeMap.ContainsKey(RetType));
        ParamTypes[j] = String2TypeMap[RetType];
        ParamNames[j] = "Return";
        j++;
      }
      // look for quotes indicating split conditions
      if(split[6].StartsWith("\"")) split[6] = split[6].Substring(1,split[7].Length - 2);
      // Types and names each arrive as one quoted field whose inner commas SplitCsvLine has kept.
      // Names must have at least as many entries as types up to the first blank type, or names[i]
      // throws.
      string[] types = split[6].Split(',');
      if(split[7].StartsWith("\"")) split[7] = split[7].Substring(1,split[7].Length - 2);
      string[] names = split[7].Split(',');

      for (int i = 0; i < types.Length; i++) {
        string token = types[i].Trim();
        // A blank type ends the list; this is how an empty types field, which splits into one
        // empty token, yields no parameters.
        if(token == "") {
          break;
        }
        App.DebugAssert(String2TypeMap.ContainsKey(token));
        ParamTypes[j] = String2TypeMap[token];
        ParamNames[j] = names[i].Trim();
        j++;
      }
      // When fewer types are listed than counted, the remaining slots up to ParamCount get Null
      // types and empty names.
      while (j < ParamCount) {
        ParamTypes[j] = DataItemType.Null;
        ParamNames[j] = "";
        j++;
      }
      Description = split[8];
      if(Description.StartsWith("\"")) Description = Description.Substring(1,Description.Length - 1);
      Units = split[9];
      IsSub = false;
      // A non-empty group marks a grouper. DisplayMember keeps the bare name, while Name gains
      // "..." for display.
      HasSubs = Group != "";
      DisplayMember = Name;
      if(HasSubs) Name += "...";
    }

    public void AddSubCommand(CMotionCommand subCommand) {
      _subCommandList.Add(subCommand);
    }

    public List<CMotionCommand> GetSubCommandList() {
      return _subCommandList;
    }

    /// <summary>
    /// Linear scan that returns the first sub-command with that code, or null.
    /// </summary>
    public CMotionCommand GetSubCommandByCode(int code) {
      foreach (CMotionCommand command in _subCommandList) {
        if(command.Code == code) return command;
      }
      return null;
    }

    /// <summary>
    /// Splits csv line while ignoring embedded commas in quoted strings
    /// </summary>
    public static string[] SplitCsvLine(string line) {
      // Quote characters toggle a flag and are dropped. Commas inside quotes become the "<><>"
      // marker, the line is split on the remaining commas, and markers then turn back into commas.
      // Example: a,"b,c",d gives a, b,c and d. Any "<><>" already in the line also becomes a
      // comma.
      StringBuilder sb = new StringBuilder();
      bool inQuotes = false;
      foreach (char c in line) {
        if(c == '"') {
          inQuotes = !inQuotes;
        } else if (c == ',' & inQuotes) sb.Append("<><>");
        else sb.Append(c);
      }
      string[] arrLine = sb.ToString().Split(',');
      for (int i = 0; i < arrLine.Length; i++) arrLine[i] = arrLine[i].Replace("<><>",",");
      return arrLine;
    }

    public override string ToString() {
      string ret;
      if(IsSub) ret = Name + "..."; else ret = Name;
      return ret;
    }
  }

  /// <summary>
  /// Adds Copley-specific fields from columns 10 to 13 of the same line, which is split a second
  /// time here.
  /// </summary>
  public class CCopleyCommand : CMotionCommand {
    public char MemBank;
    public string DataType;
    public bool ReadOnly;
    public bool Flashable;
    public bool HexDisplay;
    public ushort AsciiCode;
    public string CanCode;

    public CCopleyCommand(CMotionController controller,string command,bool isSub = false)
      : base(controller,command) {
      IsSub = isSub;
      string[] split = SplitCsvLine(command);
      // Column 10 is a flag string: its first character is the memory bank, '*' marks read-only
      // and 'f' marks flashable. Columns 11 to 13 are read without a length check, so a Copley
      // line needs at least 14 fields.
      if (split.Length >= 11) {
        ReadOnly = split[10].Contains("*");
        Flashable = split[10].Contains("f");
        MemBank = split[10].Length > 0 ? split[10][0] : '\0';
      }
      // A leading 'x' means show the value in hex and is stripped from the data type; for example,
      // "xU16" gives DataType "U16" with HexDisplay true.
      HexDisplay = split[11].StartsWith("x");
      DataType = HexDisplay ? split[11].Substring(1) : split[11];
      // Drops the first two characters and parses the rest as hex, so "0x1A" gives 26; a blank
      // column gives 0.
      AsciiCode = split[12] != "" ? ushort.Parse(split[12].Substring(2),
        System.Globalization.NumberStyles.HexNumber) : (ushort)0;
      CanCode = split[13];
    }
  }
}
