/*
 * Holds the expression of a flowchart motion block: an axis data-item reference, a command code, a
 * return flag, a parameter count and up to five parameter references. ParseIntoExpression fills
 * these fields from the block's expression text, and GetExpressionString rebuilds that text;
 * parsing asserts that the round trip gives back the same string. Validate checks the axis, the
 * command and each parameter against the command's parameter types. Tokenize emits the parameter
 * loads, then the axis load, then a DOMOTION token with the command code and count, then an
 * optional store of the return value. The motion manager, taken from the flowchart container,
 * resolves command codes to command definitions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
	public sealed class CMotionExpression : CExpressionBase
	{
		public CDataItemRef AxisItemRef;
		public ushort CommandCode;
		public bool HasReturnValue;
		public int ParamCount;
		/// <summary>
		/// Parsing sets only the first ParamCount slots and leaves the rest null. When
		/// HasReturnValue is set, slot 0 is the return-value target, not an input.
		/// </summary>
		public CItemRef[] Params = new CItemRef[5];
		public CMotionCommand MotionCommand;
		readonly CMotionManager _motionManager;

		public CMotionExpression(CBlockBase block) : base(block)
		{
			_motionManager = Block.Flowchart.FCContainer.MotionManager;
		}
		/// <summary>
		/// Fields are not copied one by one; they are rebuilt by re-parsing the source block's
		/// expression string.
		/// </summary>
		public CMotionExpression(CMotionExpression expression) : base(expression)
		{
			_motionManager = expression._motionManager;
			string csExpression = expression.Block.ExpressionString;
			ParseIntoExpression(csExpression);
		}

		public override void Empty()
		{
			AxisItemRef = null;
			CommandCode = 0;
			MotionCommand = null;
			HasReturnValue = false;
			ParamCount = 0;
			for (int index = 0; index < 5; ++index)
				Params[index] = null;
		}

		public override bool IsEmpty()
		{
			// An expression whose axis was parsed but whose command code did not resolve is not
			// empty, so Validate reports it as an error rather than a warning.
			return (AxisItemRef == null) && (MotionCommand == null);
		}

		public override bool ParseIntoExpression(string csExpression)
		{
			Empty();
			if (string.IsNullOrEmpty(csExpression))
				return true;

			// The infix list is expected to read Motion ( axis , code , flag , count , p1 , p2 ...
			// ). Each comma node is read into itemEx and then skipped. For
			// "Motion(A,101,0,2,X,Y)", the code is at index 4 and the parameters are at indices 10
			// and 12.
			var infixL = CMathExpression.GetInfixList(csExpression, COID.FieldEncode.EmbedAllButArrays, Block.OID);
			int itemNo = 0;

			CMathNode itemEx = infixL[itemNo++];
			System.Diagnostics.Debug.Assert(itemEx.NodeType == NodeType.Function);

			// (
			itemEx = infixL[itemNo++];
			System.Diagnostics.Debug.Assert(itemEx.Operator == MathOperator.openParenOp);

			// Axis DIRef
			AxisItemRef = infixL[itemNo++].GetOperandRef();

			// CommandCode
			itemEx = infixL[itemNo++];
			// The numeric value is cast to ushort, so it keeps only the low 16 bits.
			CommandCode = (ushort)infixL[itemNo++].GetLongValue();

			// IsReturn
			itemEx = infixL[itemNo++];
			HasReturnValue = infixL[itemNo++].GetLongValue() == 1;

			// ParamCount
			itemEx = infixL[itemNo++];
			ParamCount = (int)infixL[itemNo++].GetLongValue();

			// Params
			itemEx = infixL[itemNo++];
			for (int i = 0; i < 5; ++i)
			{
				if (i >= ParamCount)
				{
					Params[i] = null;
				}
				else
				{
					// The second increment skips the comma or closing parenthesis that follows
					// each parameter.
					Params[i] = infixL[itemNo++].OperandRef;
					++itemNo;
				}
			}

			// A code with no matching command leaves MotionCommand null, and Validate later
			// reports that as an error.
			MotionCommand = _motionManager.GetCommandByCode(CommandCode);
			App.DebugAssert(MotionCommand != null);

			App.DebugAssert(Validate(ValidateMode.Verify));

			string newExpression = GetExpressionString();
			// The text rebuilt from the parsed fields must equal the input, so parsing and
			// GetExpressionString have to keep the same layout.
			App.DebugAssert(newExpression == csExpression);
			return true;
		}

		public override bool Validate(ValidateMode mode)
		{
			// An empty block only produces a warning and still counts as valid.
			if (IsEmpty())
			{
				string errorString = string.Format(FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY, Block.Type);
				AddValidationError(mode, errorString, Severity.Warning);
				return true;
			}

			// Axis
			if (AxisItemRef == null)
			{
				string error = FlowWorks_Resources.ERROR_MOTION_NoAxis;
				AddValidationError(mode, error, Severity.Error);
				return false;
			}

			// Command
			if (MotionCommand == null)
			{
				string error = FlowWorks_Resources.ERROR_MOTION_NoCommand;
				AddValidationError(mode, error, Severity.Error);
				return false;
			}

			// Parameters
			var paramTypes = new List<DataItemType>();
			// The command's parameter types are indexed by parameter position, and entry index is
			// read for each index below ParamCount.
			foreach (var type in MotionCommand.ParamTypes)
				paramTypes.Add(type);
			for (int index = 0; index < ParamCount; index++)
			{
				if (Params[index] == null || Params[index].IsEmpty)
				{
					string error = string.Format(FlowWorks_Resources.ERROR_MOTION_ParamMissing, index + 1);
					AddValidationError(mode, error, Severity.Error);
					return false;
				}

				// Passing index == 0 as the first item makes the return-value slot require an
				// exact type match.
				if (!ParameterMatchesType(paramTypes[index], Params[index], index == 0))
				{
					string error = string.Format(FlowWorks_Resources.ERROR_MOTION_InvalidParamType, index + 1);
					AddValidationError(mode, error, Severity.Error);
					return false;
				}

				if (!Params[index].Validate(mode, Block.Context, ToolType.FlowView, CItemRef.Validation.Standard))
				{
					string error = string.Format(FlowWorks_Resources.ERROR_MOTION_InvalidParamType, index + 1);
					error += "\n";
					error += Params[index].ErrorMessage.Message;
					AddValidationError(mode, error, Severity.Error);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// For axis A, code 101, no return value and parameters X and Y, the output is
		/// "Motion(A,101,0,2,X,Y)". Parameter writing stops at the first null or empty slot.
		/// </summary>
		public override string GetExpressionString()
		{
			if (IsEmpty())
				return "";

			var sb = new StringBuilder();
			sb.Append("Motion");

			// (
			sb.Append('(');

			// axisItemRef
			sb.Append(AxisItemRef.GetStringForExpression(FieldEncoding));
			sb.Append(',');

			// CommandCode
			sb.Append($"{CommandCode}");
			sb.Append(',');

			// HasReturnValue
			sb.Append(HasReturnValue ? "1" : "0");
			sb.Append(',');

			// ParamCount
			sb.Append($"{ParamCount}");
			sb.Append(',');

			// Params depend on command type, just write what we have
			foreach (CItemRef param in Params)
			{
				if (param == null || param.IsEmpty)
					break;
				sb.Append(param.GetStringForExpression(FieldEncoding) ?? "");
				sb.Append(',');
			}

			// Remove the last ','
			--sb.Length;

			// )
			sb.Append(')');

			return sb.ToString();
		}

		public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
		{
			insideStrings.Clear();
			outsideStrings.Clear();

			if (IsEmpty())
			{
				InsideStrings.Add("Motion Block");
				return true;
			}
			outsideStrings.Add(AxisItemRef.GetLogicalID());
			
			// The outside strings are the axis logical ID followed by one entry per parameter
			// slot, including the return target.
			for (int index = 0; index < ParamCount; ++index)
			{
				outsideStrings.Add(Params[index].GetLogicalID());
			}

			insideStrings.Add("Motion Command");
			insideStrings.Add(MotionCommand.Name);
			insideStrings.Add(AxisItemRef.GetTagname());

			for (int index = 0; index < ParamCount; ++index)
			{
				// Note: A return value (HasReturnValue == 1) counts as Param at index 0. It will need to be skipped when the subcommands are emitted.
				if (IsCopleySubCommand() && (index > 0))
				{
					// Skip 
				}
				else if (index == 0 && HasReturnValue)
				{
					insideStrings.Add("Return\t" + Params[0].GetTagname());
				}
				else 
					insideStrings.Add(MotionCommand.ParamNames[index] + " " + Params[index].GetTagname());
			}
			return true;
		}

		private bool IsCopleySubCommand()
		{
			// Integer division groups the codes 1700 to 1799; for example, 1712 / 100 = 17.
			return ((CommandCode / 100) == 17);
		}

		public override void Tokenize(CLantalorStack tokenStack)
		{
			tokenStack.SetStartCount();

			if (AxisItemRef == null)
				return;

			// A command with an empty axis reference emits a single NOOP instead of a motion call.
			if (CommandCode != 0 && AxisItemRef.IsEmpty)
			{
				tokenStack.Add(Token.NOOP);
				return;
			}

			if (IsCopleySubCommand())
			{
				TokenizeCopleySubCommand(tokenStack);
				return;
			}

			// With a return value, the loop stops before slot 0 so the return target is not pushed
			// as an input. For ParamCount 3, it pushes Params[2] and then Params[1], and
			// actualParamCount ends at 2.
			int returnValueAdjustment = HasReturnValue ? 1 : 0;
			int actualParamCount = 0;

			// Push the params in reverse order.
			for (int i = ParamCount - 1; i >= returnValueAdjustment; --i)
			{
				if (Params[i] == null)
					continue;

				// A result of 0 means the parameter was neither a data item nor a constant;
				// tokenizing stops, leaving whatever was already emitted.
				if (0 == EncodeMotionParam(tokenStack, Params[i]))
					return;

				++actualParamCount;
			}

			// Local or parameter axes use the standard load. Other axes emit their load token
			// followed by the runtime index as a UInt16.
			if (AxisItemRef.IsLocalOrParam)
			{
				AxisItemRef.TokenizeStandardLoad(tokenStack, false);
			}
			else
			{
				tokenStack.Add(AxisItemRef.GetLoadToken());
				var oRTID = AxisItemRef.GetRTID();
				tokenStack.AddUInt16(oRTID.Index);
			}
			tokenStack.Add(Token.DOMOTION);
			tokenStack.AddUInt16(CommandCode);
			tokenStack.Add((byte)actualParamCount);

			// The store is emitted after DOMOTION so that it takes the command's result.
			if (HasReturnValue)
			{
				uint type = EncodeMotionParam(tokenStack, Params[0], true);
				if (type == 0)
					return;
			}
		}
		// Axis = MyAxisDiRef, PARAM_COUNT: 3, Return_Flag_1 = FALSE
		//	(Motion_ABSOLUTE_MOVE, 	Move_Val_U, 	Move_Val_V, 0)
		//	PARAM_COUNT: 1, Return_Flag_1 TRUE
		//	(Motion_READ_POSITION, Pos_Val_U, _, 1)
		private uint TokenizeCopleySubCommand(CLantalorStack tokenStack)
		{
			// With a return value, Params[1] is the only input and numParams is 1. Without one,
			// Params[0] and then Params[1] are encoded in forward order and numParams is 2.
			tokenStack.SetStartCount();
			byte numParams;
			if (IsCopleySubCommand())
			{
				if (HasReturnValue)
				{
					numParams = 1;
					EncodeMotionParam(tokenStack, Params[1]);
				}
				else
				{
					numParams = 2;
					EncodeMotionParam(tokenStack, Params[0]);
					EncodeMotionParam(tokenStack, Params[1]);
				}
			}
			else
			{
				numParams = (byte)(HasReturnValue ? ParamCount - 1 : ParamCount);
				for (int i = ParamCount - 1; i >= 0; --i)
				{
					if (HasReturnValue && i == 0)
						break;

					EncodeMotionParam(tokenStack, Params[i]);
				}
			}

			if (AxisItemRef.IsLocalOrParam)
			{
				AxisItemRef.TokenizeStandardLoad(tokenStack, false);
			}
			else
			{
				tokenStack.Add(AxisItemRef.GetLoadToken());
				var oRTID = AxisItemRef.GetRTID();
				tokenStack.AddUInt16(oRTID.Index);
			}

			tokenStack.Add(Token.DOMOTION);
			tokenStack.AddUInt16(CommandCode);
			tokenStack.Add(numParams);

			if (HasReturnValue)
			{
				EncodeMotionParam(tokenStack, Params[0], true);
			}
			return tokenStack.GetCountFromStart();
		}

		public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
		{
			// The && short-circuits, so if offsetting the axis fails, the parameters are left
			// unoffset.
			return OffsetDataItems(pOffsetInfo, new CItemRef[] { AxisItemRef }) && OffsetDataItems(pOffsetInfo, Params);
		}

		public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> unnamedParameter)
		{
			// An expression that fails validation contributes no data items.
			if (!Validate(ValidateMode.Verify))
				return;

			if (AxisItemRef != null && !AxisItemRef.IsEmpty)
			{
				AxisItemRef.BuildListOfAllDI(pDIArray);
			}
			foreach (CItemRef param in Params)
			{
				if (param != null && !param.IsEmpty)
				{
					param.BuildListOfAllDI(pDIArray);
				}
			}
		}

		public override void XRef(CXref xref)
		{
			if (AxisItemRef == null)
				return;
			string refSourceDescriptionBlockSpec = FlowWorks_Resources.IDS_MOTION_BLOCK;

			// The axis is cross-referenced when it is non-empty; parameters are cross-referenced
			// only when they are data-item references, so constants are skipped.
			if (!AxisItemRef.IsEmpty) AxisItemRef.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, refSourceDescriptionBlockSpec);
			foreach (var param in Params)
			{
				if (param != null && param.IsDIRef)
					param.XRefChart(xref, Block.Flowchart.OID, Block.OID, Block.Number, refSourceDescriptionBlockSpec);
			}
		}
		public override bool Refresh()
		{
			return true;
		}

		/// <summary>
		/// The return slot needs an exact root-type match. A Float slot accepts an Array root, and
		/// a Number slot accepts a Counter or Number root. Other data-item references that are not
		/// array expressions need an exact match. Array expressions always pass, and anything else
		/// fails.
		/// </summary>
		private bool ParameterMatchesType(DataItemType paramType, CItemRef paramRef, bool isFirstItem)
		{
			// First item in the list  is the Return value, and it is required.
			if (HasReturnValue && isFirstItem)
				return (paramType == paramRef.RootType);
			if ((paramType == DataItemType.Float && paramRef.RootType == DataItemType.Array) ||
				(paramType == DataItemType.Number && paramRef.RootType == DataItemType.Counter) ||
				(paramType == DataItemType.Number && paramRef.RootType == DataItemType.Number)
				)
				return true;

			if (paramRef.IsDIRef & !paramRef.IsArrayEx)
				return (paramType == paramRef.RootType);

			if (paramRef.IsArrayEx)
				return true;
			return false;
		}
		/// <summary>
		/// A data-item parameter is loaded, or stored when it is the return value. A constant is
		/// loaded and then followed by a NOOP. The return value is the count added since
		/// SetStartCount, so 0 means nothing was emitted.
		/// </summary>
		private static uint EncodeMotionParam(CLantalorStack tokenStack, CItemRef param, bool bReturnValue = false)
		{
			tokenStack.SetStartCount();
			if (param.IsDIRef)
			{
				if (bReturnValue)
					param.TokenizeStandardStore(tokenStack, false);
				else
					param.TokenizeStandardLoad(tokenStack, true);
			}
			else if (param.IsConstRef)
			{
				param.TokenizeStandardLoad(tokenStack, false);
				tokenStack.Add(Token.NOOP); // This is what PolyTools does.
			}
			return tokenStack.GetCountFromStart(); // We didn't pop any parameters. 
		}
	};
}
