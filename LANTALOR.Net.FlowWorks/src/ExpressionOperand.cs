/*
 * Holds one operand of a flowchart block expression: the kind of data item it refers to (DiType
 * and DiSubType), which item by logical index and, for constants, a stored value string. Assigning
 * DiType chooses a default sub-type, so any other sub-type, including every Constant's, must be
 * set afterwards. Constant values come in through the FormattedValue setter, which checks user
 * text against the sub-type and the range from SetIntegerRange, stores a culture-free canonical
 * string and reports bad input into the shared ErrorList instead of throwing. The getter turns
 * that stored string back into display text. Private token parsers build date and time values and
 * the Ignores mask from fixed-position tokens in which "**" fields or trailing 'y' characters mark
 * parts to skip.
 */
using System;
using System.Text;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using static LANTALOR.Net.Utilities.Resources.FlowChart_Resources;


namespace LANTALOR.Net.FlowWorks
  {
  /// <summary>
  /// Keeps the CDataWorks and ErrorList references passed to the constructor; Copy shares those
  /// same objects rather than creating new ones.
  /// </summary>
  public class ExpressionOperand
    {
    //  Public interface...

    [Flags]
    public enum IgnoreFields
      {
      None = 0,
      Day = 0x0001,
      Month = 0x0002,
      Year = 0x0004,
      Hour = 0x0010,
      Minute = 0x0020,
      Second = 0x0040,
      /// <summary>
      /// Composite masks. Through IsIgnoreFlagSet, NoDate counts only when Day, Month and Year are
      /// all set, and NoTime only when Hour, Minute and Second are all set.
      /// </summary>
      NoDate = Day | Month | Year,
      NoTime = Hour | Minute | Second
      }

    /// <summary>
    /// The same list object given to the constructor or taken over by Copy. FormattedValue only
    /// appends to it, so callers inspect and clear it themselves.
    /// </summary>
    public ErrorList Errors { get { return _errors; } }
    public DataItemType DiType
      {
      get { return _diType; }
      set
        {
        // Each assignment resets the sub-type. The five current-date/time kinds get a matching
        // sub-type, and every other kind, Constant and Register included, falls back to Boolean,
        // so set DiSubType after DiType, never before.
        _diType = value;
        switch (_diType)
          {
          case DataItemType.CurrentDate:
            _diSubType = DISubType.Date;
            break;
          case DataItemType.CurrentTime:
            _diSubType = DISubType.Time;
            break;
          case DataItemType.CurrentDOW:
            _diSubType = DISubType.DOW;
            break;
          case DataItemType.CurrentDOM:
            _diSubType = DISubType.Integer;
            break;
          case DataItemType.CurrentDOY:
            _diSubType = DISubType.Integer;
            break;
          default:
            _diSubType = DISubType.Boolean;
            break;
          }
        }
      }
    public DISubType DiSubType { get { return _diSubType; } set { _diSubType = value; } }
    public int LogicalIndex { get { return _logicalIndex; } set { _logicalIndex = value; } }
    public string Value { get { return _value; } }
    public TCFields TimerField { get { return _tcField; } set { _tcField = value; } }
    public IgnoreFields Ignores
      {
      get { return _ignores; }
      set { _ignores = value; }
      }
    public int MinIntegerValue { get { return _minIntegerValue; } set { _minIntegerValue = value; } }
    public int MaxIntegerValue { get { return _maxIntegerValue; } set { _maxIntegerValue = value; } }
    /// <summary>
    /// True once MarkAsDeleted has shifted the index. For example, index 5 becomes 32773. An unset
    /// index of -1 only shifts to 32767, so it still reads as not deleted.
    /// </summary>
    public bool IsDeleted { get { return _logicalIndex >= DeletedOffset; } }
    public string LogicalID
      {
      get
        {
        // Builds prefix-dash-index with a minimum width per kind: one digit for HSC, three for
        // Flag and two for the rest. For example, Flag index 7 gives the flag prefix followed by
        // -007. Widths are minimums, so a deleted index such as 32773 prints in full. Constants
        // and current-date/time kinds give an empty string.
        switch (_diType)
          {
          case DataItemType.HSC:
            return string.Format("{0}-{1:D1}", UIResources.DIPrefix_HighSpeedCounter, _logicalIndex);
          case DataItemType.Input:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_Input, _logicalIndex);
          case DataItemType.Output:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_Output, _logicalIndex);
          case DataItemType.Register:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_Register, _logicalIndex);
          case DataItemType.TmrCntr:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_TimerCounter, _logicalIndex);
          case DataItemType.Ain:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_AnalogInput, _logicalIndex);
          case DataItemType.Aout:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_AnalogOutput, _logicalIndex);
          case DataItemType.SysFlag:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_FKEY_Nano, _logicalIndex);
          case DataItemType.Message:
            return string.Format("{0}-{1:D2}", UIResources.DIPrefix_Messages, _logicalIndex);
          case DataItemType.Flag:
            return string.Format("{0}-{1:D3}", UIResources.DIPrefix_Flag, _logicalIndex);
          default:
            return string.Empty;
          }
        }
      }

    /// <summary>
    /// Added to the logical index to mark deletion, so the original index is still the stored value
    /// minus this offset.
    /// </summary>
    public const int DeletedOffset = 0x8000;  // 32768

    const string TokenCurrentDate = "Date";
    const string TokenCurrentTime = "Time";
    const string TokenCurrentDOW = "DOW";
    const string TokenCurrentDOM = "DOM";
    const string TokenCurrentDOY = "DOY";
    const string TokenConstantDate = "Date:";
    const string TokenConstantTime = "Time:";
    const string TokenConstantDOW = "DOW:";
    const string TokenConstantHMS = "HMS:";
    const string TokenConstantSec = "Sec:";

    public ExpressionOperand(CDataWorks dataWorks, ErrorList errors)
      {
      _dataWorks = dataWorks;
      _errors = errors;

      //  Data Members...
      _diType = DataItemType.Null;
      _tcField = TCFields.Enable;
      _logicalIndex = -1;
      _value = string.Empty;
      _ignores = IgnoreFields.None;
      }

    public void Clear()
      {
      // Resets only the type, index, value and ignore mask. The sub-type, timer field and integer
      // range are left as they were.
      _diType = DataItemType.Null;
      _logicalIndex = -1;
      _value = string.Empty;
      _ignores = IgnoreFields.None;
      }

    public bool IsRealDI()
      {
      // The kinds that need a logical index. These are exactly the kinds LogicalID names and the
      // kinds IsValid requires an index for.
      return (_diType == DataItemType.Register || _diType == DataItemType.TmrCntr ||
             _diType == DataItemType.Input || _diType == DataItemType.Output ||
             _diType == DataItemType.Flag || _diType == DataItemType.SysFlag ||
             _diType == DataItemType.Ain || _diType == DataItemType.Aout ||
             _diType == DataItemType.Message || _diType == DataItemType.HSC);
      }

    public bool IsCurrentDateTimeDI()
      {
      return (_diType == DataItemType.CurrentDate ||
              _diType == DataItemType.CurrentTime ||
              _diType == DataItemType.CurrentDOW ||
              _diType == DataItemType.CurrentDOM ||
              _diType == DataItemType.CurrentDOY);
      }

    public bool IsValueDI()
      {
      // Kinds that yield a numeric or date/time value rather than on/off state. Constant is not in
      // this list, and Input, Output, Flag and SysFlag are reported by IsBooleanDI instead.
      return (_diType == DataItemType.Register || _diType == DataItemType.TmrCntr ||
             _diType == DataItemType.Ain || _diType == DataItemType.Aout ||
             _diType == DataItemType.Message || _diType == DataItemType.HSC ||
             _diType == DataItemType.CurrentDate || _diType == DataItemType.CurrentTime ||
             _diType == DataItemType.CurrentDOW ||
             _diType == DataItemType.CurrentDOM || _diType == DataItemType.CurrentDOY);
      }

    public bool IsBooleanDI()
      {
      return (_diType == DataItemType.Input || _diType == DataItemType.Output ||
             _diType == DataItemType.Flag || _diType == DataItemType.SysFlag);
      }

    public bool HasSubType()
      {
      // Kinds whose sub-type the DiType setter does not derive (it gives them Boolean), so a
      // meaningful DiSubType has to be assigned separately.
      return (_diType == DataItemType.Register || _diType == DataItemType.Constant ||
             _diType == DataItemType.TmrCntr || _diType == DataItemType.Message);
      }

    public bool IsValid()
      {
      // Returns false only for an unset type or a missing index. An operator type, or a Constant
      // whose sub-type is not a value sub-type (Boolean or Deleted, for example), throws instead
      // of returning false.
      switch (_diType)
        {
        case DataItemType.Null:
          return false;  // Incomplete Operand - Fail!

        //  The following cases are all those that start with an index (D_Ctr==0)...
        case DataItemType.Register:
        case DataItemType.Input:
        case DataItemType.Output:
        case DataItemType.Flag:
        case DataItemType.SysFlag:
        case DataItemType.TmrCntr:
        case DataItemType.Ain:  // analog input
        case DataItemType.Aout:  // analog output
        case DataItemType.Message:
        case DataItemType.HSC: // high speed counter
          if (_logicalIndex < 0)
            return false;  // Incomplete D_Ctr field - Fail!

          break;

        //  The following cases are all those that start with a constant (D_Ctr==-1)...
        case DataItemType.CurrentDate:
        case DataItemType.CurrentTime:
        case DataItemType.CurrentDOW:
        case DataItemType.CurrentDOM:
        case DataItemType.CurrentDOY:
          break;

        case DataItemType.Constant:
          switch (_diSubType)
            {
            case DISubType.Integer:
            case DISubType.Message:
            case DISubType.Date:
            case DISubType.Time:
            case DISubType.DOW:
            case DISubType.HMS:
            case DISubType.Sec10:
              break;

            default:
              throw new Exception("ExpressionOperand.IsValid: Invalid Operand sub-type!");
            }
          break;

        //  The following cases are operators - do not belong in an operand!
        default:
          throw new Exception("Internal Error - Invalid Operand Type!");
        }

      return true;
      }

    public bool IsIgnoreFlagSet(IgnoreFields flag)
      {
      // Every bit of flag must be set. A composite such as NoTime is true only when all three time
      // fields are ignored, and None always gives true.
      return ((_ignores & flag) == flag);
      }

    public void SetDefaultValue()
      {
      // Writes the neutral value in the same canonical forms the FormattedValue setter stores, so
      // the getter can parse it back. Message, Boolean and other sub-types get an empty string.
      switch (_diSubType)
        {
        case DISubType.Integer:
        case DISubType.DOW:
          _value = "0";
          break;

        case DISubType.Date:
          _value = "2000-01-01";
          break;

        case DISubType.Time:
          _value = "00:00:00";
          break;

        case DISubType.HMS:
          _value = "00:00:00";
          break;

        case DISubType.Sec10:
          _value = "0.000";
          break;

        default:
          _value = string.Empty;
          break;
        }
      }

    public void Copy(ExpressionOperand sourceOperand)
      {
      // Copies every field. _dataWorks and _errors are reference assignments, so both operands
      // then report into the same ErrorList.
      _dataWorks = sourceOperand._dataWorks;
      _errors = sourceOperand._errors;
      _diType = sourceOperand._diType;
      _diSubType = sourceOperand._diSubType;
      _tcField = sourceOperand._tcField;
      _logicalIndex = sourceOperand._logicalIndex;
      _value = sourceOperand._value;
      _minIntegerValue = sourceOperand._minIntegerValue;
      _maxIntegerValue = sourceOperand._maxIntegerValue;
      _ignores = sourceOperand._ignores;
      }

    public void SetIntegerRange(int minValue, int maxValue)
      {
      // Both bounds are inclusive. They apply to Integer and Message constants in the
      // FormattedValue setter.
      _minIntegerValue = minValue;
      _maxIntegerValue = maxValue;
      }

    public void MarkAsDeleted()
      {
      // Adds the offset rather than setting it, so a second call adds it again. The Deleted
      // sub-type makes IsValid and both FormattedValue accessors throw for a Constant that has a
      // value.
      _logicalIndex += DeletedOffset;
      _diSubType = DISubType.Deleted;
      }

    public string FormattedValue
      {
      get
        {
        // Besides the assertion, a non-constant returns placeholder text here rather than
        // throwing, unlike the setter.
        App.DebugAssert(_diType == DataItemType.Constant, "_DiType != DataItemType.Constant");
        
        string val;
        DateTime dtval;
        if (_diType != DataItemType.Constant)
          {
          val = "-- not a constant --";
          }
        else if (_value.Length == 0)
          {
          //  Special case - empty value is allowed to be passed to a real DI...
          val = string.Empty;
          }
        else
          {
          switch (_diSubType)
            {
            case DISubType.Integer:
              val = _value;
              break;

            case DISubType.Message:
              val = _value;
              break;

            case DISubType.Date:
              // The stored form is yyyy-MM-dd, shown with the current culture's short date pattern
              // ("d"). For example, 2010-12-31 appears as 12/31/2010 under en-US. A stored string
              // that does not match throws rather than going to Errors.
              if (!DateTime.TryParseExact(_value, "yyyy-MM-dd", null, DateTimeStyles.None, out dtval))
                {
                throw new Exception("ExpressionOperand.FormattedValue - Invalid Date constant in Operand!");
                }

              val = dtval.ToString("d");
              break;

            case DISubType.Time:
              if (!DateTime.TryParseExact(_value, "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtval))
                {
                throw new Exception("ExpressionOperand.FormattedValue - Invalid Time constant in Operand!");
                }
              // This format bypasses the CurrentCulture format.
              val = dtval.ToString("HH:mm:ss");
              break;

            case DISubType.DOW:
              // Accepts only 0 to 6. DateTimeFormatInfo.DayNames starts at Sunday like DayOfWeek,
              // so "0" shows as the current culture's name for Sunday and "6" for Saturday,
              // whatever the culture's first day of week.
              if (!ParseAndLimitCheckInteger(_value, 0, 6))
                {
                throw new Exception("ExpressionOperand.FormattedValue - Invalid DayOfWeek constant in Operand!");
                }
              // Punt on whether user wants Su,Mo,Tu or Mo,Tu,We start of week.  Not sure of the mapping.
              DayOfWeek firstDOW = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
              int dow = Int32.Parse(_value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
              string[] dayNames = DateTimeFormatInfo.CurrentInfo.DayNames;
              val = dayNames[dow];
              break;

            case DISubType.HMS:
              // HMS and Sec10 values are already canonical from the setter, so they are shown as
              // stored.
              val = _value;
              break;

            case DISubType.Sec10:
              val = _value;
              break;

            default:
              App.DebugAssert(false, "ExpressionOperand.FormattedValue - Invalid sub-type found in Constant operand!");
              throw new Exception(string.Format("ExpressionOperand.FormattedValue - Invalid sub-type found in Constant operand!"));
            }
          }

        return val;
        }
      set
        {
        App.DebugAssert(_diType == DataItemType.Constant, "_DiType != DataItemType.Constant");
        if (_diType != DataItemType.Constant)
          throw new Exception("ExpressionOperand.FormattedValue - Attempt to set a value to a non-value Operand!");

        int upDown;
        DateTime dtTime;
        // Bad input adds one message to Errors and leaves _value unchanged; only a non-constant or
        // an unknown sub-type throws. Callers detect failure by checking Errors after assigning.
        switch (_diSubType)
          {
          case DISubType.Integer:
            // Parsing is invariant, and NumberStyles.Integer allows no group separators, so
            // "1,000" is rejected. Re-formatting drops a sign or leading zeros: "+007" is stored
            // as "7". A value of 150 against a 0..100 range adds the range message, filled with
            // both bounds.
            if (!Int32.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out upDown))
              _errors.Add(BlockEditError_InvalidIntegerFormat);
            else if (upDown < _minIntegerValue || upDown > _maxIntegerValue)
              _errors.Add(string.Format(BlockEditError_InvalidIntegerValue, _minIntegerValue, _maxIntegerValue));
            else
              _value = string.Format("{0}", upDown);
            break;

          case DISubType.Message:
            // Message constants follow the same integer rules and the same range; only the
            // sub-type differs.
            if (!Int32.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out upDown))
              _errors.Add(BlockEditError_InvalidIntegerFormat);
            else if (upDown < _minIntegerValue || upDown > _maxIntegerValue)
              _errors.Add(string.Format(BlockEditError_InvalidIntegerValue, _minIntegerValue, _maxIntegerValue));
            else
              _value = string.Format("{0}", upDown);
            break;

          case DISubType.Date:
            // Dates are parsed with the current culture but stored as yyyy-MM-dd, for example
            // "31/12/2010" in a day-first culture becomes "2010-12-31".
            if (!DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out dtTime))
              _errors.Add(BlockEditError_InvalidDate);
            else
              // This format bypasses the CurrentCulture format.
              _value = dtTime.ToString("yyyy-MM-dd");
            break;

          case DISubType.Time:
            // Parsed with invariant rules and stored as 24-hour HH:mm:ss. For example, "7:05"
            // becomes "07:05:00", and any date part in the text is discarded.
            if (!DateTime.TryParse(value, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dtTime))
              _errors.Add(BlockEditError_InvalidTime);
            else
              // This format bypasses the CurrentCulture format.
              _value = dtTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            break;

          case DISubType.DOW:
            // The 0 to 6 range matches the DayNames index the getter uses.
            if (!Int32.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out upDown) || upDown < 0 || upDown > 6)
              _errors.Add(BlockEditError_InvalidDOW);
            else
              _value = string.Format("{0}", upDown);
            break;

          case DISubType.HMS:
            // ParseAndFormatHMS writes _value itself on success, so no assignment follows here.
            if (!ParseAndFormatHMS(value))
              _errors.Add(string.Format(App.RichTextFormat(BlockEditError_InvalidHMSDuration)));
            break;

          case DISubType.Sec10:
            double df;
            // Seconds with a decimal point in invariant format, from 0 to 99999.999 inclusive,
            // stored with exactly three decimals. For example, "12.5" becomes "12.500" and
            // "1.23456" rounds to "1.235". Empty text adds no error and leaves _value as it was.
            if (value.Length == 0)
              df = 0;
            else if (!Double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out df))
              _errors.Add(BlockEditError_InvalidSecDurationFormat);
            else if (df < 0 || df > 99999.999)
              _errors.Add(BlockEditError_InvalidSecDurationValue);
            else
              _value = string.Format(NumberFormatInfo.InvariantInfo, "{0:F3}", df);
            break;

          default:
            App.DebugAssert(false, "ExpressionOperand.FormattedValue - Invalid sub-type found in Constant operand!");
            throw new Exception(string.Format("ExpressionOperand.FormattedValue - Invalid sub-type found in Constant operand!"));
          }
        }
      }

    /// <summary>
    /// Integer and Message match each other in either order; every other sub-type must match
    /// exactly.
    /// </summary>
    public static bool SubTypeMatch(ExpressionOperand op1, ExpressionOperand op2)
      {
      // Since anything can be read from Integers or Counters, this method needed for 
      // special test for these two types...
      switch (op1.DiSubType)
        {
        case DISubType.Integer:
        case DISubType.Message:
          return (op2.DiSubType == DISubType.Integer || op2.DiSubType == DISubType.Message);
        }
      return (op1.DiSubType == op2.DiSubType);
      }

    #region Private helpers

    /// <summary>
    /// Reads fixed positions: year at characters 5-8, month at 10-11 and day at 13-14. An asterisk
    /// field sets its ignore bit and substitutes 2000 or 01, so "Date:****-03-**" yields
    /// "2000-03-01" with Year and Day ignored. The day is limited to 1-31 regardless of month.
    /// Ignore bits are OR-ed into _ignores and never cleared, so bits set before a later field
    /// fails stay set, while value is assigned only on success.
    /// </summary>
    bool ParseAndCheckDateToken(string token, ref string value)
      {
      //  Token is 'Date:yyyy-mm-dd' or 'Date:yyyy-mm-dd:y:y:*'

      if (token.Length != 15 && token.Length != 18) return false;

      string tokenSubString;
      StringBuilder valueBuilder = new StringBuilder(10);

      //  Check year...
      tokenSubString = token.Substring(5, 4);
      if (tokenSubString == "****")
        {
        _ignores |= IgnoreFields.Year;
        valueBuilder.Append("2000");
        }
      else if (ParseAndLimitCheckInteger(tokenSubString, 2000, 2054)) // PLC limit YEAR:2000-2054 (2000 YEAR hard coded, 1980-2000 for PAC)
        {
        valueBuilder.Append(tokenSubString);
        }
      else
        {
        return false;  // error
        }
      valueBuilder.Append("-");
      //  Check month...
      tokenSubString = token.Substring(10, 2);
      if (tokenSubString == "**")
        {
        _ignores |= IgnoreFields.Month;
        valueBuilder.Append("01");
        }
      else if (ParseAndLimitCheckInteger(tokenSubString, 1, 12))
        {
        valueBuilder.Append(tokenSubString);
        }
      else
        {
        return false;  // error
        }
      valueBuilder.Append("-");
      //  Check day...
      tokenSubString = token.Substring(13, 2);
      if (tokenSubString == "**")
        {
        _ignores |= IgnoreFields.Day;
        valueBuilder.Append("01");
        }
      else if (ParseAndLimitCheckInteger(tokenSubString, 1, 31))
        {
        valueBuilder.Append(tokenSubString);
        }
      else
        {
        return false;  // error
        }

      value = valueBuilder.ToString();

      //  Now check for 'y' characters...
      if (token.Length == 18)
        {
        if (token[15] == 'y')
          _ignores |= IgnoreFields.Year;
        if (token[16] == 'y')
          _ignores |= IgnoreFields.Month;
        if (token[17] == 'y')
          _ignores |= IgnoreFields.Day;
        }

      return true;
      }
    /// <summary>
    /// Same scheme for time: hour at characters 5-6 (0-23), minute at 8-9 and second at 11-12
    /// (0-59), with "**" giving 00 plus the ignore bit. For example, "Time:12:**:**" yields
    /// "12:00:00" with Minute and Second ignored. In the 16-character form, characters 13-15 add
    /// Hour, Minute and Second ignore bits when they are 'y'.
    /// </summary>
    bool ParseAndCheckTimeToken(string token, ref string value)
      {
      // Token is Time:hh:mm:ss or Time:hh:mm:ss:y:y:y

      if (token.Length != 13 && token.Length != 16) return false;

      string tokenSubString;
      StringBuilder valueBuilder = new StringBuilder();

      //  Check hour...
      tokenSubString = token.Substring(5, 2);
      if (tokenSubString == "**")
        {
        _ignores |= IgnoreFields.Hour;
        valueBuilder.Append("00");
        }
      else if (ParseAndLimitCheckInteger(tokenSubString, 0, 23))
        {
        valueBuilder.Append(tokenSubString);
        }
      else
        {
        return false;  // error
        }
      valueBuilder.Append(":");
      //  Check minute...
      tokenSubString = token.Substring(8, 2);
      if (tokenSubString == "**")
        {
        _ignores |= IgnoreFields.Minute;
        valueBuilder.Append("00");
        }
      else if (ParseAndLimitCheckInteger(tokenSubString, 0, 59))
        {
        valueBuilder.Append(tokenSubString);
        }
      else
        {
        return false;  // error
        }
      valueBuilder.Append(":");
      //  Check second...
      tokenSubString = token.Substring(11, 2);
      if (tokenSubString == "**")
        {
        _ignores |= IgnoreFields.Second;
        valueBuilder.Append("00");
        }
      else if (ParseAndLimitCheckInteger(tokenSubString, 0, 59))
        {
        valueBuilder.Append(tokenSubString);
        }
      else
        {
        return false;  // error
        }
      value = valueBuilder.ToString();

      //  Now check for 'y' characters...
      if (token.Length == 16)
        {
        if (token[13] == 'y')
          _ignores |= IgnoreFields.Hour;
        if (token[14] == 'y')
          _ignores |= IgnoreFields.Minute;
        if (token[15] == 'y')
          _ignores |= IgnoreFields.Second;
        }

      return true;
      }

    /// <summary>
    /// Both ends are inclusive. NumberStyles.Integer allows a sign and surrounding white space, so
    /// " 7" passes for 1-31, while "**" or other text fails the parse.
    /// </summary>
    static bool ParseAndLimitCheckInteger(string value, int minVal, int maxVal)
      {
      int val;
      if (!Int32.TryParse(value, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out val))
        {
        return false;
        }

      if (val < minVal || val > maxVal)
        {
        return false;
        }

      return true;
      }

    /// <summary>
    /// Takes one to three colon-separated integers read from the right as seconds, minutes:seconds
    /// or hours:minutes:seconds, and on success writes _value zero-padded, so "5:30" becomes
    /// "00:05:30". Empty text or four parts return false and leave _value unchanged.
    /// </summary>
    bool ParseAndFormatHMS(string value)
      {
      string[] parts = value.Split(':');

      int H = 0;
      int M = 0;
      int S = 0;
      switch (parts.Length)
        {
        case 1: // Seconds
          if (!Int32.TryParse(parts[0], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out S)) return false;
          if (S < 0 || S > 99) return false;
          break;

        case 2: // Minute:Seconds
          if (!Int32.TryParse(parts[0], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out M) ||
              !Int32.TryParse(parts[1], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out S)) return false;
          if (M < 0 || M > 99) return false;
          if (S < 0 || S > 59) return false;
          break;

        case 3: // Hour:Minute:Seconds
          if (!Int32.TryParse(parts[0], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out H) ||
              !Int32.TryParse(parts[1], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out M) ||
              !Int32.TryParse(parts[2], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out S)) return false;
          // In the three-part form, leading zero fields are skipped, and the first nonzero field
          // may reach 99 while later fields stay within 0-59. So "0:75:10" is accepted as
          // 00:75:10, but the two-part "0:75" fails because seconds are capped at 59.
          if (H != 0)
            {
            if (H < 0 || H > 99) return false;    if (M < 0 || M > 59) return false;   if (S < 0 || S > 59) return false;
            }
          else if (M != 0)
            {
            if (M < 0 || M > 99) return false;   if (S < 0 || S > 59) return false;
            }
          else
            {
            if (S < 0 || S > 99) return false;
            }
          break;

        default:
          return false;
        }

      // Well-parsed, so format it...
      _value = string.Format("{0:d2}:{1:d2}:{2:d2}", H, M, S);

      return true;
      }
    #endregion // Private helpers

    //  Data Members...
    CDataWorks _dataWorks;
    ErrorList _errors;
    DataItemType _diType;
    DISubType _diSubType;
    TCFields _tcField;
    /// <summary>
    /// -1 means no item is chosen; values at or above DeletedOffset mark a deleted item.
    /// </summary>
    int _logicalIndex;
    string _value;
    /// <summary>
    /// Both bounds start at zero until SetIntegerRange, the properties or Copy assign them, so an
    /// Integer constant entered before then accepts only 0.
    /// </summary>
    int _minIntegerValue;
    int _maxIntegerValue;
    IgnoreFields _ignores;
    }
  }
