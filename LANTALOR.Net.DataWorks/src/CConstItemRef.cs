  /*
   * Represents a literal constant operand as a read-only item reference: an integer, bit, byte,
   * character, floating-point or string value, or a current date/time value. Constructors and
   * setters parse source text into one of several value fields, chosen by ConstType. They also
   * record _constFormat so the value can later be printed back in the form it was written, such as
   * hex width, quote style, decimal places or exponent letter. The text methods each switch on
   * ConstType to pick the field and the format. The tokenizing methods emit a load token, then the
   * raw value, then an optional conversion or push token onto a CLantalorStack. Date/time
   * constants carry a CRTID looked up in DateTimeToRTID instead of a stored number.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using LANTALOR.Net.Utilities;
  using LANTALOR.Net.Utilities.Resources;
  
  namespace LANTALOR.Net.DataWorks
  {
  	/// <summary>
  	/// Every Is* query is answered from ConstType or _rtid alone, so changing ConstType through
  	/// SetType, ConvertConstant or a constructor changes how all of them answer. Only one value
  	/// field is meaningful at a time; the others stay at the zeros set by CommonConstruct or
  	/// EmptyValues.
  	/// </summary>
  	public class CConstItemRef : CItemRef
  	{
        /// <summary>
        /// Source text the constant was built from. The double constructor stores dValue.ToString()
        /// here, and NegateValue puts a minus sign in front of it.
        /// </summary>
        private string _originalText;
        /// <summary>
        /// Holds IntegerConst, BitConst and Enum values as a 32-bit int; TokenizeItemRef writes it
        /// with AddInt32.
        /// </summary>
        private int _longValue;
        /// <summary>
        /// Holds StringConst text. The constructor that infers its type from text stores only the
        /// part between the two-character delimiters here.
        /// </summary>
        private string _stringValue;
        private double _floatValue;
        /// <summary>
        /// Holds ByteConst and AsciiConst values; TokenizeItemRef widens it to a 16-bit operand.
        /// </summary>
        private byte _byteValue;
        /// <summary>
        /// Set only when the source text is a key of DateTimeToRTID. Its RawValue becomes the
        /// operand for date/time constants in TokenizeItemRef, so those kinds need it to be
        /// non-null.
        /// </summary>
        private CRTID _rtid;
        /// <summary>
        /// Composite format with a single {0} placeholder that reproduces the written form. For
        /// example, "0x00FF" gives "0x{0:x4}", "1.50" gives "{0:f2}" and a quoted character gives
        /// "'{0}'". CommonConstruct starts it at "{0}".
        /// </summary>
        private string _constFormat;

  		/// <summary>
  		/// Drives every switch in this class. The setter is private, but the public SetType and
  		/// ConvertConstant change it too.
  		/// </summary>
  		public DataItemType ConstType { get; private set; }
  
        /// <summary>
        /// The base, root and both data types all report the constant's own kind, because a
        /// constant has no underlying data item.
        /// </summary>
        public override DataItemType			BaseType		{ get {return ConstType;} }
        public override DataItemType			RootType		{ get {return ConstType;} }
        /// <summary>
        /// Null because a constant never has array elements.
        /// </summary>
        public override DataItemType			ArrayType		{ get {return DataItemType.Null;} }
        public override DataItemType			DataType		{ get {return ConstType;} }
        public override DataItemType			DataType2		{ get { return ConstType; } }
  
        public override bool			IsDIRef			{ get {return false;} }
        public override bool			IsConstRef		{ get {return true;} }
        public override bool			IsEmpty			{ get {return false;} }
        public override bool			IsReadOnly		{ get {return true;} }
  
        /// <summary>
        /// True only for CurrentDate and CurrentTime. CurrentYear, CurrentHour and the other
        /// single-field date/time kinds return false.
        /// </summary>
        public override bool			IsDateTime		{ get { return (ConstType == DataItemType.CurrentDate) || (ConstType == DataItemType.CurrentTime); } }
        public override bool			IsArray			{ get {return false;} }
        public override bool			IsArrayEx		{ get {return false;} }
        public override bool			IsBaseString	{ get {return (ConstType == DataItemType.StringConst);} }
        public override bool			IsBit			{ get {return false;} }
        public override bool			IsByte			{ get {return (ConstType == DataItemType.ByteConst);} }
        /// <summary>
        /// Enum constants count as double words alongside IntegerConst, matching how GetValueString
        /// and GetStringForExpression format both from _longValue.
        /// </summary>
        public override bool			IsDword			{ get { return (ConstType == DataItemType.IntegerConst) || (ConstType == DataItemType.Enum); } }
        public override bool			IsFloat			{ get {return (ConstType == DataItemType.FloatConst);} }
        /// <summary>
        /// Reports on _rtid rather than ConstType, so a constant copied from a date/time constant
        /// keeps answering true.
        /// </summary>
        public override bool			IsRTID			{ get { return _rtid != null; } }
  		public override bool			IsString		{ get {return (ConstType == DataItemType.StringConst);} }
  		public override bool			IsStringArray	{ get {return false;} }
        public override bool			IsStringChar	{ get { return false; } }
  		public override bool			IsStruct		{ get {return false;} }
  		public override bool			IsTimer			{ get {return false;} }
  		public override bool			IsStructField	{ get {return false;} }
        /// <summary>
        /// Character constants are the word-sized kind. ByteConst answers through IsByte instead.
        /// </summary>
        public override bool			IsWord			{ get {return (ConstType == DataItemType.AsciiConst);} }
  		public override bool			IsLocal			{ get {return false;} }
  		public override bool			IsParam			{ get {return false;} }
        public override bool			IsLocalOrParam	{ get {return false;} }
        public override bool			IsTimerBit { get { return false; } }
  
        /// <summary>
        /// Every constructor calls this first. It maps a data-item kind to its constant kind, for
        /// example Ain, Number and Timer to IntegerConst, and Input, Flag and Output to BitConst.
        /// Kinds without a case, including Null and the constant kinds themselves, pass through
        /// unchanged. It then resets all value fields and the format, so each constructor starts
        /// from a zero value.
        /// </summary>
        protected void CommonConstruct(DataItemType diType = DataItemType.Null)
        {
            {
                switch (diType)
                {
                    default:
                        ConstType = diType;
                        break;
                    case DataItemType.Ascii:
                        ConstType = DataItemType.AsciiConst;
                        break;
    
                    case DataItemType.Byte:
                        ConstType = DataItemType.ByteConst;
                        break;
    
                    case DataItemType.Ain:
                        ConstType = DataItemType.IntegerConst;
                        break;
    
                    case DataItemType.Input:
                        ConstType = DataItemType.BitConst;
                        break;
    
                    case DataItemType.Float:
                        ConstType = DataItemType.FloatConst;
                        break;
    
                    case DataItemType.Flag:
                        ConstType = DataItemType.BitConst;
                        break;
    
                    case DataItemType.Number:
                        ConstType = DataItemType.IntegerConst;
                        break;
    
                    case DataItemType.Output:
                        ConstType = DataItemType.BitConst;
                        break;
    
                    case DataItemType.String:
                        ConstType = DataItemType.StringConst;
                        break;
    
                    case DataItemType.Timer:
                        ConstType = DataItemType.IntegerConst;
                        break;
                }
                _constFormat = "{0}";
                _longValue = 0;
                _stringValue = "";
                _floatValue = 0;
                _byteValue = 0;
                _rtid = null;
                // Only byte, integer, character, float and string kinds get a default source text.
                // BitConst, Null and date/time kinds leave _originalText null on a newly built
                // object.
                switch (ConstType)
                {
                    case DataItemType.ByteConst:
                    case DataItemType.IntegerConst:
                    case DataItemType.AsciiConst:
                        _originalText = "0";
                        break;
                    case DataItemType.FloatConst:
                        _originalText = "0.0";
                        break;
                    case DataItemType.StringConst:
                        _originalText = "";
                        break;
                }
             }
        }
  
        /// <summary>
        /// Builds a zero-valued constant whose kind comes from the mapping in CommonConstruct, for
        /// example Float gives a FloatConst of 0 with source text "0.0".
        /// </summary>
        public CConstItemRef(DataItemType diType)
        {
            CommonConstruct(diType);
        }
  
        /// <summary>
        /// The kind is mapped first, and csValue is then parsed according to the resulting
        /// ConstType. A parse failure reports a severe error but still finishes construction, with
        /// the field left at 0 by TryParse.
        /// </summary>
        public CConstItemRef(DataItemType diType, String csValue, COID.FieldEncode fieldEncoding = COID.FieldEncode.None)
        {
            CommonConstruct(diType);
            _originalText = csValue;
  
            switch(ConstType)
            {
                // Reads the character between quotes, so "'A'" gives 65. The text must have at
                // least two characters.
                case DataItemType.AsciiConst:
                    _byteValue = (byte)csValue[1];
                    break;
                case DataItemType.ByteConst:
                    // Accepts three spellings. A quoted character such as "'A'" keeps the "'{0}'"
                    // format. Hex text such as "0x41" keeps a hex format. Anything else is parsed
                    // as a decimal byte, where "300" fails the range check and reports an error.
                    if (csValue.StartsWith("\'") && csValue.Length == 3)
                    {
                        _byteValue = (byte)csValue[1];
                        _constFormat = "\'{0}\'";
                    }
                    else if (csValue.ToLower().StartsWith("0x"))
                    {                    
                        if (!byte.TryParse(csValue.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out _byteValue))
                            LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as a byte/ASCII.", false);
                        // The hex width equals the number of digits written, so "0x7" gives
                        // "0x{0:x1}" and "0x007" gives "0x{0:x3}". Leading zeros therefore survive
                        // printing.
                        _constFormat = String.Format("0x{{0:x{0}}}", csValue.Length - 2);
                    }
                    else
                    {
                        if (!byte.TryParse(csValue, out _byteValue))
                            LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as a byte.", false);
                    }
                    break;
                case DataItemType.StringConst:
                    _stringValue = _originalText;
                    break;
                // Bit constants are parsed exactly like integers, so "1" gives 1. Their format
                // stays "{0}".
                case DataItemType.IntegerConst:
                case DataItemType.BitConst:
                    if (!int.TryParse(csValue, out _longValue))
                        LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as an integer.", false);
                    break;
                case DataItemType.FloatConst:
                    if (!double.TryParse(csValue, out _floatValue))
                        LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as a double.", false);
                    //
                    // Variable decimal places
                    //
                    var splitE = csValue.ToLower().Split('e');
                    // Decimal places are counted in the mantissa only. For example, "1.250" gives
                    // 3, "2.5e3" splits into "2.5" and "3" and gives 1, and "7" gives 0.
                    var numberDecimalPlaces = splitE[0].Contains(".") ? splitE[0].Length - splitE[0].IndexOf(".") - 1 : 0;
                    if (splitE.Length == 1)
                    {
                        // With no exponent, a fixed-point format keeps trailing zeros. For
                        // example, "1.250" gives "{0:f3}", so 1.25 prints back as "1.250".
                        _constFormat = String.Format("{{0:f{0}}}", numberDecimalPlaces);                    
                    }
                    else
                    {
                        // The exponent letter is read from the original text at the end of the
                        // mantissa, so its case is kept. For example, "2.5E3" gives "{0:E1}",
                        // which .NET prints as "2.5E+003".
                        var eChar = csValue[splitE[0].Length];
                        _constFormat = String.Format("{{0:{0}{1}}}", eChar, numberDecimalPlaces);
                    }

                    break;
                  // Kinds with no parser, such as Null, Enum or date/time, only take a value when
                  // the text is a DateTimeToRTID key. ConstType is then replaced by that RTID's
                  // root type; otherwise only _originalText records the input.
                  default:
                    if (DateTimeToRTID.ContainsKey(csValue))
                    {
                        _rtid = DateTimeToRTID[csValue];
                        ConstType = _rtid.RootType;
                    }
                    break;
            }
        }
  
        /// <summary>
        /// Infers the kind from the text itself. A leading quote gives a byte, a leading '|' gives
        /// a string, then come date/time keys, text with a dot gives a float, "0x" gives a hex
        /// integer, and anything else gives a decimal integer. An empty string fails on the
        /// first-character read.
        /// </summary>
        public CConstItemRef(String csValue, COID.FieldEncode fieldEncoding = COID.FieldEncode.None)
        {
            CommonConstruct(DataItemType.Null);
            _originalText = csValue;
            switch(csValue[0])
            {
                case '\'':
                    // "'A'" gives ByteConst 65 with the quoted format, so GetStringForExpression
                    // writes "'A'" back.
                    _byteValue = (byte)csValue[1];
                    ConstType = DataItemType.ByteConst;
                    _constFormat = "\'{0}\'";
                    break;
                case '|':
                    // Drops two characters from each end, so "|~abc~|" gives "abc". This is the
                    // same wrapping GetStringForExpression produces. Text shorter than four
                    // characters cannot be cut this way.
                    _stringValue = csValue.Substring(2,csValue.Length - 4);
                    ConstType = DataItemType.StringConst;
                    break;
                default:
                    if (DateTimeToRTID.ContainsKey(csValue))
                    {
                        _rtid = DateTimeToRTID[csValue];
                        ConstType = _rtid.RootType;
                    }
                    else if (csValue.Contains("."))
                    {
                        // The dot test runs after the date/time lookup, so key text is never
                        // parsed as a number. For example, "3.14" gives FloatConst with format
                        // "{0:f2}".
                        if (!double.TryParse(csValue, out _floatValue))
                            LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as a double.", false);
                        ConstType = DataItemType.FloatConst;
                        //
                        // Variable decimal places
                        //
                        var splitE = csValue.ToLower().Split('e');
                        var numberDecimalPlaces = splitE[0].Length - splitE[0].IndexOf(".") - 1;
                        if (splitE.Length == 1)
                        {
                            _constFormat = String.Format("{{0:f{0}}}", numberDecimalPlaces);
                        }
                        else
                        {
                            var eChar = csValue[splitE[0].Length];
                            _constFormat = String.Format("{{0:{0}{1}}}", eChar, numberDecimalPlaces);
                        }
                    }
                    else if(csValue.ToLower().StartsWith("0x"))
                    {
                        // HexNumber parsing into an int accepts up to eight digits. "0xFF" gives
                        // 255 with format "0x{0:x2}", and "0xFFFFFFFF" gives -1.
                        if (!int.TryParse(csValue.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out _longValue))
                            LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as hex number.", false);
                        ConstType = DataItemType.IntegerConst;
                        _constFormat = String.Format("0x{{0:x{0}}}", csValue.Length - 2);
                    }
                    else
                    {
                        if (!int.TryParse(csValue, out _longValue))
                            LantalorError.CError32(LantalorError.Severity.Severe, "Error parsing " + csValue + " as an integer.", false);
                        ConstType = DataItemType.IntegerConst;
                    }
                    break;
            }
        }
  
        /// <summary>
        /// Copies the type, the value fields and _rtid. The format and _originalText keep the
        /// values CommonConstruct gave them. A null argument gives an Invalid constant.
        /// </summary>
        public CConstItemRef(CConstItemRef constRef)
        {
            CommonConstruct(DataItemType.Null);
            if(null != constRef)
            {
                _longValue   = constRef._longValue;
                _stringValue = constRef._stringValue;
                _floatValue  = constRef._floatValue;
                _byteValue   = constRef._byteValue;
                _rtid        = constRef._rtid;
                ConstType = constRef.ConstType;
            }
        }
  
        /// <summary>
        /// The format stays "{0}", so the value prints in plain decimal, and _originalText is not
        /// set.
        /// </summary>
        public CConstItemRef(int lValue)
        {
            CommonConstruct(DataItemType.Null);
            ConstType = DataItemType.IntegerConst;
            _longValue = lValue;
        }
        
        /// <summary>
        /// The format stays "{0}", so output uses default double formatting instead of a counted
        /// number of decimal places. _originalText follows the current culture's ToString.
        /// </summary>
        public CConstItemRef(double dValue)
        {
            CommonConstruct(DataItemType.Null);
            ConstType = DataItemType.FloatConst;
            _floatValue = dValue;
            _originalText = dValue.ToString();
        }
  
        /// <summary>
        /// The format stays "{0}". GetDisplayText therefore prints the value as a character (65
        /// gives "A"), while GetStringForExpression prints it as a number (65 gives "65").
        /// </summary>
        public CConstItemRef(Byte btValue)
        {
            CommonConstruct(DataItemType.Null);
            ConstType = DataItemType.ByteConst;
            _byteValue = btValue;
        }
  
        /// <summary>
        /// Copies the same fields as the copy constructor. This instance keeps its own _constFormat
        /// and _originalText, so a hex-formatted target prints a copied integer in hex. The cast
        /// throws InvalidCastException for any other CItemRef type.
        /// </summary>
        public override void CopyItemRef(CItemRef itemRef)
        {
            App.DebugAssert(itemRef is CConstItemRef);
            CConstItemRef constItemRef = (CConstItemRef)itemRef;
            ConstType	 = constItemRef.ConstType;
            _longValue   = constItemRef._longValue;
            _stringValue = constItemRef._stringValue;
            _floatValue  = constItemRef._floatValue;
            _byteValue   = constItemRef._byteValue;
            _rtid        = constItemRef._rtid;
        }
  
        /// <summary>
        /// Zeroes the value fields and sets the kind to Null, which Validate then reports as empty.
        /// _rtid and _constFormat are left as they were.
        /// </summary>
        public override void Clear()
        {
            EmptyValues();
            ConstType = DataItemType.Null;
        }
  
        /// <summary>
        /// Gives a tagged debugging form such as "int:42" or "dbl:1.5". Character constants show
        /// their numeric code, so 'A' gives "char:65". Unlisted kinds give "????".
        /// </summary>
        public override String ToString()
        {
            String csRetVal = "????";
            switch(ConstType)
            {
                case DataItemType.AsciiConst:
                    csRetVal = String.Format("char:{0}",_byteValue);
                    break;
                case DataItemType.BitConst:
                    csRetVal = String.Format("bit:{0}",_longValue);
                    break;
                case DataItemType.ByteConst:
                    csRetVal = String.Format("byte:{0}",_byteValue);
                    break;
                case DataItemType.FloatConst:
                    csRetVal = String.Format("dbl:{0}",_floatValue);
                    break;
                case DataItemType.IntegerConst:
                    csRetVal = String.Format("int:{0}",_longValue);
                    break;
                 case DataItemType.StringConst:
                    csRetVal = "str:" + _stringValue;
                    break;
                 case DataItemType.CurrentDate:
                    csRetVal = "CurrentDate";
                    break;
                case DataItemType.CurrentTime:
                                                csRetVal = "CurrentTime";
                    break;
            }
            return csRetVal;
        }
  
        /// <summary>
        /// Gives the bare value without string quotes. Integers and floats use the stored format,
        /// date/time kinds give fixed names, and a null string gives "". Unlisted kinds, such as
        /// Null, give a row of question marks.
        /// </summary>
        public String GetValueString()
        {
            switch(ConstType)
            {
                case DataItemType.Enum:
                case DataItemType.IntegerConst:
                    return String.Format(_constFormat, _longValue);
                case DataItemType.BitConst:
                    // Alignment width 1 only pads shorter output, and no number is shorter, so 1
                    // prints as "1" and -5 as "-5".
                    return String.Format("{0,1}", _longValue);
                case DataItemType.ByteConst:
                    return String.Format(_constFormat, (char)_byteValue);
                case DataItemType.FloatConst:
                    return String.Format(_constFormat, _floatValue);
                case DataItemType.StringConst:
                    return _stringValue == null ? "" : _stringValue;
                case DataItemType.CurrentDate:
                    return "Current Date";
                case DataItemType.CurrentYear:
                    return "Year";
                case DataItemType.CurrentMonth:
                    return "Month";
                case DataItemType.CurrentDOM:
                    return "DayOfMonth";
                case DataItemType.CurrentTime:
                    return "Current Time";
                case DataItemType.CurrentHour:
                    return "Hour";
                case DataItemType.CurrentMinute:
                     return "Minute";
                case DataItemType.CurrentSecond:
                    return "Second";
                case DataItemType.CurrentDOW:
                    return "DayOfWeek";
                case DataItemType.CurrentDateTime:
                    return "Current DateTime";
                case DataItemType.Byte:
                case DataItemType.AsciiConst:
                    // Prints two hex digits with a 0x prefix, so 65 gives "0x41" and 10 gives
                    // "0x0a".
                    return String.Format("0x{0:x2}", _byteValue);
            }
            return "????????????????";
        }
  
        /// <summary>
        /// Produces the text written back into an expression. An empty format, left by
        /// SetConstantValue, is replaced here with "{0}", and that replacement is kept in the
        /// field. Unlisted kinds report a severe internal error and return the placeholder.
        /// </summary>
        public override String GetStringForExpression(COID.FieldEncode fieldEncode = COID.FieldEncode.None)
        {
            if (_constFormat == "")
                _constFormat = "{0}";
            switch (ConstType)
            {
                case DataItemType.IntegerConst:
                case DataItemType.Enum:
                case DataItemType.Byte:
                    return string.Format(_constFormat, _longValue);
                case DataItemType.BitConst:
                    // Only the lowest bit is written, so a stored 3 gives "1" and 2 gives "0".
                    return string.Format("{0}", _longValue & 0x1);
                case DataItemType.ByteConst:
                    // The quoted format receives a character, while other formats receive the
                    // number. For example, "'{0}'" with 65 gives "'A'", and "0x{0:x2}" with 65
                    // gives "0x41".
                    return string.Format(_constFormat, _constFormat == "\'{0}\'" ? (object)(char)_byteValue : _byteValue);
                case DataItemType.FloatConst:
                    return String.Format(_constFormat, _floatValue);
                case DataItemType.StringConst:
                    // Wraps the text in the same delimiters that the constructor inferring its
                    // type from text strips, so the result parses back to the same string.
                    return "|~" + _stringValue + "~|";
                case DataItemType.CurrentDate:
                    return "Date";
                case DataItemType.CurrentTime:
                    return "Time";
                case DataItemType.AsciiConst:
                    // Ignores _constFormat and always writes a quoted character, so 65 gives
                    // "'A'".
                    return String.Format("'{0}'", (char)_byteValue);
            }
            LantalorError.CError32(LantalorError.Severity.Severe, Project_Resources.IDS_INTERNAL_ERROR, false);
            return "????????????????";
        }
  
        /// <summary>
        /// Builds the text shown to users. GetTagname and GetIndexTagname also return it, so a
        /// constant's tag name is its value. Strings are shown in double quotes, and unlisted kinds
        /// give sixteen question marks.
        /// </summary>
        public override String GetDisplayText()
        {
            String csRetVal = "????????????????";
            switch(ConstType)
            {
                case DataItemType.Enum:
                case DataItemType.IntegerConst:
                    csRetVal = String.Format(_constFormat, _longValue);
                    break;
                case DataItemType.BitConst:
                    csRetVal = String.Format("{0,1}", _longValue);
                    break;
                case DataItemType.ByteConst:
                    // A hex format receives the number, and any other format receives the
                    // character. For example, "0x{0:x2}" with 10 gives "0x0a", "'{0}'" with 65
                    // gives "'A'", and "{0}" with 65 gives "A".
                    csRetVal = String.Format(_constFormat, _constFormat.StartsWith("0x") ? (object)_byteValue : (char)_byteValue);
                    break;
                case DataItemType.FloatConst:
                    csRetVal = String.Format(_constFormat, _floatValue);
                    break;
                case DataItemType.StringConst:
                    csRetVal = "\"" + _stringValue + "\"";
                    break;
                case DataItemType.CurrentDate:
                    csRetVal = "Current Date";
                    break;
                case DataItemType.CurrentYear:
                    csRetVal = "Year";
                    break;
                case DataItemType.CurrentMonth:
                    csRetVal = "Month";
                    break;
                case DataItemType.CurrentDOM:
                    csRetVal = "DayOfMonth";
                    break;
                case DataItemType.CurrentTime:
                    csRetVal = "Current Time";
                    break;
                case DataItemType.CurrentHour:
                    csRetVal = "Hour";
                    break;
                case DataItemType.CurrentMinute:
                    csRetVal = "Minute";
                    break;
                case DataItemType.CurrentSecond:
                    csRetVal = "Second";
                    break;
                case DataItemType.CurrentDOW:
                    csRetVal = "DayOfWeek";
                    break;
                case DataItemType.CurrentDateTime:
                                                csRetVal = "Current DateTime";
                    break;
                case DataItemType.Byte:
                case DataItemType.AsciiConst:
                    csRetVal = String.Format("0x{0:x2}",_byteValue);
                    break;
            }
            return csRetVal;
        }
  
        public override int GetNumberIndexes()
        {
            return 0;	// Don't have any arrays so 0.
        }
  
        public override FieldType GetFieldIndicator()
        {
            return FieldType.None;		// No field.
        }
  
        public override DataItemType GetTypeOfArray()
        {
            return DataItemType.Null;
        }
  
        /// <summary>
        /// A constant refers to no data items, so offsetting always succeeds without changing
        /// anything.
        /// </summary>
        public override bool OffsetDataItems(COffsetInfo pOffsetInfo)
        {
            return true;	// Don't have any Dis to offset
        }
  
        public override void BuildListOfAllDI(List<CDataItem> pDIArray)
        {
            // Does nothing since this is a constant.
        }
  
        public override bool FindDataItem(COID oid)
        {
            return false;
        }
  
        public override void  Refresh()
        {
        }
  
        /// <summary>
        /// Emits tokens in a fixed order. First comes the kind's load token, then the value operand
        /// from TokenizeItemRef, then any conversion token, and last a push token when bPush is
        /// set. String constants use PushString; every other kind uses PUSH.
        /// </summary>
        public override uint TokenizeStandardLoad(CLantalorStack tokenStack, bool bPush = true, LoadHint nHint = LoadHint.None)
        {
            tokenStack.SetStartCount();
            var loadToken = GetLoadToken(nHint);
            tokenStack.Add(loadToken);
            TokenizeItemRef(tokenStack);
            TokenizeConversion(tokenStack, nHint);
            if(bPush)
                tokenStack.Add(IsString ? Token.PushString : Token.PUSH);
            return tokenStack.GetCountFromStart();
        }
        /// <summary>
        /// A constant cannot be a store target, so this emits nothing and returns 0.
        /// </summary>
        public override uint TokenizeStandardStore(CLantalorStack buf, bool bPush = true, LoadHint nHint = LoadHint.None)
        {
            App.DebugAssert(false, "CError::Severe, IDS_INTERNAL_ERROR");
            return 0;
        }
  
        /// <summary>
        /// Builds a fresh CRTID from ConstType with 0 rather than returning _rtid.
        /// </summary>
        public override CRTID GetRTID()
        {
            switch (ConstType)
            {
                case DataItemType.CurrentDate:
                    return new CRTID(DataItemType.CurrentDate, 0);
                case DataItemType.CurrentTime:
                    return new CRTID(DataItemType.CurrentTime, 0);
                default:
                    return new CRTID(ConstType, 0);
            }
        }
  
        public override CRTID GetFieldAdjustedRTID()
        {
            return GetRTID();
        }
  
        public override DataItemType GetFieldAdjustedRootType()
        {
            return this.RootType;
        }
  
        public override String GetTagname()
        {
            return GetDisplayText();
        }
  
        public override String GetLogicalID()
        {
            return "";
        }
  
        public override String GetIndexTagname()
        {
            return GetTagname();
        }
  
        /// <summary>
        /// Constants add no cross-reference entries and report success. The same holds for
        /// XRefDataSet and XRefScreen.
        /// </summary>
        public override bool XRefChart( CXref xref
                                      , COID fcOID
                                      , COID blkOID
                                      , Int32 blkNum
                                      , string csAction)
        {
            return true;
        }
  
        public override bool XRefDataSet(CXref xref, COID fcOID)
        {
            return true;
        }
        
        public override bool XRefScreen( CXref xref
                                       , COID oid
                                       , String csShapeName
                                       , String csExpressionName
                                       , String csTabName
                                       , String csAdditionalInformation)
        {
            return true;
        }
  
        public override bool CreateReferencedDataItems( CDataWorks pDestProj
                                                      , CDataWorks pSourceProj
                                                      , String     csContextString)
        {
            return (base.CreateReferencedDataItems( pDestProj
                                                  , pSourceProj
                                                  , csContextString));
        }
  
        /// <summary>
        /// Writes only the value operand. Integers are written as 32 bits, bytes and characters are
        /// widened to 16 bits, then come doubles and strings, and date/time kinds write their
        /// RTID's raw value. BitConst and unlisted kinds report a severe internal error and return
        /// 0.
        /// </summary>
        public override uint TokenizeItemRef(CLantalorStack tokenStack, LoadHint loadHint = LoadHint.None)
        {
            tokenStack.SetStartCount();
            switch (ConstType)
            {
                case DataItemType.IntegerConst:
                    tokenStack.AddInt32(_longValue);
                    break;
                case DataItemType.ByteConst:
                case DataItemType.AsciiConst:
                    tokenStack.AddUInt16(_byteValue); ;
                    break;
                case DataItemType.FloatConst:
                    tokenStack.AddDouble(_floatValue);
                    break;
                case DataItemType.StringConst:
                    tokenStack.AddString(_stringValue);
                    break;
                case DataItemType.CurrentDate:
                case DataItemType.CurrentTime:
                case DataItemType.CurrentYear:
                case DataItemType.CurrentMonth:
                case DataItemType.CurrentDOM:
                case DataItemType.CurrentHour:
                case DataItemType.CurrentMinute:
                case DataItemType.CurrentSecond:
                case DataItemType.CurrentDOW:
                    // Date/time kinds need _rtid to be set. The text constructors set it when the
                    // text matches a DateTimeToRTID key; a type changed through SetType alone does
                    // not.
                    tokenStack.AddUInt32(_rtid.RawValue);
                    break;
                default:
                    LantalorError.CError32(LantalorError.Severity.Severe, Project_Resources.IDS_INTERNAL_ERROR, false);
                    return 0;
            }
            return tokenStack.GetCountFromStart();
        }
        /// <summary>
        /// CurrentDate and CurrentTime emit a LoadDWORD with a fixed operand instead of their RTID.
        /// Every other kind emits LoadDValue followed by the operand from the other overload,
        /// regardless of ConstType.
        /// </summary>
        public override uint TokenizeItemRef(CLantalorStack tokenStack, Token loadToken, LoadHint loadHint = LoadHint.None)
        {
            tokenStack.SetStartCount();
            if (ConstType == DataItemType.CurrentDate)
            {
                tokenStack.Add(Token.LoadDWORD);
                tokenStack.AddUInt32(0x240000);
            }
            else if (ConstType == DataItemType.CurrentTime)
            {
                tokenStack.Add(Token.LoadDWORD);
                tokenStack.AddUInt32(0x250000);
            }
            else
            {
                tokenStack.Add(Token.LoadDValue);
                TokenizeItemRef(tokenStack, loadHint);
            }
            return tokenStack.GetCountFromStart();
        }
  
        /// <summary>
        /// Maps each kind to its load token. Integers use LoadDValue, bytes and characters use
        /// LoadValue, floats use LoadFValue, strings use LoadSValue, and all date/time kinds use
        /// LoadDWORD. BitConst and unlisted kinds report a severe internal error and return token
        /// 0.
        /// </summary>
        public override Token GetLoadToken(LoadHint nHint = LoadHint.None)
        {
            switch (ConstType)
            {
                case DataItemType.IntegerConst:
                    return Token.LoadDValue;
                case DataItemType.ByteConst:
                case DataItemType.AsciiConst:
                    return Token.LoadValue;
                case DataItemType.CurrentDate:
                case DataItemType.CurrentTime:
                    return Token.LoadDWORD;
                case DataItemType.FloatConst:
                    return Token.LoadFValue;
                case DataItemType.StringConst:
                    return Token.LoadSValue;
                case DataItemType.CurrentYear:
                    return Token.LoadDWORD;
                case DataItemType.CurrentMonth:
                case DataItemType.CurrentDOM:
                case DataItemType.CurrentHour:
                case DataItemType.CurrentMinute:
                case DataItemType.CurrentSecond:
                case DataItemType.CurrentDOW:
                    return Token.LoadDWORD;
            }
            LantalorError.CError32(LantalorError.Severity.Severe, Project_Resources.IDS_INTERNAL_ERROR, false);
            return 0;
        }
        /// <summary>
        /// Keys on data-item kinds, which CommonConstruct maps away. Every constant kind, such as
        /// IntegerConst or StringConst, falls to the default and gets DEBUG_BREAK.
        /// </summary>
        public override Token GetSaveToken(LoadHint nHint = LoadHint.None)
        {
            switch (ConstType)
            {	
                case DataItemType.Flag:
                    return Token.SAVEBIT;			
                case DataItemType.Input:
                case DataItemType.Output:
                    return Token.SAVEBIT;
                case DataItemType.Timer:
                    return Token.DEBUG_BREAK;
                case DataItemType.Ain:
                    if (nHint.HasFlag(LoadHint.AO8))
                        return Token.SAVEWORD;
                    return Token.SAVEWORD;
                case DataItemType.Aout:
                    if (nHint.HasFlag(LoadHint.AO8))
                        return Token.SAVEWORD;
                    return Token.SAVEWORD;
                case DataItemType.Number:
                    return Token.SAVEDWORD;

                case DataItemType.Byte:
                    return Token.SAVEWORD;
                case DataItemType.Float:
                    return Token.SAVEFLOAT;
                case DataItemType.String:
                    return Token.SAVESTR;
                default:
                    return Token.DEBUG_BREAK;
            }
        }
  
        /// <summary>
        /// Adds at most one token. Integer-like and date/time kinds add PUSHMYADDR2 for address
        /// hints, and floats add PUSHMYADDRFLOAT for the float-address hint. Bit, byte, character
        /// and string kinds add nothing.
        /// </summary>
        public override void TokenizeConversion(CLantalorStack tokenStack, LoadHint nHint)
        {
            switch (ConstType)
            {
                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                    break;
                case DataItemType.Timer:
                case DataItemType.Ain:
                case DataItemType.Aout:
                case DataItemType.Number:
                case DataItemType.Byte:
                case DataItemType.Counter:
                case DataItemType.IntegerConst:
                case DataItemType.CurrentDate:
                case DataItemType.CurrentTime:
                case DataItemType.CurrentYear:
                case DataItemType.CurrentMonth:
                case DataItemType.CurrentDOM:
                case DataItemType.CurrentHour:
                case DataItemType.CurrentMinute:
                case DataItemType.CurrentSecond:
                case DataItemType.CurrentDOW:
                    // Either the LookUpAddress flag or the myDi flag alone is enough to add the
                    // token.
                    if (nHint.HasFlag(LoadHint.LookUpAddress) ||
                        nHint.HasFlag(LoadHint.myDi))
                        tokenStack.Add(Token.PUSHMYADDR2);
                    break;
                case DataItemType.Float:
                case DataItemType.FloatConst:
                    if(nHint.HasFlag(LoadHint.LookUpAddressF))
                        tokenStack.Add(Token.PUSHMYADDRFLOAT);
                    break;
                case DataItemType.String:
                case DataItemType.StringConst:
                    break;
            }
        }
  
        /// <summary>
        /// Seven kinds are accepted as specified constants.
        /// </summary>
        public override bool Validate( ValidateMode mode
                                     , CompilerContext context
                                     , ToolType eTool
                                     , Validation validateFlags = Validation.Standard)
        {
            bool bRet = true;
            switch(ConstType)
            {
                case DataItemType.ByteConst:
                case DataItemType.IntegerConst:
                case DataItemType.AsciiConst:
                case DataItemType.CurrentDate:
                case DataItemType.CurrentTime:
                case DataItemType.FloatConst:
                case DataItemType.StringConst:
                    break;
    
                // Any other kind, for example BitConst, CurrentYear or Null after Clear, is
                // reported as an empty data item with Warning severity and fails validation.
                default:
                    ValidateError( mode
                                 , context
                                 , FlowWorks_Resources.WARNING_DATA_ITEM_IS_EMPTY
                                 , Severity.Warning);
                    bRet = false;
                    break;
            }
            return bRet;
        }
  
        public override bool ValidateLocalsAndParams(ValidateMode mode, CompilerContext context, ToolType eTool = ToolType.FlowView, Validation validateFlags = Validation.Standard)
        {
            return true;
        }
  
        /// <summary>
        /// Only integer constants can index an array. A float or byte constant returns false
        /// without reporting an error.
        /// </summary>
        public override bool ValidateArrayIndex(ValidateMode mode, CompilerContext context, ToolType eTool, Validation validateFlags = Validation.Standard)
        {
            return DataItemType.IntegerConst == ConstType;
        }
        /// <summary>
        /// Only integer and float kinds change. For example, 5 becomes -5 with source text "-5",
        /// and 1.5 becomes -1.5. Byte, character and string constants are left unchanged.
        /// </summary>
        public void NegateValue()
        {
            switch(ConstType)
            {
                case DataItemType.Number:
                case DataItemType.Enum:
                case DataItemType.IntegerConst:
                    _longValue = -_longValue;
                    _originalText = "-" + _originalText;
                    break;
                case DataItemType.Float:
                case DataItemType.FloatConst:
                    _floatValue = -_floatValue;
                    _originalText = "-" + _originalText;
                    break;
                case DataItemType.Ascii:
                case DataItemType.Byte:
                case DataItemType.ByteConst:
                case DataItemType.AsciiConst:
                    break;
                case DataItemType.String:
                    break;
                case DataItemType.StringConst:
                    break;
                case DataItemType.Timer:
                    break;
            }
        }
  
        /// <summary>
        /// Flips every bit of the active field. A byte 0x0F becomes 0xF0, and an integer 5 becomes
        /// -6 by two's complement. Float and string constants are left unchanged.
        /// </summary>
        public void BitwiseNotValue()
        {
            switch (ConstType)
            {
                case DataItemType.Byte:
                case DataItemType.ByteConst:
                    _byteValue = (byte)~_byteValue;
                    break;
                case DataItemType.Number:
                case DataItemType.IntegerConst:
                case DataItemType.Enum:
                    _longValue = ~_longValue;
                    break;
            }
        }
        public bool IsSpecified()
        {
            return true;
        }
  
        /// <summary>
        /// Zeroes only the value fields; the kind, _rtid, _constFormat and _originalText are left
        /// as they were.
        /// </summary>
        public void EmptyValues()
        {
            _longValue = 0;
            _stringValue = "";
            _floatValue =0;
            _byteValue = 0;
        }
  
        public DataItemType GetDIType()
        {
            return ConstType;
        }
  
        /// <summary>
        /// Changes only the kind. The value fields are not converted, so switching from
        /// IntegerConst to FloatConst reads a zero _floatValue; ConvertConstant moves the value
        /// instead.
        /// </summary>
        public void SetType(DataItemType eType)
        {
            ConstType = eType;
        }
  
        public byte GetByteConstantValue()
        {
            return _byteValue;
        }
  
        public int GetLongConstantValue()
        {
            return _longValue;
        }
  
        public double GetDoubleConstantValue()
        {
            return _floatValue;
        }
  
        public string GetStringConstantValue()
        {
            return _stringValue;
        }
  
        /// <summary>
        /// Parses text into the field selected by the current ConstType, so the kind must be set
        /// first. The format is cleared before parsing. Kinds without a case, such as BitConst,
        /// leave all values zero and return false.
        /// </summary>
        public bool SetConstantValue(String csValue)
        {
            EmptyValues();
            bool bRet = false;
            _constFormat = ""; // We are setting a new value, let someone else set this at a later time
            // Empty text returns early with zeroed values and an empty format, which
            // GetStringForExpression later restores to "{0}".
            if(csValue == "") return true;
            switch(ConstType)
            {
                case DataItemType.StringConst:
                    _stringValue = csValue;
                    break;
                case DataItemType.AsciiConst:
                    // The first character's code is stored, so "A" gives 65.
                    _byteValue = (byte)csValue[0];
                    _constFormat = "{0}";
                    break;
                case DataItemType.ByteConst:
                    if (csValue.ToLower().StartsWith("0x")){
                        bRet = byte.TryParse(csValue.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out _byteValue);
                        if (bRet) _constFormat = String.Format("0x{{0:x{0}}}", csValue.Length - 2);
                    }
                    else {
                        // Text without a hex prefix is read as a character, not a decimal number.
                        // For example, "7" gives 55, the code of the character '7'.
                        bRet = true; _byteValue = (byte)csValue[0];
                        _constFormat = "{0}";
                    }
                    App.DebugAssert(bRet);
                    break;
                case DataItemType.IntegerConst:
                    if (csValue.ToLower().StartsWith("0x")){
                        bRet = int.TryParse(csValue.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out _longValue);
                        if (bRet) _constFormat = String.Format("0x{{0:x{0}}}", csValue.Length - 2);
                    }
                    else{
                        bRet = int.TryParse(csValue, out _longValue);
                        _constFormat = "{0}";
                    }
                    App.DebugAssert(bRet);
                    break;
                case DataItemType.FloatConst:
                    // The decimal-place count runs from the dot to the end of the text. For
                    // example, "2.50" gives "{0:f2}", so 2.5 prints as "2.50". A failed parse
                    // leaves the format empty.
                    _originalText = csValue;
                    bRet = double.TryParse(csValue, out _floatValue);
                    if (bRet)
                    {
                        // Variable decimal places
                        var n = csValue.Contains(".") ? csValue.Length - csValue.IndexOf(".") - 1 : 0;
                        _constFormat = String.Format("{{0:f{0}}}", n);
                    }
                    App.DebugAssert(bRet);
                    break;
            }
            return bRet;
        }
  
        /// <summary>
        /// These four setters change the kind and value together. _constFormat is kept, so a
        /// hex-formatted constant stays in hex after SetLongConstantValue.
        /// </summary>
        public void SetByteConstantValue(byte btVal)
        {
            EmptyValues();
            SetType(DataItemType.ByteConst);
            _byteValue = btVal;
        }
  
        public void SetLongConstantValue(int lVal)
        {
            EmptyValues();
            SetType(DataItemType.IntegerConst);
            _longValue = lVal;
        }
  
        public void SetDoubleConstantValue(double dVal)
        {
            EmptyValues();
            SetType(DataItemType.FloatConst);
            _floatValue = dVal;
        }
  
        public void SetStringConstantValue(String csVal)
        {
            EmptyValues();
            SetType(DataItemType.StringConst);
            _stringValue = csVal;
        }
  
        /// <summary>
        /// Converts only between IntegerConst and FloatConst. The same kind returns true without
        /// changes, and every other pair returns false with nothing changed.
        /// </summary>
        public bool ConvertConstant(DataItemType eToType)
        {
            if (ConstType == eToType) return true;
            bool fRet = false;
            switch (ConstType)
            {
                case DataItemType.IntegerConst:
                    if (DataItemType.FloatConst == eToType)
                    {
                        double t = _longValue;
                        _floatValue = t;
                        _constFormat = "{0}";
                        ConstType = DataItemType.FloatConst;
                        fRet = true;
                    }
                    break;
                case DataItemType.FloatConst:
                    if (DataItemType.IntegerConst == eToType)
                    {
                        // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2. The
                        // old format is kept, so "{0:f2}" prints the integer 2 as "2.00".
                        int b = (int)_floatValue;
                        _longValue = b;
                        ConstType = DataItemType.IntegerConst;
                        fRet = true;
                    }
                    break;
            }
            return fRet;
        }
    }
}
