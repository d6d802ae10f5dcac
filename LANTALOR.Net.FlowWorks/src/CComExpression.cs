/*
 * Holds the settings of a flowchart block that reads from, writes to, or controls a COM port, and
 * converts them between text, display lines and tokens. ParseIntoExpression splits an expression
 * such as COMRead(...), COMWrite(...) or COMControl(...) into fields and fills the port, data and
 * count references and the option fields. GetExpressionString writes them back in the same field
 * order, and a debug assert checks that the round trip gives the same text. Validate checks the
 * references and the count against their data items, GetDisplayStrings builds the lines shown in
 * the block, and Tokenize pushes the operation's tokens onto a stack. Both constructors fill the
 * shared fields, either through Empty or by parsing the block's expression string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
	public sealed class CComExpression : CExpressionBase
	{
		#region Fields

		/// <summary>
		/// Each header must equal fields[0] from App.SplitExpressionString, and GetExpressionString
		/// writes the same literal text, so changing one of these breaks the round trip.
		/// </summary>
		private const string COMReadHeader = "COMRead";
		private const string COMWriteHeader = "COMWrite";
		private const string COMControlHeader = "COMControl";

		/// <summary>
		/// ReadTermCountOption is not stored in the expression text; ParseComRead derives it from
		/// whether a count reference is present.
		/// </summary>
		public bool ReadTermCharOption, ReadTermCRLFOption;
		public bool ReadTermCountOption, ReadTermCopyOption;
		public byte ReadTerminationChar;

		public bool WriteTermNoneOption, WriteTermCRLFOption, WriteTermCharOption;
		public byte WriteTerminationChar;

		/// <summary>
		/// Selects which of the three field layouts is parsed, validated, written and tokenized;
		/// Undefined makes GetExpressionString return an empty string.
		/// </summary>
		public ComOperation ComOperation;
		public CDataItemRef DIPortRef;
		public CDataItemRef DIDataRef;
		/// <summary>
		/// Null means no byte count, which is written as "$0"; otherwise it is either a constant or
		/// a data item reference.
		/// </summary>
		public CItemRef CountRef;

		/// <summary>
		/// Each flag is a single bit no higher than 128, so Tokenize can cast the whole set to one
		/// byte without losing bits.
		/// </summary>
		public ControlFlags ControlOptions;

		[Flags]
		public enum ControlFlags
		{
			None = 0,
			CancelRead = 1,
			CancelWrite = 2,
			EmptyInput = 4,
			EmptyOutput = 8,
			DTROff = 16,
			DTROn = 32,
			RTSOff = 64,
			RTSOn = 128
		}

		#endregion

		#region Constructors

		public CComExpression(CBlockBase block)
			: base(block)
		{
			// Empty runs before FieldEncoding is set; it only clears fields, so the order does not
			// matter here.
			Empty();
			FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
		}

		public CComExpression(CExpressionBase expression)
			: base(expression)
		{
			string comStr = expression.Block.ExpressionString;
			// FieldEncoding must be set before parsing, because the Parse methods pass it to the
			// CDataItemRef constructor when they decode the port and data fields.
			FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
			ParseIntoExpression(comStr);
		}

		#endregion

		#region Properties

		/// <summary>
		/// True whenever any count reference exists, whether a constant or a data item, not only
		/// for constants.
		/// </summary>
		public bool IsByteCountFixed => (CountRef != null);

		public string ByteCount 
		{
			get
			{
				// A constant count comes back as its number, for example "10"; a data item count
				// comes back as its tag name.
				if (CountRef is CConstItemRef) {
					return $"{((CConstItemRef)CountRef).GetLongConstantValue()}";
				}
				else {
					return CountRef.GetTagname();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resets the references, operation, control flags and termination characters; the boolean
		/// termination options keep their values.
		/// </summary>
		public override void Empty()
		{
			DIPortRef = null;
			DIDataRef = null;
			CountRef = null;
			ComOperation = ComOperation.Undefined;
			ControlOptions = ControlFlags.None;
			ReadTerminationChar = 0;
			WriteTerminationChar = 0;
		}

		public override bool IsEmpty()
		{
			// Emptiness depends on the port reference alone, since every operation, including
			// Control, needs a port.
			return (DIPortRef == null);
		}

		public override bool ParseIntoExpression(string csExpression)
		{
			// Clearing first keeps flags from a previous expression out of this one;
			// ParseComControl ORs bits into ControlOptions and relies on them starting at None.
			Empty();
			// A null or empty string yields an empty expression and still counts as a successful
			// parse.
			if (String.IsNullOrEmpty(csExpression))
				return true;

			List<string> fields = App.SplitExpressionString(csExpression);
			switch (fields[0])
			{
				case COMReadHeader:					
					if (!ParseComRead(fields)) return ParseError();
					break;
				case COMWriteHeader:
					if (!ParseComWrite(fields)) return ParseError();
					break;
				case COMControlHeader:
					if (!ParseComControl(fields)) return ParseError();
					break;
				default:
					return ParseError();
			}

			// After a successful parse the expression must validate and must write back to exactly
			// the input text; both checks are debug asserts only and do not change the result.
			App.DebugAssert(Validate(ValidateMode.Verify));
			// Verify that string-to-block-to-string parsing worked.
			string csParsedExpression = GetExpressionString();
			App.DebugAssert(csParsedExpression == csExpression);
			return true;
		}

		public override bool Validate(ValidateMode mode)
		{
			if (IsEmpty())
			{
				string csMsg = String.Format(FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY, Block.Type);
				return AddValidationError(mode, csMsg, Severity.Error);
			}
			// A port that fails validation returns false without adding a message of its own here.
			if (DIPortRef.Validate(mode, Block.Context, ToolType.FlowView, CItemRef.Validation.None) == false)
			{
				App.DebugAssert(false);
				return false;
			}
			// Control uses only the port, so the data and count checks below are skipped.
			if (ComOperation == ComOperation.Control)
				return true;
			if (DIDataRef == null)
				return AddValidationError(mode, FlowWorks_Resources.ComBlock_MissingDIRef, Severity.Warning);
			// A local data item is rejected even though a warning severity is used.
			if (DIDataRef.DataItem.BaseType == DataItemType.Local)
			{
				AddValidationError(mode, FlowWorks_Resources.ComBlock_LocalDataItemsNotAllowed, Severity.Warning);
				return false;
			}

			// String arrays need an index because one element is read or written; other arrays
			// must be used whole, without an index.
			if (DIDataRef.IsArrayEx)
			{
				if (DIDataRef.RootType == DataItemType.String) // string[]
				{
					if (DIDataRef.Validate(mode, Block.Context, ToolType.FlowView, CItemRef.Validation.ArrayMustHaveIndex) == false)
						return AddValidationError(mode, FlowWorks_Resources.ComBlock_StringArrayMissingIndex, Severity.Warning);
				}
				else  // byte[] or int/flag/float[]
				{
					if (DIDataRef.Validate(mode, Block.Context, ToolType.FlowView, CItemRef.Validation.ArrayCannotHaveIndex) == false)
						return AddValidationError(mode, FlowWorks_Resources.ComBlock_ByteArrayHasIndex, Severity.Warning);;
				}
			}

			if (ComOperation == ComOperation.Read)
			{
				// A read needs at least one way to stop: CR/LF, a termination character, or a byte
				// count.
				if (ReadTermCRLFOption == false && ReadTermCharOption == false && ReadTermCountOption == false)
					return AddValidationError(mode, FlowWorks_Resources.ComBlock_NoTermination, Severity.Warning);
				if (ReadTermCountOption == true)
				{
					if (CountRef == null)
						return AddValidationError(mode, FlowWorks_Resources.ComBlock_CountIsNull, Severity.Warning);
				}
			}
			// Check count.
			CConstItemRef pConstRef = CountRef as CConstItemRef;
			if (pConstRef != null)
			{
				int nLongCount = pConstRef.GetLongConstantValue();
				if (nLongCount < 1 || nLongCount > 255)
					return AddValidationError(mode, FlowWorks_Resources.ComBlock_CountOutOfRange, Severity.Warning);
				// Only when both RootType and BaseType are Byte is the count compared with the
				// array size; any other root type is treated as a string and compared with its
				// maximum length.
				if (DIDataRef.RootType == DataItemType.Byte)
				{
					if (DIDataRef.BaseType == DataItemType.Byte)
					{
						if (nLongCount > DIDataRef.DataItem.GetArraySize())
							return AddValidationError(mode, FlowWorks_Resources.ComBlock_CountTooBig, Severity.Warning);
					}
				}
				else // STRING
				{
					int nMaxStringLen = DIDataRef.DataItem.MaxStringLen;
					if (nLongCount > nMaxStringLen)
						return AddValidationError(mode, FlowWorks_Resources.ComBlock_CountTooBig, Severity.Warning);
				}
			}
			return true;
		}

		public override string GetExpressionString()
		{
			StringBuilder comStr = new StringBuilder();
			// Both an undefined operation and a missing port give an empty string, matching what
			// ParseIntoExpression accepts as empty.
			if (ComOperation == ComOperation.Undefined)
				return "";
			if (DIPortRef == null) return "";
			switch (ComOperation)
			{
				case ComOperation.Read:
					comStr.Append("COMRead(");
					comStr.Append(DIPortRef.GetStringForExpression(FieldEncoding) + ",");
					comStr.Append(DIDataRef.GetStringForExpression(FieldEncoding) + ",");
					// A null count is written as "$0", which ParseComRead and ParseComWrite turn
					// back into null.
					if (CountRef == null)
						comStr.Append("$0,");
					else if (CountRef is CConstItemRef)
						comStr.Append($"{((CConstItemRef)CountRef).GetLongConstantValue()},");
					else
						comStr.Append(CountRef.GetStringForExpression(COID.FieldEncode.EmbedAllButArrays) + ",");
					// Field order here must match the indexes read in ParseComRead, e.g.
					// COMRead(port,data,10,1,0,0,13) gives CR/LF on, character off, copy off,
					// termination byte 13.
					comStr.Append(ReadTermCRLFOption ? "1," : "0,");
					comStr.Append(ReadTermCharOption ? "1," : "0,");
					comStr.Append(ReadTermCopyOption ? "1," : "0,");
					comStr.Append($"{ReadTerminationChar})");
					break;

				case ComOperation.Write:
					comStr.Append("COMWrite(");
					comStr.Append(DIPortRef.GetStringForExpression(FieldEncoding) + ",");
					comStr.Append(DIDataRef.GetStringForExpression(FieldEncoding) + ",");
					if (CountRef == null)
						comStr.Append("$0,");
					else if (CountRef is CConstItemRef)
						comStr.Append($"{((CConstItemRef)CountRef).GetLongConstantValue()},");
					else
						comStr.Append(CountRef.GetStringForExpression(COID.FieldEncode.EmbedAllButArrays) + ",");
					// Write has no copy option, so its expression has two fields fewer than Read:
					// fourteen fields instead of sixteen.
					comStr.Append(WriteTermCRLFOption ? "1," : "0,");
					comStr.Append(WriteTermCharOption ? "1," : "0,");
					comStr.Append($"{WriteTerminationChar})");
					break;

				case ComOperation.Control:
					comStr.Append("COMControl(");
					comStr.Append(DIPortRef.GetStringForExpression(FieldEncoding) + ",");
					string csOption = ControlOptions.HasFlag(ControlFlags.CancelRead) ? "1" : "0";
					comStr.Append(csOption + ",");
					csOption = ControlOptions.HasFlag(ControlFlags.CancelWrite) ? "1" : "0";
					comStr.Append(csOption + ",");
					csOption = ControlOptions.HasFlag(ControlFlags.EmptyInput) ? "1" : "0";
					comStr.Append(csOption + ",");
					csOption = ControlOptions.HasFlag(ControlFlags.EmptyOutput) ? "1" : "0";
					comStr.Append(csOption + ",");
					// DTROn is written before DTROff, and RTSOn before RTSOff, which is the
					// reverse of their bit order in ControlFlags; ParseComControl reads them in
					// this same text order.
					csOption = ControlOptions.HasFlag(ControlFlags.DTROn) ? "1" : "0";
					comStr.Append(csOption + ",");
					csOption = ControlOptions.HasFlag(ControlFlags.DTROff) ? "1" : "0";
					comStr.Append(csOption + ",");
					csOption = ControlOptions.HasFlag(ControlFlags.RTSOn) ? "1" : "0";
					comStr.Append(csOption + ",");
					csOption = ControlOptions.HasFlag(ControlFlags.RTSOff) ? "1" : "0";
					comStr.Append(csOption + ")");
					break;
			}
			return comStr.ToString();
		}

		public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
		{
			insideStrings.Clear();
			outsideStrings.Clear();
			string csOut;
			switch (ComOperation)
			{
				case ComOperation.Read:
					insideStrings.Add("\tCOM Read");
					insideStrings.Add("");
					insideStrings.Add("Port:\t" + DIPortRef.GetTagname());
					insideStrings.Add("Into:\t" + DIDataRef.GetTagname());
					// The trailing "or" shows that another termination condition follows on the
					// next line.
					if (ReadTermCRLFOption)
					{
						if (ReadTermCharOption || ReadTermCountOption)
							insideStrings.Add("Term:\tCR/LF, or");
						else
							insideStrings.Add("Term:\tCR/LF");
					}
					if (ReadTermCharOption)
					{
						if (ReadTermCountOption)
							insideStrings.Add($"Term:\t0x{ReadTerminationChar:x2}, or");
						else
							insideStrings.Add($"Term:\t0x{ReadTerminationChar:x2}");
					}
					// A constant count shows its number and a data item count shows its logical
					// ID; with no count no line is added.
					CConstItemRef pConstRef = CountRef as CConstItemRef;
					if (pConstRef != null)
					{
						csOut = pConstRef.GetLongConstantValue().ToString();
						insideStrings.Add("\tAfter " + csOut + " bytes.");
					}
					else
					{
						CDataItemRef pDataRef = CountRef as CDataItemRef;
						if (pDataRef != null)
						{
							csOut = pDataRef.GetLogicalID();
							insideStrings.Add("\tAfter value in " + csOut + " bytes.");
						}
					}
					break;

				case ComOperation.Write:
					insideStrings.Add("\tCOM Write");
					insideStrings.Add("");
					insideStrings.Add("Port:\t" + DIPortRef.GetTagname());
					insideStrings.Add("From:\t" + DIDataRef.GetTagname());
					// Only one termination line is shown: CR/LF wins over the character, and the
					// byte count shows only when WriteTermNoneOption is set.
					if (WriteTermCRLFOption)
						insideStrings.Add("Term:\tCR/LF");
					else if (WriteTermCharOption)
						insideStrings.Add($"Term:\t0x{WriteTerminationChar:x2}");
					else if (WriteTermNoneOption)
					{
						CConstItemRef pConstItemRef = CountRef as CConstItemRef;
						if (pConstItemRef != null)
						{
							csOut = pConstItemRef.GetLongConstantValue().ToString();
							insideStrings.Add("\tTerm: " + csOut + " bytes.");
						}
						else
						{
							CDataItemRef pDataRef = CountRef as CDataItemRef;
							if (pDataRef != null)
							{
								csOut = pDataRef.GetLogicalID();
								insideStrings.Add("\tTerm: Value in " + csOut + " bytes.");
							}
						}
					}
					break;

				case ComOperation.Control:
					insideStrings.Add("\tCOM Control");
					insideStrings.Add("Port:\t" + DIPortRef.GetTagname());
					// Each set flag adds its own line, so a Control block with no flags shows only
					// the heading.
					insideStrings.Add("Flags:");
					if (ControlOptions.HasFlag(ControlFlags.CancelRead)) insideStrings.Add("\tCancel Read");
					if (ControlOptions.HasFlag(ControlFlags.CancelWrite)) insideStrings.Add("\tCancel Write");
					if (ControlOptions.HasFlag(ControlFlags.EmptyInput)) insideStrings.Add("\tEmpty Input Buffer");
					if (ControlOptions.HasFlag(ControlFlags.EmptyOutput)) insideStrings.Add("\tEmpty Output Buffer");
					if (ControlOptions.HasFlag(ControlFlags.DTROn)) insideStrings.Add("\tSet DTR ON");
					if (ControlOptions.HasFlag(ControlFlags.DTROff)) insideStrings.Add("\tSet DTR OFF");
					if (ControlOptions.HasFlag(ControlFlags.RTSOn)) insideStrings.Add("\tSet RTS ON");
					if (ControlOptions.HasFlag(ControlFlags.RTSOff)) insideStrings.Add("\tSet RTS OFF");
					break;
			}
			return true;
		}

		public override void Tokenize(CLantalorStack tokenStack)
		{
			if (IsEmpty())
				return;
			// A missing count is replaced by a constant zero so that Read and Write always push a
			// count value first.
			CItemRef countItemRef = CountRef ?? new CConstItemRef(DataItemType.IntegerConst, "0");
			tokenStack.SetStartCount();
			switch (ComOperation)
			{
				case ComOperation.Read:
					// The count and any array indexes are pushed before the opcode, and the port,
					// data, termination byte and flags byte follow it.
					countItemRef.TokenizeItemRef(tokenStack, Token.LoadDWORD);
					DIDataRef.TokenizeArrayIndexes(tokenStack, LoadHint.None);
					tokenStack.Add(Token.COMRead);
					DIPortRef.TokenizeItemRef(tokenStack);
					DIDataRef.TokenizeItemRef(tokenStack, LoadHint.None);
					tokenStack.Add(ReadTerminationChar);
					// Flags combine as character 1, CR/LF 2, copy 4; for example character and
					// copy together give 5. The count option has no bit because the count value is
					// already pushed.
					int termFlags = (ReadTermCharOption ? 0x1 : 0) + (ReadTermCRLFOption ? 0x2 : 0) + (ReadTermCopyOption ? 0x4 : 0);
					tokenStack.Add((byte)termFlags);
					break;

				case ComOperation.Write:
					countItemRef.TokenizeItemRef(tokenStack, Token.LoadDWORD);
					DIDataRef.TokenizeArrayIndexes(tokenStack, LoadHint.None);
					tokenStack.Add(Token.COMWrite);
					DIPortRef.TokenizeItemRef(tokenStack);
					DIDataRef.TokenizeItemRef(tokenStack, LoadHint.None);
					tokenStack.Add(WriteTerminationChar);
					int writeFlags = 0x00;
					// Only one write flag is sent: if both character and CR/LF are set, the result
					// is 0x01.
					if (WriteTermCharOption)
						writeFlags = 0x01;
					else if (WriteTermCRLFOption)
						writeFlags = 0x02;
					tokenStack.Add((byte)writeFlags);
					break;

				case ComOperation.Control:
					tokenStack.Add(Token.COMControl);
					DIPortRef.TokenizeItemRef(tokenStack);
					// The whole flag set goes out as one byte, e.g. CancelRead with DTROn gives 1
					// + 32 = 33.
					tokenStack.Add((byte)ControlOptions);
					break;
			}
		}

		public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
		{
			// All three references are passed in every case, including any that are null.
			return OffsetDataItems(pOffsetInfo, new CItemRef[] { DIPortRef, DIDataRef, CountRef });
		}

		/// <summary>
		/// Appends to pDIArray without clearing it; pModifierArray is not used.
		/// </summary>
		public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray)
		{
			if (DIPortRef != null)
				pDIArray.Add(DIPortRef.DataItem);
			if (DIDataRef != null)
				pDIArray.Add(DIDataRef.DataItem);
			// variables in count are in DIArray.
			CDataItemRef pDataRef = CountRef as CDataItemRef;
			if (pDataRef != null)
				pDIArray.Add(pDataRef.DataItem);
		}

		public override void XRef(CXref xref)
		{
			// Each reference present is recorded under its own label, so cross-reference listings
			// can tell port, data and count uses apart.
			DIPortRef?.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, "COM Port");
			DIDataRef?.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, "COM Data");
			CountRef?.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, "COM Byte Count");
		}

		public override bool Refresh()
		{
			// Nothing here needs refreshing, so this always reports success.
			return true;
		}

		public bool ParseComRead(List<string> fields)
		{
			// The operation is set before the layout check, so it stays Read even when the fields
			// are rejected.
			ComOperation = ComOperation.Read;
			// Expects sixteen fields: header, "(", port, data, count, CR/LF, char, copy and
			// termination byte separated by commas, then ")".
			if (fields.Count != 16 || fields[1] != "(" || fields[15] != ")" || 
				fields[3] != "," || fields[5] != "," || fields[7] != "," || fields[9] != ","  || fields[11] != "," || fields[13] != ",")
				return false;
			DIPortRef = new CDataItemRef(fields[2], FieldEncoding, Block.Flowchart.OID);
			DIDataRef = new CDataItemRef(fields[4], FieldEncoding, Block.Flowchart.OID);
			if (DIPortRef.IsEmpty || DIDataRef.IsEmpty)
				return false;
			// "$0" means no count, any other "$" field is a data item reference, and anything else
			// is parsed as an integer constant.
			if (fields[6] == "$0")
				CountRef = null;
			else if (fields[6].StartsWith("$"))
				CountRef = CreateDataItemRef(fields[6], Block.OID);
			else
				CountRef = new CConstItemRef(DataItemType.IntegerConst, fields[6]);

			ReadTermCRLFOption = (fields[8] == "1");
			ReadTermCharOption = (fields[10] == "1");
			// Derived from the count field, so any count other than "$0" turns count termination
			// on.
			ReadTermCountOption = IsByteCountFixed;
			ReadTermCopyOption = (fields[12] == "1");
			// The termination byte must parse as 0 to 255; a value such as 300 or a non-number
			// fails the whole parse.
			bool resultIsGood = Byte.TryParse(fields[14], out ReadTerminationChar);
			if (resultIsGood == false)
				return false;
			return true;
		}

		public bool ParseComWrite(List<string> fields)
		{
			// Expects fourteen fields: header, "(", port, data, count, CR/LF, char and termination
			// byte, then ")"; the operation is set only after this check passes.
			if (fields.Count != 14 || fields[1] != "(" || fields[13] != ")" ||
				fields[3] != "," || fields[5] != "," || fields[7] != "," || fields[9] != ",")
				return false;

			ComOperation = ComOperation.Write;
			DIPortRef = new CDataItemRef(fields[2], FieldEncoding, Block.Flowchart.OID);
			DIDataRef = new CDataItemRef(fields[4], FieldEncoding, Block.Flowchart.OID);
			if (DIPortRef.IsEmpty || DIDataRef.IsEmpty)
				return false;
			if (fields[6] == "$0")
				CountRef = null;
			else if (fields[6].StartsWith("$"))
				CountRef = CreateDataItemRef(fields[6], Block.OID);
			else
				CountRef = new CConstItemRef(DataItemType.IntegerConst, fields[6]);
			WriteTermCRLFOption = (fields[8] == "1");
			WriteTermCharOption = (fields[10] == "1");
			bool resultIsGood = Byte.TryParse(fields[12], out WriteTerminationChar);
			if (resultIsGood == false)
				return false;
			return true;
		}

		public bool ParseComControl(List<string> fields)
		{
			ComOperation = ComOperation.Control;
			// Expects twenty fields: header, "(", port, then eight 0/1 flags in the order that
			// GetExpressionString writes them, then ")".
			if (fields.Count != 20 || fields[1] != "(" || fields[19] != ")" ||
				fields[3] != "," || fields[5] != "," || fields[7] != "," || fields[9] != "," || fields[11] != "," || fields[13] != "," || fields[15] != "," || fields[17] != ",")
				return false;
			DIPortRef = new CDataItemRef(fields[2], FieldEncoding, Block.Flowchart.OID);
			if (DIPortRef.IsEmpty)
				return false;
			// Only the exact text "1" sets a flag; any other value leaves it clear without failing
			// the parse.
			if (fields[4] == "1")
				ControlOptions |= ControlFlags.CancelRead;
			if (fields[6] == "1")
				ControlOptions |= ControlFlags.CancelWrite;
			if (fields[8] == "1")
				ControlOptions |= ControlFlags.EmptyInput;
			if (fields[10] == "1")
				ControlOptions |= ControlFlags.EmptyOutput;
			if (fields[12] == "1")
				ControlOptions |= ControlFlags.DTROn;
			if (fields[14] == "1")
				ControlOptions |= ControlFlags.DTROff;
			if (fields[16] == "1")
				ControlOptions |= ControlFlags.RTSOn;
			if (fields[18] == "1")
				ControlOptions |= ControlFlags.RTSOff;
			return true;
		}

		/// <summary>
		/// Returns the port reference, which is null when the expression is empty.
		/// </summary>
		public CDataItemRef GetComItem() { return DIPortRef; }

		#endregion
	}
}
