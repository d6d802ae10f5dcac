using System;
using System.Collections.Generic;

using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public class Connections : List<Connection>
    {
        public void Add(Connection connection)
        {
            base.Add(connection);
        }

        /// <summary>
        /// Find returns the first connection of the type, or null when there is none.
        /// </summary>
        public Connection YesConnection
        {
            get
            {
                return ( Find(delegate(Connection o) { return o.Type == ConnectionType.Yes; }));
            }
        }


        public Connection NoConnection
        {
            get
            {
                return ( Find(delegate(Connection o) { return o.Type == ConnectionType.No; }));
            }
        }

        public Connection OutConnection
        {
            get
            {
                return ( Find(delegate(Connection o) { return o.Type == ConnectionType.Out; }));
            }
        }

        public Boolean ConnectionChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Called when the block is a DecisionT and the block has been changed back to a DecisionF.
        /// </summary>
        public void SwapYesNo()
        {
            // The Type values are exchanged rather than the objects. Each connection keeps its
            // destination and anchors while its meaning flips.
            Connection Yes = this.Find(new Predicate<Connection>(Connections.IsYes));
            Connection No = this.Find(new Predicate<Connection>(Connections.IsNo));

            // Both paths must exist. A block with only one of them makes this throw before
            // anything is changed.
            if (Yes == null || No == null)
            {
                throw new Exception("Connections:Swap YesNo Block does not have Yes and/or No Connection");
            }

            Yes.Type = ConnectionType.No;
            No.Type = ConnectionType.Yes;

            // The flag is raised only after both types have been swapped.
            this.ConnectionChanged = true;
        }

        public Connection FindConnection(ConnectionType type)
        {
            return ( Find(delegate(Connection o) { return o.Type == type; }));
        }


        public Connection FindConnection(Anchor sourceAnchor)
        {
            return ( Find(delegate(Connection o) { return o.SourceAnchor == sourceAnchor; }));
        }

        public Connection FindConnection(BlockAddress destinationAddress)
        {
            foreach (Connection conn in this)
            {
                // Connections with no destination block are skipped. The first one whose
                // destination sits at the address wins.
                if (conn.DestBlock != null && conn.DestBlock.Address == destinationAddress)
                {
                    return conn;
                }
            }

            return null;
        }


        public static bool IsOutConnection(Connection test)
        {
            return test.Type == ConnectionType.Out;
        }

        public static bool IsYes(Connection test)
        {
            return test.Type == ConnectionType.Yes;
        }

        public static bool IsNo(Connection test)
        {
            return test.Type == ConnectionType.No;
        }

        public static bool IsTopAnchorDestination(Connection test)
        {
            return test.DestAnchor == Anchor.BlockTop;
        }

        public static bool IsLeftSideAnchorDestination(Connection test)
        {
            return test.DestAnchor == Anchor.BlockLeft;
        }

        /// <summary>
        /// Returns true if connection is connected to the left anchor
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        public static bool IsLeftSideAnchorSource(Connection test)
        {
            return test.SourceAnchor == Anchor.MidLeft;
        }

        public static bool IsBottomAnchorSource(Connection test)
        {
            return test.SourceAnchor == Anchor.BottomCenter;
        }

        public static bool IsRightSideAnchorSource(Connection test)
        {
            return test.SourceAnchor == Anchor.BlockRight || test.SourceAnchor == Anchor.BlockRightBottom;
        }


        /// <summary>
        /// Finds connection with the left routng.
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        public Connection GetCWSourceAnchor(Connection test)
        {
            // The lookup order is: a single connection is returned whatever its anchor, then a
            // left-side source, then a bottom source. The result may be null if none match.
            if (this.Count == 0)
            {
                // No routings, no soup for nobody.
                return null;
            }
            else if (this.Count == 1)
            {
                // Block only has one conneciton
                return this[0];
            }
            else if (this.Find(Connections.IsLeftSideAnchorSource) != null)
            {
                // Yes has left anchor routing
                return this.Find(Connections.IsLeftSideAnchorSource);
            }
            else
            {
                // Yes uses bottom anchor routing
                return this.Find(Connections.IsBottomAnchorSource);
            }
        }

        /// <summary>
        /// Finds connection with counter-clock-wise routing
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        public Connection GetCCWSourceAnchor(Connection test)
        {
            // The lookup order is: a single connection, then a right-side source (BlockRight or
            // BlockRightBottom), then a bottom source.
            if (this.Count == 0)
            {
                // No routings, no soup for nobody.
                return null;
            }
            else if (this.Count == 1)
            {
                // Block only has one conneciton
                return this[0];
            }
            else if (this.Find(Connections.IsRightSideAnchorSource) != null)
            {
                // No has right anchor routing
                return this.Find(Connections.IsRightSideAnchorSource);
            }
            else
            {
                // No uses bottom anchor routing
                return this.Find(Connections.IsBottomAnchorSource);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fromConnections"></param>
        public void CopyFrom(Connections fromConnections)
        {
            // Connections must have the same layout in both lists
            App.DebugAssert(this.Count == fromConnections.Count, "this.Count == newConnections.Count");
            // Connections are copied pairwise by index. When the counts differ, nothing is copied
            // once the assert is passed.
            if (this.Count != fromConnections.Count) return;

            for (int i = 0; i < this.Count; i++)
            {
                this[i].CopyFrom(fromConnections[i]);
            }
        }

    }
}
