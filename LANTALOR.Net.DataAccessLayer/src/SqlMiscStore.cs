/*
 * Holds the 28 settings of one stored SQL block, read from a single string whose fields are
 * separated by newline or backspace characters. The string constructor and Fill parse in the same
 * way, so a change to the field layout has to be made in both. CSqlQuery reads FromNames and
 * WhereNames from here and splits each on commas, matching entries to query items by position.
 */
using System;
using System.Diagnostics;

namespace LANTALOR.Net.DataAccessLayer
{
    public class SqlMiscStore
    {
        public string Preamble;
        public bool Advanced;
        public string ArrayIndexOID;
        public string ArrayIndexNames;
        public string ArrayIndexFlags;
        public string ConnectString;
        public string DSN;
        public string FromTypes;
        public string QueryString;
        public string SelectType;
        public string QueryName;
        public string RetFlagOID;
        public string RetFlagName;
        public string RetNumberOID;
        public string RetNumberName;
        public string RetStringOID;
        public string RetStringName;
        public string FromOIDs;
        public string FromNames;
        public string FromDITypes;
        public string WhereAndOr;
        public string WhereTypes;
        public string WhereOps;
        public string WhereDITypes;
        public string WhereOIDs;
        public string WhereNames;
        public bool Dirty;
        public string BlockExpr;

        /// <summary>
        /// Leaves every string null and both flags false.
        /// </summary>
        public SqlMiscStore()
        {}

        public SqlMiscStore(string csMisc)
        {
            // Backspace becomes newline first, so either character separates fields; "P\b1\b…"
            // yields "P", "1", and so on. No field can therefore contain either character.
            csMisc = csMisc.Replace('\x8', '\n');  // replace backspace with newline character.
            string[] miscArray = csMisc.Split('\n');
            // The count is checked only in debug builds. In release, fewer than 28 fields throw
            // IndexOutOfRangeException at the first missing index, and extra fields are ignored.
            Debug.Assert(miscArray.Length == 28);

            Preamble = miscArray[0];
            // Only the exact text "1" gives true; "true" or " 1" give false, and the same rule
            // applies to Dirty.
            Advanced = miscArray[1] == "1";
            ArrayIndexOID = miscArray[2];
            ArrayIndexNames = miscArray[3];
            ArrayIndexFlags = miscArray[4];
            ConnectString = miscArray[5];
            DSN = miscArray[6];
            FromTypes = miscArray[7];
            QueryString = miscArray[8];
            SelectType = miscArray[9];
            QueryName = miscArray[10];
            RetFlagOID = miscArray[11];
            RetFlagName = miscArray[12];
            RetNumberOID = miscArray[13];
            RetNumberName = miscArray[14];
            RetStringOID = miscArray[15];
            RetStringName = miscArray[16];
            FromOIDs = miscArray[17];
            FromNames = miscArray[18];
            FromDITypes = miscArray[19];
            WhereAndOr = miscArray[20];
            WhereTypes = miscArray[21];
            WhereOps = miscArray[22];
            WhereDITypes = miscArray[23];
            WhereOIDs = miscArray[24];
            WhereNames = miscArray[25];
            Dirty = miscArray[26] == "1";
            BlockExpr = miscArray[27];
        } // end Constructor

        /// <summary>
        /// Refills an existing object with the same parsing as the string constructor, overwriting
        /// every field.
        /// </summary>
        public void Fill(string csMisc)
        {
            csMisc = csMisc.Replace('\x8', '\n');  // replace backspace with newline character.
            string[] miscArray = csMisc.Split('\n');
            Debug.Assert(miscArray.Length == 28);

            Preamble = miscArray[0];
            Advanced = miscArray[1] == "1";
            ArrayIndexOID = miscArray[2];
            ArrayIndexNames = miscArray[3];
            ArrayIndexFlags = miscArray[4];
            ConnectString = miscArray[5];
            DSN = miscArray[6];
            FromTypes = miscArray[7];
            QueryString = miscArray[8];
            SelectType = miscArray[9];
            QueryName = miscArray[10];
            RetFlagOID = miscArray[11];
            RetFlagName = miscArray[12];
            RetNumberOID = miscArray[13];
            RetNumberName = miscArray[14];
            RetStringOID = miscArray[15];
            RetStringName = miscArray[16];
            FromOIDs = miscArray[17];
            FromNames = miscArray[18];
            FromDITypes = miscArray[19];
            WhereAndOr = miscArray[20];
            WhereTypes = miscArray[21];
            WhereOps = miscArray[22];
            WhereDITypes = miscArray[23];
            WhereOIDs = miscArray[24];
            WhereNames = miscArray[25];
            Dirty = miscArray[26] == "1";
            BlockExpr = miscArray[27];
        } // end Fill
    } // end of Class SqlMiscStore
} // End of LANTALOR.Net.DataAccessLayer Namespace
