using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks {
  /// <summary>
  /// Expression for a chart's start block. It holds the chart's parameter and local lists, checks
  /// that each entry is complete, and builds the text and display lines for them.
  /// </summary>
  public sealed class CBeginExpression : CExpressionBase {
    public List<CDataItem> ParamList;
    public List<CDataItem> LocalList;

    public CBeginExpression()
        : base() {
      Block = null;
    }

    public CBeginExpression(CBlockBase block)
        : base(block) {
      Block = block;
      // A begin block made for a new chart is never parsed, so it takes the chart's parameter and
      // local lists here, as ParseIntoExpression does.
      if (block?.Flowchart != null)
        ParseIntoExpression("");
    }

    public CBeginExpression(CExpressionBase expression)
        : base(expression) {
      string csExpression = expression.Block.ExpressionString;
      ParseIntoExpression(csExpression);
    }

    public override void Empty() {
    }

    // The begin block shows the chart's parameters and locals; with neither it has nothing.
    public override bool IsEmpty() {
      return (ParamList == null || ParamList.Count == 0) && (LocalList == null || LocalList.Count == 0);
    }

    /// <summary>
    /// The input string is ignored. Both lists are taken from the flowchart itself and sorted by
    /// DisplayOrder in place, so the flowchart's own lists come back reordered. Block must be set
    /// before this is called.
    /// </summary>
    public override bool ParseIntoExpression(string csExpression) {
      ParamList = Block.Flowchart.ParamList;
      ParamList.Sort((o1, o2) => o1.DisplayOrder.CompareTo(o2.DisplayOrder));
      LocalList = Block.Flowchart.LocalList;
      LocalList.Sort((o1, o2) => o1.DisplayOrder.CompareTo(o2.DisplayOrder));
      return true;
    }

    /// <summary>
    /// Stops at the first problem and returns false, so only one error is reported per call.
    /// Parameters are checked before locals, and the position in each message counts from 1.
    /// </summary>
    public override bool Validate(ValidateMode mode) {
      // For each Parameter
      for (int i = 0; i < ParamList.Count; i++) {
        CDataItem diParam = ParamList[i];
        // Only need to display the error message once.
        if (diParam == null) {
          // Prepare the error message
          string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_NoType,
                                       "Param", i + 1);
          // We want to report this to the error message area  if this function is invoked by a user
          // command (otherwise it can get noisy when the user is just typing empty things like defaults)
          AddValidationError(mode, error, Severity.Error);
          return false;
        }

        if (String.IsNullOrEmpty(diParam.Tagname)) {
          // Prepare the error message
          string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_NoTagname,
                                       "Param", i + 1);
          AddValidationError(mode, error, Severity.Error);
          return false;
        }

        // An array parameter has its element type checked through DataType and must be passed by
        // reference. Any other parameter is checked through RootType.
        if (diParam.BaseType == DataItemType.Array) {
          if (!SupportedParameterType(diParam.DataType)) {
            // Prepare the error message
            string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_InvalidArrayType,
                                         "Param", i + 1);
            AddValidationError(mode, error, Severity.Error);
            return false;
          }

          // If the parameter array then the pass by must be 
          // PassByReference. PassByValue is not allowed.
          if (diParam.PassBy != ParamPassBy.Reference) {
            // Prepare the error message
            string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_InvalidArrayPassBy,
                                         "Param", i + 1);
            AddValidationError(mode, error, Severity.Error);
            return false;
          }
        } else {
          if (!SupportedParameterType(diParam.RootType)) {
            // It is an error.  Generate explanatory message.
            string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_InvalidType,
                                         Block.Number, i + 1);
            AddValidationError(mode, error, Severity.Error);
            return false;
          }
        }
      }     // End of For each Parameter

      // For each Local
      for (int i = 0; i < LocalList.Count; i++) {
        CDataItem diLocal = LocalList[i];
        // Only need to display the error message once.
        if (diLocal == null) {
          // Prepare the error message
          string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_NoType,
                                       "Local", i + 1);
          // We want to report this to the error message area  if this function is invoked by a user
          // command (otherwise it can get noisy when the user is just typing empty things like defaults)
          AddValidationError(mode, error, Severity.Error);
          return false;
        }

        if (String.IsNullOrEmpty(diLocal.Tagname)) {
          // Prepare the error message
          string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_NoTagname,
                                       "Local", i + 1);
          AddValidationError(mode, error, Severity.Error);
          return false;
        }

        // Locals are held to a fixed list of root types, while SupportedParameterType accepts
        // every type.
        if (!SupportedLocalsType(diLocal.RootType)) {
          // It is an error.  Generate explanatory message.
          string error = string.Format(FlowWorks_Resources.ERROR_BEGIN_InvalidType,
                                       "Local", i + 1);
          AddValidationError(mode, error, Severity.Error);
          return false;
        }
      }     // End of For each Local

      return true;
    }

    /// <summary>
    /// Example with one parameter and no locals: Begin(P1(X(type,mode,|~init~|,arraytype)). Initial
    /// values are wrapped in |~ and ~| so any commas inside them stay apart from the field
    /// separators. Locals leave out the pass mode and the array type.
    /// </summary>
    public override string GetExpressionString() {
      var sb = new StringBuilder();
      sb.Append("Begin(");
      foreach (CDataItem diParam in ParamList) {
        sb.Append(String.Format("P{0}(", diParam.LogicalIndex));
        sb.Append(diParam.Tagname + "(");
        sb.Append(String.Format("{0},", diParam.RootType));
        sb.Append(String.Format("{0},", diParam.PassBy));
        sb.Append("|~" + diParam.InitValueString + "~|,");
        sb.Append(String.Format("{0}", diParam.ArrayType));
        sb.Append("),");
      }

      foreach (CDataItem diLocal in LocalList) {
        sb.Append(String.Format("L{0}(", diLocal.LogicalIndex));
        sb.Append(diLocal.Tagname + "(");
        sb.Append(String.Format("{0},", diLocal.RootType));
        sb.Append("|~" + diLocal.InitValueString + "~|,");
        sb.Append("),");
      }

      // Removes the comma after the last entry. With both lists empty the last character is '(',
      // so the result is just Begin().
      if (sb[sb.Length - 1] == ',')
        sb.Length -= 1;

      sb.Append(")");
      return sb.ToString();
    }

    public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings) {
      insideStrings.Clear();
      outsideStrings.Clear();

      insideStrings.Add("Params:");
      outsideStrings.Add("");

      for (int i = 0; i < ParamList.Count; i++) {
        CDataItem di = ParamList[i];
        // Looks up k.DIType2Alias by indexer, so a RootType with no entry in it throws.
        string tagname = k.DIType2Alias[di.RootType];
        string passby = (di.PassBy == ParamPassBy.Value) ? "(v)" : "(r)";
        insideStrings.Add("  " + tagname + passby + "\t" + di.Tagname);
        // Outside labels are numbered by position from 0 (P0, L0). GetExpressionString numbers
        // entries by LogicalIndex instead.
        outsideStrings.Add(String.Format("P{0}", i));
      }

      insideStrings.Add("Locals:");
      outsideStrings.Add("");
      for (int i = 0; i < LocalList.Count; i++) {
        CDataItem di = LocalList[i];
        string tagname = k.DIType2Alias[di.RootType];
        string passby = (di.PassBy == ParamPassBy.Value) ? "(v)" : "(r)";
        insideStrings.Add("  " + tagname + passby + "\t" + di.Tagname);
        outsideStrings.Add(String.Format("L{0}", i));
      }

      return true;
    }

    public override void Tokenize(CLantalorStack tokenStack) {
    }

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray) {
      pDIArray.Clear();
      pModifierArray.Clear();
    }

    public override void XRef(CXref xref) {
    }

    public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo) {
      return true;
    }

    /// <summary>
    /// Searches the flowchart's lists directly rather than the cached copies, so it still works
    /// before ParseIntoExpression has run.
    /// </summary>
    public override bool FindDataItem(COID oid) {
      CFlowchart flochart = Block.Flowchart;

      // Find the item in the parameter list
      CDataItem di = flochart.ParamList.Find(o => o.OID == oid);
      if (di != null)
        return true;

      CDataItem localDi = flochart.LocalList.Find(o => o.OID == oid);
      if (localDi != null)
        return true;

      return false;
    }

    public override bool CreateDIReferredInBlockExpr(CDataWorks pDestProj, CDataWorks pSourceProj) {
      return true;
    }

    public override bool Refresh() {
      return true;
    }

    public override bool HandleDIConflictForPaste() {
      return true;
    }

    /// <summary>
    /// An entry whose type has no initial string is left out of the display. After each use
    /// tempLocalString is reset to an empty string, and that value is passed on to the formatter.
    /// </summary>
    public bool GetStrings(List<string> insideStrings, List<string> outsideStrings) {
      // Initial clearing of vectors
      insideStrings.Clear();
      outsideStrings.Clear();

      var locals = Block.Flowchart.LocalList;
      var paramList = Block.Flowchart.ParamList;
      string tempString;

      // Check empty condition
      string tempLocalString = null;
      string emptyLocalString = "";

      // A chart with no parameters and no locals shows only the block name.
      if (locals.Count == 0 && paramList.Count == 0) {
        insideStrings.Add(UIResources.BlockName_Begin);
        return true;
      }

      // Parameters
      if (paramList.Count > 0) {
          insideStrings.Add(UIResources.DIPrefix_Parameter);
      }

      for (int i = 0; i < paramList.Count; i++) {
        var diParam = paramList[i];
        bool status = CDataItem.GetTypeInitialString(diParam.RootType, out tempLocalString);

        if (status) {
          tempString = tempLocalString;
          tempLocalString = emptyLocalString;

          // Get OI Tag info
          if (diParam.PassBy == ParamPassBy.Reference) {
            var byReference = FlowWorks_Resources.IDS_REFERENCE_TAG;
            tempString += byReference;
          } else {
            var byValue = FlowWorks_Resources.IDS_VALUE_TAG;
            tempString += byValue;
          }
          FormatTransientExpressionString(diParam, insideStrings, outsideStrings, tempString, i, tempLocalString, null);
        }
      }

      // Locals
      if (locals.Count > 0) {
        // The empty line added first separates the locals section from the parameter lines above
        // it.
        tempString = emptyLocalString;
        insideStrings.Add(tempString);

        tempString = FlowWorks_Resources.IDS_LOCALS_LABEL;
        insideStrings.Add(tempString);
      }

      for (int i = 0; i < locals.Count; i++) {
        var diLocal = locals[i];
        bool status = CDataItem.GetTypeInitialString(diLocal.RootType, out tempLocalString);

        if (status) {
          tempString = tempLocalString;
          tempLocalString = emptyLocalString;

          FormatTransientExpressionString(diLocal, insideStrings, outsideStrings, tempString, i, tempLocalString, null);
        }
      }
      return true;
    }

    #region Locals/Parameter Methods
    public bool SupportedLocalsType(DataItemType t) {
      switch (t) {
        case DataItemType.Flag:
        case DataItemType.Number:
        case DataItemType.Float:
        case DataItemType.Timer:
        case DataItemType.String:
        case DataItemType.Enum:
        case DataItemType.Counter:
          return true;
        default:
          break;
      }

      return false;
    }

    public bool SupportedParameterType(DataItemType t) {
      return true;
    }
    #endregion
  }
}
