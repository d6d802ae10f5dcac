/*
 * A Connection records one link from a flowchart block to a destination block: its type, the
 * anchor at each end, a one-scan-wait flag and a Dirty flag. The constructors and CopyFrom fill
 * these values, and ToString formats them for diagnostics through App.DbgAnchorNames. Validate
 * checks the connection against the connectors stored in the source block's flowchart. It repairs
 * the first problem it finds by resetting an anchor or removing a connector, adds messages to the
 * ErrorList and sets block.ChangesMade. It then returns a ConnectionValidate code, or 0 when no
 * problem was found.
 */
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public class Connection
    {
        /// <summary>
        /// Cleared by the constructors and by CopyFrom.
        /// </summary>
        public bool Dirty;
        /// <summary>
        /// Validate returns these values cast to int, and each number matches the Code shown in its
        /// error text. A valid connection yields 0, which is not a member here.
        /// </summary>
        public enum ConnectionValidate
        {
            None = 1,
            DestAnchorShouldBeNone = 2,
            SourceAnchorShouldNotBeNone = 3,
            DestAnchorIsNoneNoConnectorShouldStartHere = 4,
            DestAnchorValidButNoConnectorStartsHere = 5,
            DestAnchorValidButConnectorDoesntEndAtDestBlock = 6,
            ConnectionMadeButNoConnectorDrawn = 9
        }
        public CBlockBase DestBlock { get; set; }
        public ConnectionType Type { get; set; }
        public bool OneScanWait { get; set; }
        public Anchor SourceAnchor { get; set; }
        public Anchor DestAnchor { get; set; }
        /// <summary>
        /// No constructor and not CopyFrom sets Routed, so a new Connection starts with false and
        /// copies do not carry it over.
        /// </summary>
        public bool Routed { get; set; }

        public Connection()
        {
            DestBlock = null;
            // Type gets the enum's zero value.
            Type = 0;
            OneScanWait = false;
            SourceAnchor = Anchor.None;
            DestAnchor = Anchor.None;
            Dirty = false;
        }
        public Connection(CBlockBase block, ConnectionType type,
            bool oneScanWait, Anchor sourceAnchor, Anchor destinationAnchor)
        {
            DestBlock = block;
            Type = type;
            OneScanWait = oneScanWait;
            SourceAnchor = sourceAnchor;
            DestAnchor = destinationAnchor;
            Dirty = false;
        }
        public Connection(CBlockBase destBlock, ConnectionType type)
        {
            DestBlock = destBlock;
            Type = type;
            OneScanWait = false;
            SourceAnchor = Anchor.None;
            DestAnchor = Anchor.None;
            Dirty = false;
        }
        /// <summary>
        /// Copies the five link properties; Dirty and Routed keep their default false.
        /// </summary>
        public Connection(Connection con)
        {
            DestBlock = con.DestBlock;
            Type = con.Type;
            OneScanWait = con.OneScanWait;
            SourceAnchor = con.SourceAnchor;
            DestAnchor = con.DestAnchor;
        }

        /// <summary>
        /// Overwrites the link properties and clears Dirty, but leaves Routed as it was.
        /// </summary>
        public void CopyFrom(Connection fromConnection)
        {
            Type = fromConnection.Type;
            DestBlock = fromConnection.DestBlock;
            OneScanWait = fromConnection.OneScanWait;
            SourceAnchor = fromConnection.SourceAnchor;
            DestAnchor = fromConnection.DestAnchor;
            Dirty = false;
        }

        public override string ToString()
        {
            // The null check avoids reading DestBlock.Address; both anchors are looked up in
            // App.DbgAnchorNames, and ", wait" is appended only when OneScanWait is set.
            if (DestBlock != null)
                return string.Format("Type='{0}',SrcA={1},DstA={2},DstBlk={3}{4}", Type.ToString(),
                    App.DbgAnchorNames[SourceAnchor], App.DbgAnchorNames[DestAnchor], DestBlock.Address.ToString(), (OneScanWait) ? ", wait" : "");
            else
                return string.Format("Type='{0}',SrcA={1},DstA={2},DstBlk=null", Type.ToString(),
                    App.DbgAnchorNames[SourceAnchor], App.DbgAnchorNames[DestAnchor]);
        }
        /// <summary>
        /// block is the source block that owns this connection. Each call stops at the first
        /// problem it repairs, so a caller wanting every issue fixed must call again until 0 comes
        /// back. importing only changes how a missing connector is reported.
        /// </summary>
        public int Validate(CBlockBase block, ErrorList errors, bool importing)
        {
            if (DestBlock == null)
            {
                // Without a destination block, any destination anchor is inconsistent.
                if (DestAnchor != Anchor.None)
                {
                    errors.Add(string.Format("Invalid Connection (Code=2); No DestBlock, DestAnchor should be None; SrcBlk:({0}), Conn:{1})", block.Address, this));
                    errors.Add("  Destination anchor was reset to Anchors.None!");
                    DestAnchor = Anchor.None;
                    block.ChangesMade = true;
                    return (int)ConnectionValidate.DestAnchorShouldBeNone;
                }
            }
            else
            {               // DestBlock not null
                if (SourceAnchor == Anchor.None)
                {
                    errors.Add(string.Format("Invalid Connection (Code=3); DestBlock valid, SourceAnchor should NOT be None; SrcBlk:({0}); Connection:({1})", block.Address, this));
                    // A one-destination block leaves from the bottom centre. For a block of
                    // neither type the anchor stays None, yet code 3 is still returned.
                    if (block is COneDestinationBlock)
                    {
                        SourceAnchor = Anchor.BottomCenter;
                    }
                    else if (block is CTwoDestinationBlock)
                    {
                        if (block.Connections.Find(Connections.IsRightSideAnchorSource) == null)
                        {
                            // With no right-side source anchor in use, the left side is chosen;
                            // blocks of even height leave from the bottom corner, e.g. Height 4 gives
                            // BottomLeft and Height 3 gives MidLeft.
                            if (block.Height % 2 == 0) SourceAnchor = Anchor.BottomLeft;
                            else SourceAnchor = Anchor.MidLeft;
                        }
                        else SourceAnchor = Anchor.BottomCenter;
                    }
                    errors.Add(string.Format("  Source Anchor was reset to {0}.", SourceAnchor));
                    block.ChangesMade = true;
                    return (int)ConnectionValidate.SourceAnchorShouldNotBeNone;
                }
                else
                {           // SourceAnchor != None
                    // offset is the row within the block where the source anchor sits: the bottom
                    // row for BottomCenter, otherwise the middle row. For example, Height 5 gives
                    // 4 or 2, and Height 4 gives 3 or 1 by integer division.
                    int offset = 0;
                    if (SourceAnchor == Anchor.BottomCenter)
                    {
                        offset = block.Height - 1;
                    }
                    else
                    {
                        offset = (block.Height - 1) / 2;
                    }
                    int cnr = -1;       //** is there a connector associated with this connection?
                    // Each connector is a list of points whose first point is its start. The first
                    // connector starting at this block's column, on row Row + offset, with the
                    // same anchor is taken as this connection's connector.
                    foreach (int row in block.Flowchart.Connectors.Keys)
                    {
                        ConnectorPoint cp = block.Flowchart.Connectors[row][0];
                        if (cp.Address.Row == block.Row + offset &&
                            cp.Address.Col == block.Col && cp.Anchor == SourceAnchor)
                        {
                            cnr = row;
                            break;
                        }
                    }
                    // NullAnchor is treated like None here: such a connection must not own a
                    // drawn connector.
                    if (DestAnchor == Anchor.None || DestAnchor == Anchor.NullAnchor)
                    {
                        if (cnr != -1)
                        {
                            errors.Add(string.Format("Invalid Connection (Code=4); DestAnchor is None, no connector should start here; SrcBlk:({0}); Connection:({1})", block.Address, this));
                            // The destination anchor is taken from the connector's last point,
                            // where the drawn line ends.
                            DestAnchor = block.Flowchart.Connectors[cnr][block.Flowchart.Connectors[cnr].Count - 1].Anchor;
                            errors.Add(string.Format("  Destination Anchor was reset to {0}.", DestAnchor));
                            block.ChangesMade = true;
                            return (int)ConnectionValidate.DestAnchorIsNoneNoConnectorShouldStartHere;
                        }
                    }        // end: if (DestAnchor == Anchor.None)
                    else
                    {       // DestAnchor is valid
                        // Code 5 is the default; during an import the same case is reported as
                        // code 9 instead.
                        int stat2 = (int)ConnectionValidate.DestAnchorValidButNoConnectorStartsHere;
                        if (cnr == -1)
                        {
                            if (importing)
                            {
                                errors.Add(string.Format("The logical connection between source and destination block was made (Code 9), but the physical line segment was not drawn; SrcBlk:({0}); Connection:({1})", block.Address, this));
                                stat2 = (int)ConnectionValidate.ConnectionMadeButNoConnectorDrawn;
                            }
                            else
                                errors.Add(string.Format("Invalid Connection (Code=5); DestAnchor is valid, but no Connector starts here; SrcBlk:({0}); Connection:({1})", block.Address, this));
                            // In both cases the connection is cut back to match the drawing, which
                            // has no connector here.
                            DestAnchor = Anchor.None;
                            errors.Add("  Destination Anchor was reset to Anchors.None.");
                            block.ChangesMade = true;
                            return stat2;
                        }
                        // The connector's last point must be at the DestBlock's row and column
                        // with the same anchor. Otherwise the drawn connector, not the connection,
                        // is discarded.
                        ConnectorPoint cp = block.Flowchart.Connectors[cnr][block.Flowchart.Connectors[cnr].Count - 1];
                        if (cp.Address.Row != DestBlock.Row || cp.Address.Col != DestBlock.Col ||
                            cp.Anchor != DestAnchor)
                        {
                            errors.Add(string.Format("Invalid Connection (Code=6); DestAnchor is valid, but Connector does not end at DestBlock; SrcBlk:({0}); Connection:({1})", block.Address, this));
                            block.Flowchart.Connectors.RemoveAt(cnr);
                            errors.Add("  Connector was removed.");
                            block.ChangesMade = true;
                            return (int)ConnectionValidate.DestAnchorValidButConnectorDoesntEndAtDestBlock;
                        } // end: if (cp.Address.Row != DestBlock.Row || cp.Address.Col != DestBlock.Col || cp.Anchor != DestAnchor)
                    }     // end: DestAnchor is valid
                }      // end: SourceAnchor != None
            }       // end: DestBlock not null
            // Reached when no rule fired. This includes no DestBlock with DestAnchor None, and a
            // DestAnchor of None or NullAnchor with no connector found.
            return 0;
        }
    } // end class Connection
}
