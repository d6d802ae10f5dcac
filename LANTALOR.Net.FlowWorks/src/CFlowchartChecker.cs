/*
 * Static checks for flowchart names. One reports whether a name is already taken in a container;
 * the other accepts or rejects a name and returns a sanitized copy.
 */
using System;
using System.IO;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
	public static  class CFlowchartChecker
	{
		/// <summary>
		/// bConflict is set when the container finds a flowchart with that name. The return value
		/// is true on every path.
		/// </summary>
		public static bool DoesNameConflictWithOtherObjects(string csName, CFCContainer fcContainer, out bool bConflict)
		{
			bConflict = false;

			CFlowchart   pchTmp = fcContainer.FindFlowchart(csName);

			bConflict = bConflict || pchTmp != null;

			return true;
		}

		// ____________________________________________________________________________
		//
		//
		// Validate that the Name does not contain invalid characters, and
		//    if an error occurs and bDisplayError is set, display it
		// ____________________________________________________________________________
		//
		public static bool ValidateName(string csInName, out string csOutName, bool bDisplayError)
		{
			// Set before any check, so on every rejection the caller gets the input back
			// unchanged.
			csOutName = csInName;
			bool bRV = true;
			int nLength = csInName.Length;

			if (csInName.Length == 0) {
				LantalorError.CError32(LantalorError.Severity.Information, Utilities.Resources.IDECom_Resources.IDS_FC_INVALID_NAME_CHARS, false);
				return false;
			}

			bool bWarningDisplayed = !bDisplayError;

			String csValidPath = Path.GetFileName(csInName);
			var Invalid = Path.GetInvalidFileNameChars();
			// check that all the characters are valid regardless of position
			for (int i = 0; i < csInName.Length; i++) {
				if (Array.Exists(Invalid, element => element == csInName[i])) {
					return false;
				}
			}

			// A name of 30 characters passes; one of 31 is refused.
			if (nLength > 30) {
				return false;
			}

			//
			// Check that the first character is valid
			//
			char[] valid = new char[csInName.Length];
			valid[0] = csInName[0];
			// The first character must be a letter or an underscore, so "1Tank" fails.
			if (!Char.IsLetter(valid[0]) && valid[0] != '_')
				return false;

			// After the first character, these characters are replaced by '_' rather than
			// rejected, so "Tank.Fill" becomes "Tank_Fill".
			Invalid = new char[] {'/','\\','|','*','.','\''};
			for (int i = 1; i < nLength; i++) {
				if (Array.Exists(Invalid, element => element == csInName[i]))
					valid[i] = '_';
				else
					valid[i] = csInName[i];
			}
			csOutName = new string(valid);

			return bRV;
		}
	}
}
