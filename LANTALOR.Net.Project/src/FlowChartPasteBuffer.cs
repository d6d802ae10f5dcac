using System;
using System.Collections.Generic;
using System.Drawing;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.Project
{
    public sealed class FlowChartPasteBuffer : List<PasteItem>
    {
        /// <summary>
        /// The flowchart the selected items originated from, used to determine if the items can be pasted to the current flowchart.
        /// </summary>
        public CFlowchart SourceFlowchart { get; set; }

        /// <summary>
        /// Returns the number of each type of object in the buffer.
        /// </summary>
        public void PasteItemsCount(ref int blockCount, ref int connectionCount, ref int noteCount)
        {
            blockCount = 0;
            connectionCount = 0;
            noteCount = 0;
            
            foreach (PasteItem pasteItem in this)
            {
                switch (pasteItem.ItemType)
                {
                    case FlowChartObjectTypes.Block:
                        blockCount++;
                        break;
                    
                    case FlowChartObjectTypes.Connection:
                        connectionCount++;
                        break;

                    case FlowChartObjectTypes.Note:
                        noteCount++;
                        break;
                }
            }
        }

        /// <summary>
        /// Find a specific block to paste in this paste buffer
        /// </summary>
        /// <param name="address">The block address to find.</param>
        /// <param name="restrictToRootCell">If true, the block must have its origin at the desired
        ///     address.  If false, will match blocks that are larger than 1x1 and whos origin may
        ///     not be at the desired address.</param>
        /// <returns>A <see cref="BlockPasteItem"/> of the matched item, null if not found.</returns>
        public BlockPasteItem FindBlockItem(BlockAddress address, bool restrictToRootCell)
        {
            // The search address is kept in a field because the Find predicates take only the
            // item. Because of this, concurrent searches on one buffer would interfere.
            _searchBlockAddress = address;
            if (restrictToRootCell)
                return (BlockPasteItem)Find(FindRootBlockTest);
            return (BlockPasteItem)Find(FindBlockTest);
        }

                private BlockAddress _searchBlockAddress;
        #region Predicates
        #region FindRootBlockTest
        /// <summary>
        /// Matches only a block whose origin is exactly at the searched address.
        /// </summary>
        private bool FindRootBlockTest(PasteItem testItem)
        {
            return testItem.ItemType == FlowChartObjectTypes.Block &&
                    ((BlockPasteItem)testItem).BlockAddress == _searchBlockAddress;
        }
        #endregion

        #region FindBlockTest
        /// <summary>
        /// Matches a block in the same column whose rows, from BlockAddress.Row to Row + Height -
        /// 1, include the searched row. For example, a block at row 4 with height 3 matches rows 4
        /// to 6.
        /// </summary>
        private bool FindBlockTest(PasteItem testItem)
        {
            // make sure it's a block
            if (testItem.ItemType != FlowChartObjectTypes.Block)
                return false;

            // make sure the columns match
            if (_searchBlockAddress.Col != ((BlockPasteItem)testItem).BlockAddress.Col)
                return false;

            // make sure our target block row is >= test items root row
            if (_searchBlockAddress.Row < (((BlockPasteItem)testItem).BlockAddress).Row)
                return false;

            // make sure our target block is within test items root + height
            if (_searchBlockAddress.Row > ((BlockPasteItem)testItem).BlockAddress.Row + ((BlockPasteItem)testItem).Height - 1)
                return false;
            return true;
        }
        #endregion
        #endregion
        /// <summary>
        /// Checks if we have a specific block in this paste buffer
        /// </summary>
        /// <param name="blockAddress">The block address to search for</param>
        /// <param name="restrictToRootCell">If true, the block must have its origin at the desired
        ///     address.  If false, will allow non 1x1 blocks that may not have their origin at the
        ///     desired address.</param>
        /// <returns>True if this paste buffer has the specific block, false if not.</returns>
        public bool HasBlock(BlockAddress blockAddress, bool restrictToRootCell)
        {
            return (FindBlockItem(blockAddress, restrictToRootCell) != null);
        }

        /// <summary>
        /// Resets the paste buffer addresses states so it can be reused. This should be called
        /// when a flowchart has finished pasting a paste buffer and wants to reuse it again.
        /// </summary>
        public void ResetPasteAddresses()
        {
            // Only blocks carry paste addresses. Connections and notes are left as they are.
            foreach (PasteItem pasteItem in this)
            {
                if (pasteItem is BlockPasteItem pastCell)
                {
				    pastCell.BlockPasteAddress = BlockAddress.None;
				    pastCell.CompanionBlockPasteAddress = BlockAddress.None;
				}
			}
		}
    }

    /// <summary>
    /// PasteItem contains the item type and provides safe access to the paste item. 
    /// </summary>
    public class PasteItem
    {
        public FlowChartObjectTypes ItemType;

        // Contains the state of the object in a safe manner. Should
        // use these over the ItemType when referencing the actual
        // _item in the paste buffer.
        private readonly BlockPasteItem _block = null;
        private readonly ConnectionPasteItem _connection = null;
        private readonly NotePasteItem _note = null;

        /// <summary>
        /// The derived object is cast according to the given type, so the type must match the
        /// subclass. Passing Block from a ConnectionPasteItem throws an InvalidCastException.
        /// </summary>
        public PasteItem(FlowChartObjectTypes type)
        {
            ItemType = type;
            switch (ItemType)
            {
                // Block
                case FlowChartObjectTypes.Block:
                    _block = (BlockPasteItem)this;
                    break;

                // Connection
                case FlowChartObjectTypes.Connection:
                    _connection = (ConnectionPasteItem)this;
                    break;

                // Note
                case FlowChartObjectTypes.Note:
                    _note = (NotePasteItem)this;
                    break;
            }
        }

        /// <summary>
        /// Types other than block, connection and note fall to the default text, because none of
        /// the three fields is set for them.
        /// </summary>
        public override string ToString()
        {
            switch (ItemType)
            {
                // Block
                case FlowChartObjectTypes.Block:
                    return _block.ToString();

                // Connection
                case FlowChartObjectTypes.Connection:
                    return _connection.ToString();

                // Note
                case FlowChartObjectTypes.Note:
                    return _note.ToString();

                default:
                    return "Unknown PasteItem Type!";
            }
        }
    }

    /// <summary>
    /// Information about a block that was copied for paste.
    /// </summary>
    public sealed class BlockPasteItem : PasteItem
    {
        /// <summary>
        /// The original block that was copied, note that this block may no longer exist.
        /// </summary>
        public CBlockBase Block;
        public BlockType BlockType;
        public int Height;

        public string Comments;
        public string ExpressionString;     //Set manually. CBlockBase.ExpressionString getter calls Flowchart.
                                            //     Default constructor calls _flowchart.AssignID
        public bool YesNoSwapped;

        public string GUID;
        public string AuxInfo;
        public COID OID;
        public int BlockNumber;

        public BlockAddress BlockAddress;
        public BlockAddress BlockPasteAddress;
    
        public BlockAddress CompanionBlockAddress;
        public BlockAddress CompanionBlockPasteAddress;

        public BlockPasteItem(CBlockBase block)
            : base(FlowChartObjectTypes.Block)
        {
            Block = block;
            BlockType = block.Type;
            BlockAddress = block.Address;

            // A DoLoop keeps the address of its loop end block, and a two-destination block linked
            // to a DoLoop keeps that DoLoop's address, so the pair can be pasted together.
            if (block.Type == BlockType.DoLoop)
            {
                CompanionBlockAddress = ((CDoLoopBlock)block).LoopEndBlock.Address;
            }
            else if (block is CTwoDestinationBlock twoDestBlock && twoDestBlock.DoLoopBlock != null)
            {
                CompanionBlockAddress = twoDestBlock.DoLoopBlock.Address;
            }
            else
            {
                CompanionBlockAddress = BlockAddress.None;
            }

            Height = block.Height;

            Comments = block.Description;
            ExpressionString = block.ExpressionString;
            GUID = block.GUID;
            AuxInfo = block.AuxInfo;

            YesNoSwapped = false;

            OID = block.OID;
            BlockNumber = block.Number;

            BlockPasteAddress = BlockAddress.None;
            CompanionBlockPasteAddress = BlockAddress.None;
        }

        public CBlockBase RestoreBlock(CBlockBase block)
        {
            // When the flowchart can restore the original block by its OID, that block is returned
            // and the passed block is left untouched.
            CBlockBase origBlock = Block.Flowchart.RestoreBlock(Block.OID);
            if (origBlock != null)
                return origBlock;

            // BlockPasteAddress must be set before restoring. Otherwise the block is placed at
            // BlockAddress.None.
            block.Address = BlockPasteAddress;
            block.Height = Height;

            block.Description = Comments;
            block.ExpressionString = ExpressionString;
            block.GUID = GUID;
            block.AuxInfo = AuxInfo;

            block.OID = OID;
            block.Number = BlockNumber;

            // Connections are swapped only when YesNoSwapped is set. It starts false in the
            // constructor.
            if (YesNoSwapped)
                block.Connections.SwapYesNo();

            return block;
        }

        public override string ToString()
        {
            return $"BPI: {BlockType} Block @ {BlockAddress}, paste @ {BlockPasteAddress} ";
        }
    }

    /// <summary>
    /// Information about a connection that was copied for paste.
    /// </summary>
    public sealed class ConnectionPasteItem : PasteItem
    {
        public ConnectionType ConnectionType;
        public BlockAddress SourceAddress;
        public BlockAddress DestAddress;
        public LineType LineType;
        public Anchor SourceAnchor;
        public Anchor DestAnchor;
        public bool OneScanWait;
        public Net.Utilities.App.RouteList RouteList;

        public ConnectionPasteItem(BlockAddress source, BlockAddress destination, ConnectionType type,
                             LineType lineType, Anchor sourceAnchor, Anchor destAnchor, bool oneScanWait,
                             Net.Utilities.App.RouteList routeList)
            : base(FlowChartObjectTypes.Connection)
        {
            SourceAddress = source;
            DestAddress = destination;
            ConnectionType = type;
            LineType = lineType;
            SourceAnchor = sourceAnchor;
            DestAnchor = destAnchor;
            OneScanWait = oneScanWait;
            RouteList = routeList;
        }

        public override string ToString()
        {
            // A null RouteList is shown as "no route" rather than as a segment count.
            if (RouteList == null)
            {
                return ("CPI: Connection From " + SourceAddress.ToString() + ":" + Net.Utilities.App.DbgAnchorNames[SourceAnchor] + " to " + DestAddress.ToString() + ":" + Net.Utilities.App.DbgAnchorNames[DestAnchor] + " <no route>");
            }
            else
            {
                return ("CPI: Connection From " + SourceAddress.ToString() + ":" + Net.Utilities.App.DbgAnchorNames[SourceAnchor] + " to " + DestAddress.ToString() + ":" + Net.Utilities.App.DbgAnchorNames[DestAnchor] + " <" + RouteList.Count + " segment route>");
            }
        }
    }



    /// <summary>
    /// Information about a note that was copied for paste.
    /// </summary>
    public sealed class NotePasteItem : PasteItem
    {
        public BlockAddress Address;
        public RectangleF LayoutRect;
        public bool Border;
        public NoteAlign Alignment;
        public Font Font;
        public string Text;
        public long NoteID;

        public int Row { get { return Address.Row; } }
        public int Col { get { return Address.Col; } }

        public NotePasteItem(BlockAddress address, RectangleF layoutRect, bool border, NoteAlign noteAlignment, Font font, string text, long noteID)
            : base(FlowChartObjectTypes.Note)
        {
            Address = address;
            LayoutRect = layoutRect;
            Border = border;
            Alignment = noteAlignment;
            Font = font;
            Text = text;
            NoteID = noteID;
        }

        public override string ToString()
        {
            return ("NPI: Note From " + Address.ToString() + ":" + LayoutRect.ToString());
        }
    }
}
