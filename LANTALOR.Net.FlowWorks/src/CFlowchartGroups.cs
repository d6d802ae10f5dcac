/*
 * Maps the 32 flowchart group flags to rows of the FlowchartGroups table and manages their display
 * text. A group counts as in use exactly when its row text is non-empty. The first five groups
 * keep fixed labels. From User5 upward, text can be set or cleared, and AddGroup puts new text
 * into the first free row. GetActiveGroups turns the rows back into group flags.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CFlowchartGroups
    {
        readonly LantalorDataSet.FlowchartGroupsDataTable _chartGroupsTable;
        /// <summary>
        /// Forward map from each group to its row position, 0..31. Looking up a value that is not
        /// listed throws KeyNotFoundException.
        /// </summary>
        readonly Dictionary<FCGroup, int> _group2Index = new Dictionary<FCGroup, int>
        {
            {FCGroup.Standard123, 0},
            {FCGroup.Subchart, 1},
            {FCGroup.AllABC, 2},
            {FCGroup.Simulation, 3},
            {FCGroup.Unused, 4},
            {FCGroup.User5, 5},
            {FCGroup.User6, 6},
            {FCGroup.User7, 7},
            {FCGroup.User8, 8},
            {FCGroup.User9, 9},
            {FCGroup.User10, 10},
            {FCGroup.User11, 11},
            {FCGroup.User12, 12},
            {FCGroup.User13, 13},
            {FCGroup.User14, 14},
            {FCGroup.User15, 15},
            {FCGroup.User16, 16},
            {FCGroup.User17, 17},
            {FCGroup.User18, 18},
            {FCGroup.User19, 19},
            {FCGroup.User20, 20},
            {FCGroup.User21, 21},
            {FCGroup.User22, 22},
            {FCGroup.User23, 23},
            {FCGroup.User24, 24},
            {FCGroup.User25, 25},
            {FCGroup.User26, 26},
            {FCGroup.User27, 27},
            {FCGroup.User28, 28},
            {FCGroup.User29, 29},
            {FCGroup.User30, 30},
            {FCGroup.User31, 31}
        };

        /// <summary>
        /// Reverse of the map above, pairing each row position with its group.
        /// </summary>
        readonly Dictionary<int, FCGroup> _index2Group = new Dictionary<int, FCGroup>
        {
            {0, FCGroup.Standard123},
            {1, FCGroup.Subchart},
            {2, FCGroup.AllABC},
            {3, FCGroup.Simulation},
            {4, FCGroup.Unused},
            {5, FCGroup.User5},
            {6, FCGroup.User6},
            {7, FCGroup.User7},
            {8, FCGroup.User8},
            {9, FCGroup.User9},
            {10, FCGroup.User10},
            {11, FCGroup.User11},
            {12, FCGroup.User12},
            {13, FCGroup.User13},
            {14, FCGroup.User14},
            {15, FCGroup.User15},
            {16, FCGroup.User16},
            {17, FCGroup.User17},
            {18, FCGroup.User18},
            {19, FCGroup.User19},
            {20, FCGroup.User20},
            {21, FCGroup.User21},
            {22, FCGroup.User22},
            {23, FCGroup.User23},
            {24, FCGroup.User24},
            {25, FCGroup.User25},
            {26, FCGroup.User26},
            {27, FCGroup.User27},
            {28, FCGroup.User28},
            {29, FCGroup.User29},
            {30, FCGroup.User30},
            {31, FCGroup.User31}
        };

        public CFlowchartGroups(LantalorDataSet lantalorDS)
        {
            // Both index maps assume exactly 32 rows.
            Utilities.App.DebugAssert(lantalorDS.FlowchartGroups.Count == 32);
            _chartGroupsTable = lantalorDS.FlowchartGroups;
        }

        public string GetGroupText(FCGroup fcGroup)
        {
            Utilities.App.DebugAssert(fcGroup != 0);
            // Reads the row at the group's position. For a free group the text is empty.
            return _chartGroupsTable[_group2Index[fcGroup]].Text;
        }

        public bool SetGroupText(FCGroup fcGroup, string text)
        {
            // Groups below User5 keep fixed labels. For those, the call is refused and returns
            // false instead of changing the row.
            Utilities.App.DebugAssert(fcGroup >= FCGroup.User5);
            if (fcGroup < FCGroup.User5) return false;
            _chartGroupsTable[_group2Index[fcGroup]].Text = text;
            return true;
        }

        public bool ClearGroupText(FCGroup fcGroup)
        {
            Utilities.App.DebugAssert(fcGroup != 0);
            // Clearing empties the text, which frees the row for FindFreeGroup and drops the group
            // from GetActiveGroups.
            Utilities.App.DebugAssert(fcGroup >= FCGroup.User5);
            if (fcGroup < FCGroup.User5) return false;
            _chartGroupsTable[_group2Index[fcGroup]].Text = "";
            return true;
        }

        /// <summary>
        /// Find the first unused Flowchart group (i.e. has empty text)
        /// </summary>
        /// <returns>The ID of the first unused group or -1 if there are no unused groups</returns>
        public int FindFreeGroup()
        {
            // Rows are scanned in table order, including the fixed first five, and the row ID of
            // the first empty one is returned.
            foreach (LantalorDataSet.FlowchartGroupsRow row in _chartGroupsTable)
            {
                if (row.Text == "") return row.ID;
            }
            return -1;
        }

        public List<FCGroup> GetActiveGroups()
        {
            var activeGroups = new List<FCGroup>();

            foreach (LantalorDataSet.FlowchartGroupsRow row in _chartGroupsTable)
            {
                // The row ID becomes a flag by shifting, so ID 5 gives 1 << 5 = 32. Each group is
                // therefore one bit.
                if (row.Text != "") activeGroups.Add((FCGroup) (1 << row.ID));
            }
            return activeGroups;
        }

        public int AddGroup(string groupText)
        {
            // Returns -1 without changing anything when every row already has text.
            int ID = FindFreeGroup();
            if (ID < 0) return -1;
            // The ID from FindFreeGroup is used directly as the row position in the table.
            _chartGroupsTable[ID].Text = groupText;
            return ID;
        }
    }
}
