using System.Collections.Generic;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CFlowchartGroups
    {
        /// <summary>
        /// Each typed row backs one color group, and the group's label is kept in the row's Text
        /// column.
        /// </summary>
        readonly LantalorDataSet.FlowchartGroupsDataTable _chartGroupsTable;
        /// <summary>
        /// Maps each group flag to its row position in the groups table. There are 32 entries, one
        /// for each row the constructor expects.
        /// </summary>
        readonly Dictionary<FCGroup, int> _group2Index = new Dictionary<FCGroup, int>
        {
            {FCGroup.Purple, 0},
            {FCGroup.Orange, 1},
            {FCGroup.Yellow, 2},
            {FCGroup.Green, 3},
            {FCGroup.Blue, 4},
            {FCGroup.Violet, 5},
            {FCGroup.RedOrange, 6},
            {FCGroup.Gold, 7},
            {FCGroup.Grey, 8},
            {FCGroup.BGreen, 9},
            {FCGroup.GrBlue, 10},
            {FCGroup.PinkViolet, 11},
            {FCGroup.pink, 12},
            {FCGroup.Khaki, 13},
            {FCGroup.DrBrown, 14},
            {FCGroup.BrBrown, 15},
            {FCGroup.DrGreen, 16},
            {FCGroup.LBrown, 17},
            {FCGroup.LLBrown, 18},
            {FCGroup.DrRed, 19},
            {FCGroup.PastBlue, 20},
            {FCGroup.DrOrange, 21},
            {FCGroup.DrPink, 22},
            {FCGroup.GGreen, 23},
            {FCGroup.PGreen, 24},
            {FCGroup.PVioletDr, 25},
            {FCGroup.YGreen, 26},
            {FCGroup.Tan, 27},
            {FCGroup.GrHGlow, 28},
            {FCGroup.GBY, 29},
            {FCGroup.GRGG, 30},
            {FCGroup.SuleenGr, 31}
        };

        readonly Dictionary<int, FCGroup> _index2Group = new Dictionary<int, FCGroup>
        {
            {0, FCGroup.Purple},
            {1, FCGroup.Yellow},
            {2, FCGroup.Orange},
            {3, FCGroup.Green},
            {4, FCGroup.Blue},
            {5, FCGroup.Violet},
            {6, FCGroup.RedOrange},
            {7, FCGroup.Gold},
            {8, FCGroup.Grey},
            {9, FCGroup.BGreen},
            {10, FCGroup.GrBlue},
            {11, FCGroup.PinkViolet},
            {12, FCGroup.pink},
            {13, FCGroup.Khaki},
            {14, FCGroup.DrBrown},
            {15, FCGroup.BrBrown},
            {16, FCGroup.DrGreen},
            {17, FCGroup.LBrown},
            {18, FCGroup.LLBrown},
            {19, FCGroup.DrRed},
            {20, FCGroup.PastBlue},
            {21, FCGroup.DrOrange},
            {22, FCGroup.DrPink},
            {23, FCGroup.GGreen},
            {24, FCGroup.PGreen},
            {25, FCGroup.PVioletDr},
            {26, FCGroup.YGreen},
            {27, FCGroup.Tan},
            {28, FCGroup.GrHGlow},
            {29, FCGroup.GBY},
            {30, FCGroup.GRGG},
            {31, FCGroup.SuleenGr}
        };

        public CFlowchartGroups(LantalorDataSet lantalorDS)
        {
            // The two maps and GetActiveGroups assume exactly 32 group rows.
            Utilities.App.DebugAssert(lantalorDS.FlowchartGroups.Count == 32);
            _chartGroupsTable = lantalorDS.FlowchartGroups;
        }

        public string GetGroupText(FCGroup fcGroup)
        {
            // A value of zero is not a group and has no entry in the map.
            Utilities.App.DebugAssert(fcGroup != 0);
            return _chartGroupsTable[_group2Index[fcGroup]].Text;
        }

        public bool SetGroupText(FCGroup fcGroup, string text)
        {
            // Groups below Violet keep fixed labels. For those, the call is refused and returns
            // false instead of changing the row.
            Utilities.App.DebugAssert(fcGroup >= FCGroup.Violet);
            if (fcGroup < FCGroup.Violet) return false;
            _chartGroupsTable[_group2Index[fcGroup]].Text = text;
            return true;
        }

        public bool ClearGroupText(FCGroup fcGroup)
        {
            Utilities.App.DebugAssert(fcGroup != 0);
            Utilities.App.DebugAssert(fcGroup >= FCGroup.Violet);
            if (fcGroup < FCGroup.Violet) return false;
            // An empty Text marks the group as free, so FindFreeGroup and AddGroup can hand it out
            // again.
            _chartGroupsTable[_group2Index[fcGroup]].Text = "";
            return true;
        }

        /// <summary>
        /// Find the first unused Flowchart group (i.e. has empty text)
        /// </summary>
        /// <returns>The ID of the first unused group or -1 if there are no unused groups</returns>
        public int FindFreeGroup()
        {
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
                // Group flags are single bits, and the row ID is the bit position. For example,
                // row ID 3 gives flag value 8.
                if (row.Text != "") activeGroups.Add((FCGroup) (1 << row.ID));
            }
            return activeGroups;
        }

        public int AddGroup(string groupText)
        {
            int ID = FindFreeGroup();
            if (ID < 0) return -1;
            // The free row is found by its ID, so this relies on each row's ID matching its
            // position in the table.
            _chartGroupsTable[ID].Text = groupText;
            return ID;
        }
    }
}
