/*
 * Holds the time and unit of a flowchart Wait block, parsing text of the form Wait(n) into a time,
 * building the block's display text and emitting its tokens. ParseIntoExpression first resets
 * through Empty, then stores the parsed time, and a zero time switches the unit to Scan.
 * GetDisplayStrings and Tokenize both branch on the unit and handle only Milliseconds and Scan;
 * any other unit reports an error or asserts and stops. The copy constructor re-parses the
 * expression string of the source's block rather than copying its fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
	public sealed class CWaitExpression : CExpressionBase
	{
		public enum WaitUnits
		{
			NoUnits,
			Milliseconds,
			Seconds,
			Minutes,
			Hours,
			Scan
		}

		/// <summary>
		/// Empty, SetTime and parsing only ever set Milliseconds or Scan; SetUnits can store any
		/// value.
		/// </summary>
		WaitUnits eUnits;
		
		private uint dwTime;

		public WaitUnits GetUnits()
		{
			return eUnits;
		}

		public void SetUnits(WaitUnits units)
		{
			eUnits = units;
		}

		public uint GetTime()
		{
			return dwTime;
		}

		public void SetTime(uint newtime)
		{
			dwTime = newtime;
			// A zero time means one scan, so SetTime(0) gives Scan and SetTime(250) gives
			// Milliseconds.
			eUnits = (newtime == 0) ? WaitUnits.Scan : WaitUnits.Milliseconds;
		}

		public CWaitExpression(CBlockBase block) : base(block)
		{
			eUnits = WaitUnits.Milliseconds;
			dwTime = 0;
		}

		public CWaitExpression(CExpressionBase expression) : base(expression)
		{
			string sExp = expression.Block.ExpressionString;
			ParseIntoExpression(sExp); // In-place modification
		}

		public override void Empty()
		{
			eUnits = WaitUnits.Milliseconds;
			dwTime = 0;
		}

		public override bool IsEmpty()
		{
			throw new NotImplementedException();
		}

		public override bool ParseIntoExpression(string csExpression)
		{
			// Resetting first means a blank or rejected string leaves time 0 in Milliseconds.
			Empty();

			// blank string is a valid empty string
			string sExpTrimmed = csExpression.TrimStart();
			if (string.IsNullOrEmpty(sExpTrimmed))
				return true;

			// Indexes 0 to 3 are read below, so a string that splits into fewer than four parts
			// returns false.
			List<string> partialExpressionStrings = App.SplitExpressionString(csExpression.Trim());
			if (partialExpressionStrings.Count < 4)
				return false;

			// These asserts only flag problems in debug runs; the checks against the BLD constants
			// below decide the result.
			App.DebugAssert(partialExpressionStrings[0] == "Wait", "'Wait' not found in expression string");
			App.DebugAssert(partialExpressionStrings[1] == "(", "'(' not found in expression string");
			App.DebugAssert(partialExpressionStrings[3] == ")", "')' not found in expression string");

			uint temp;
			App.DebugAssert(uint.TryParse(partialExpressionStrings[2], out temp), "Invalid Wait time value");

			// Don't parse if we don't have this WaitExpression
			if (partialExpressionStrings[0] != BLD.WAITHEADER)
				return false;

			// Don't parse if we don't have our start separator
			if (partialExpressionStrings[1] != BLD.LEFTSEPARATOR)
				return false;

			if (partialExpressionStrings[3] != BLD.RIGHTSEPARATOR)
				return false;

			// Convert our time string

			if (!uint.TryParse(partialExpressionStrings[2], out uint dwTempTime))
				return false;
			dwTime = dwTempTime;
			// For parts Wait, (, 500, ) the unit stays Milliseconds from Empty; for Wait, (, 0, )
			// it becomes Scan.
			if (dwTime == 0)
			{
				eUnits = WaitUnits.Scan;
			}

			App.DebugAssert(Validate(ValidateMode.Verify), "");

			string newExpression = GetExpressionString();

			// Rebuilding the string checks the round trip, but a mismatch only asserts and still
			// returns true.
			App.DebugAssert(newExpression == csExpression, ""); // We didn't change anything, so these should match.  if not, something just isn't right...

			return true;
		}

		public override bool Validate(ValidateMode mode)
		{


			return true;

		}

		public override string GetExpressionString()
		{
			// The unit is not written out, so on re-parse it is recovered only from whether the
			// time is zero.
			return string.Format("Wait({0})", dwTime);
		}

		public override bool GetDisplayStrings(List<string> innerStrings, List<string> outerStrings)
		{
			// We will assume for now that each parameter takes one and only one line to display

			string s = string.Format("{0}", dwTime);

			innerStrings.Clear();
			outerStrings.Clear();

			StringBuilder sb = new StringBuilder(FlowWorks_Resources.IDS_WAIT + " ");

			// For units other than Milliseconds and Scan, the error returns false before anything
			// is added, leaving both lists empty.
			switch (eUnits)
			{
				case WaitUnits.NoUnits:
					sb.Append(FlowWorks_Resources.IDS_WAIT_BLOCK);
					break;

				case WaitUnits.Milliseconds:
					// Milliseconds with a zero time shows the same one-scan text as Scan.
					if (dwTime == 0)
					{
						sb.Append(FlowWorks_Resources.IDS_ONESCAN);
					}
					else
						sb.Append(s + " " + FlowWorks_Resources.IDS_MILLISECONDS);
					break;

				case WaitUnits.Scan:
					sb.Append(FlowWorks_Resources.IDS_ONESCAN);
					break;

				case WaitUnits.Seconds:
				case WaitUnits.Hours:
				default:
					LantalorError.CError32(LantalorError.Severity.Severe, Project_Resources.IDS_INTERNAL_ERROR);
					return false;
			}

			innerStrings.Add(sb.ToString());

			return true;
		}

		public override void Tokenize(CLantalorStack tokenStack)
		{
			// Scan forces the time to 0 so the emitted value matches the unit; other units assert
			// and return without adding any tokens.
			switch (eUnits)
			{
				case WaitUnits.Scan:
					dwTime = 0;
					break;
				case WaitUnits.Milliseconds:
					break;
				default:
					App.DebugAssert(false, "AddMessageFW(IDS_INTERNAL_ERROR, CFCCompiler.m_nDocId, CFCCompiler.m_nBlockId)");
					return;
			}

			// The emitted layout is the wait begin marker, the 32-bit time, the wait end marker,
			// the end token, then a code marker.
			tokenStack.Add((byte)TokenID.WaitBeginToken);
			tokenStack.AddUInt32(dwTime);
			tokenStack.Add((byte)TokenID.WaitEndToken);
			tokenStack.Add((byte)TokenID.EndToken);

			tokenStack.Add((byte)TokenID.CodeMarker);

		}

		public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray)
		{
		}

		public override void XRef(CXref xref)
		{
		}

		public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
		{
			// Nothing to do
			return true;
		}

		public override bool FindDataItem(COID oid)
		{
			return false;
		}

		public override bool CreateDIReferredInBlockExpr(CDataWorks pDestProj, CDataWorks pSourceProj)
		{
			// No DI's in this block.
			return true;
		}

		public override bool Refresh()
		{
			return true;
		}

		public override bool HandleDIConflictForPaste() => throw new NotImplementedException();
	}
}
