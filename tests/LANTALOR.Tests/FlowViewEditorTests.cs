/*
 * Tests the FlowView chart editor by building a fresh project and chart in NewChart and then
 * driving the editor's private mouse, key and menu handlers by name through Invoke. Before each
 * call that opens a modal dialog, the answers for that dialog are queued with AnswerNext. The
 * helpers at the end turn a cell address plus an offset inside the cell into a pixel on the
 * zoomed, scrolled grid, so each gesture goes through the editor's own hit testing. Each test runs
 * its body through RunUI and checks the messages it returns, which most tests expect to be empty.
 * Tests that lower product limits or change stored print preferences put them back in finally
 * blocks.
 */
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANTALOR.Net.FlowView;
using LANTALOR.Net.FlowView.BlockDialogs;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The chart editor (FrmFlowChartEditor) in the FlowView window (FrmFlowView), driven as the
    /// Project Center drives FlowView and with the editor's own mouse handlers, under Xvfb. Modal
    /// windows the product opens are closed by a timer on the UI thread and their texts returned.
    /// </summary>
    public class FlowViewEditorTests : TemporaryFolderTests
    {
        /// <summary>
        /// FlowView window of the project made by the last NewChart call; tests that go through
        /// FlowView's own menus and dialogs reach it here. xUnit makes a new instance for each
        /// test, so it is never carried from one test to the next.
        /// </summary>
        private FrmFlowView _flowView;

        /// <summary>
        /// The string goes to TemporaryFolderTests, and _root and _project come from that base;
        /// NewChart puts the project under _root.
        /// </summary>
        public FlowViewEditorTests() : base("flowview-editor-tests")
        {
        }

        #region Editor

        [Fact]
        public void MousePointsOnABlocksEdges_MapToItsAnchors()
        {
            // Offsets are in unzoomed grid units from the cell's top-left corner, the same units
            // Pixel takes. The Decision is dropped at row 2, column 1, so each probe lands on a
            // different edge of it.
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Decision, 2, 1);
                // 150,50 is the middle of the top edge and 150,250 the middle of the bottom;
                // Connect clicks at the same two offsets to pick the exit and the entry.
                Assert.Equal(Anchor.BlockTop, MouseAnchor(fce, 2, 1, 150, 50));
                Assert.Equal(Anchor.BlockBottom, MouseAnchor(fce, 2, 1, 150, 250));
                Assert.Equal(Anchor.BlockRight, MouseAnchor(fce, 2, 1, 250, 150));
                Assert.Equal(Anchor.BlockLeft, MouseAnchor(fce, 2, 1, 50, 150));
                // Just below and right of the block's lower right corner, the anchor is the
                // block's corner and not a cell zone.
                Assert.Equal(Anchor.BlockRightBottom, MouseAnchor(fce, 2, 1, 250, 260));
                // Away from the block the nine cell zones apply.
                Assert.Equal(Anchor.TopLeft, MouseAnchor(fce, 2, 1, 10, 10));
                // Cell 5,3 holds no block, so only the cell's zones can match; this point falls in
                // its lower right zone.
                Assert.Equal(Anchor.BottomRight, MouseAnchor(fce, 5, 3, 360, 290));
            });
            // An empty list means no message box or error text was shown while the body ran.
            Assert.Empty(messages);
        }

        [Fact]
        public void ConnectionToABlockInAnotherRowAndColumn_IsAutoRouted()
        {
            // The Calc and the Wait differ in both row (1 to 4) and column (1 to 2), so a straight
            // line cannot join them and the editor must route the connector itself.
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                Drop(fce, BlockType.Wait, 4, 2);
                Connect(fce, 1, 1, 4, 2);
                // Cells is indexed as [row, column], the same order the helpers take.
                CBlockBase calc = fce.Cells[1, 1].Block, wait = fce.Cells[4, 2].Block;
                Connection outConnection = calc.Connections.OutConnection;
                Assert.Same(wait, outConnection.DestBlock);
                Assert.Equal(Anchor.BlockTop, outConnection.DestAnchor);
                // FCEConnectors is keyed by connector; the connector is picked by its start cell,
                // and BlockAddress is compared with ==, which here means the same row and column.
                FCEConnector connector = fce.FCEConnectors.Values.Single(c => c.StartCellAddress == new BlockAddress(1, 1));
                // The route leaves the Calc from the centre of its bottom edge and enters the Wait
                // from the top of the block, as recorded on the block's out connection.
                Assert.Equal(Anchor.BottomCenter, connector.FirstSegmentPoint.Anchor);
                Assert.Equal(new BlockAddress(4, 2), connector.EndCellAddress);
                Assert.Equal(Anchor.BlockTop, connector.LastSegmentPoint.Anchor);
                // Every segment is one step long and joins the next.
                Assert.True(connector.Validate());
                // Copies of its points and segments are found as the same keys.
                var points = new System.Collections.Hashtable { { connector.FirstSegmentPoint, "first" } };
                // A point built with the copy constructor is a different object, so the lookup
                // only succeeds if SegmentPoint's equality and hash code go by value.
                Assert.True(points.ContainsKey(new SegmentPoint(connector.FirstSegmentPoint)));
                var segments = new HashSet<Segment>(connector);
                // Each segment is deep-copied before the lookup, so the HashSet must match
                // segments by value and not by reference.
                Assert.All(connector, segment => Assert.True(segments.Contains(segment.DeepCopy())));
                // A connector holds its points; an empty one holds none.
                Assert.True(connector.Contains(connector.LastSegmentPoint));
                // A new FCEConnector has no segments, so it cannot contain a point taken from
                // another connector.
                Assert.False(new FCEConnector().Contains(connector.FirstSegmentPoint));
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void Paste_RefusesABlockPastTheBlockLimit_WithItsMessage()
        {
            // Set inside the UI lambda and read after RunUI returns, so the expected message can
            // be built with the same number.
            int limit = 0;
            List<string> messages;
            try
            {
                messages = RunUI(() =>
                {
                    FrmFlowChartEditor fce = NewChart();
                    Drop(fce, BlockType.Calc, 1, 1);
                    Drop(fce, BlockType.Calc, 2, 1);
                    Select(fce, 1, 1);
                    Menu(fce, "mnuEditCopy_Click");
                    // The limit is set after the copy, so the copy itself is not checked against
                    // it. It is one above the highest block number in use, and the paste that
                    // follows is expected to be refused for going past it.
                    limit = fce.Flowchart.GetHighestBlockNumber() + 1;
                    SetProductLimit("MaxBlocksPerChart", limit);
                    // Paste only arms the editor; the block is placed by the click on the target
                    // cell that follows.
                    Menu(fce, "mnuEditPaste_Click");
                    Click(fce, 5, 3, 150, 150);
                    // A refused paste leaves the target cell empty.
                    Assert.True(fce.Cells.IsEmpty(5, 3));
                });
            }
            finally
            {
                // No other test sees the lowered limit.
                SetProductLimits();
            }
            // Exactly one message, the refusal, and it carries the limit formatted exactly as the
            // product formats it.
            Assert.Single(messages);
            Assert.Contains(string.Format("A flowchart can hold at most {0} blocks.", limit), messages[0]);
        }

        [Fact]
        public void BlockDroppedOnALine_IsConnectedIntoIt()
        {
            // Calc at row 1 and Wait at row 3 share column 1, so their connector runs straight
            // down through row 2. The Move is then dropped on that line.
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                Drop(fce, BlockType.Wait, 3, 1);
                Connect(fce, 1, 1, 3, 1);
                Drop(fce, BlockType.Move, 2, 1);
                CBlockBase calc = fce.Cells[1, 1].Block, move = fce.Cells[2, 1].Block, wait = fce.Cells[3, 1].Block;
                Assert.Equal(BlockType.Move, move.Type);
                // The Move is spliced into the line: the Calc now leads to the Move and the Move
                // to the Wait, giving two connectors in place of one.
                Assert.Same(move, calc.Connections.OutConnection.DestBlock);
                Assert.Same(wait, move.Connections.OutConnection.DestBlock);
                Assert.Equal(2, fce.FCEConnectors.Count);
                Assert.All(fce.FCEConnectors.Values, connector => Assert.True(connector.Validate()));
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void InCellRouteAroundAppliedToARoute_GivesTheRouteAroundsDirections()
        {
            List<string> messages = RunUI(() =>
            {
                // IPL_ApplyInCellRouteAroundToRoute is private, so it is called through Invoke and
                // its object result is cast back to a RouteList.
                FrmFlowChartEditor fce = NewChart();
                // A line of no connector yet straight across the empty cell C3, and a detour over
                // the top half of that cell.
                var route = new App.RouteList { Directions.Right, Directions.Right };
                // ConnectorNumber -1 ties the detour to no connector, matching a route that has
                // none yet.
                var routeAround = new InCellRouteAround
                {
                    Type = MoveableRouteTypes.HorizontalLeft2Right,
                    ConnectorNumber = -1,
                    RouteAround = new App.RouteList { Directions.Up, Directions.Right, Directions.Right, Directions.Down }
                };
                // The route enters cell row 3, column 2 at its middle left, the same point the
                // detour starts from.
                var applied = (App.RouteList)Invoke(fce, "IPL_ApplyInCellRouteAroundToRoute", route, new BlockAddress(3, 2), Anchor.MidLeft, routeAround);
                // The two steps to the right are replaced in full by the detour's four steps: up,
                // right, right, down.
                Assert.Equal(routeAround.RouteAround, applied);
            });
            Assert.Empty(messages);
        }

        #endregion

        #region Undo and redo

        [Fact]
        public void DropAndConnect_UndoToTheStateBefore_AndRedoToTheStateAfter()
        {
            // Two blocks are dropped and then joined, so the undo buffer holds three steps: the
            // Calc drop, the Wait drop and the connection. Each undo and redo below is checked
            // against the state it should restore.
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                Drop(fce, BlockType.Wait, 3, 1);
                // F11 opens the recorder window; the drop's step names the block by its OID.
                Invoke(fce, "FCE_KeyDown", null, new KeyEventArgs(Keys.F11));
                // Lets the recorder window created by the key handler show and fill its tree
                // before it is read.
                Application.DoEvents();
                TreeView undoTree = Field<TreeView>(fce.FrmRecorder, "treeUnDo");
                // The step text ends with the block's OID, cast to long, inside the UBID tag. Only
                // the Wait drop's step is looked for among the children of the tree's first node.
                string ubid = $"<UBID={(long)fce.Cells[3, 1].Block.OID.RawValue}>";
                Assert.Contains(undoTree.Nodes[0].Nodes.Cast<TreeNode>(), step => step.Text.EndsWith(ubid));
                // The recorder window is closed before the editor is driven again.
                fce.FrmRecorder.Close();
                Connect(fce, 1, 1, 3, 1);
                Assert.Equal(1, fce.FCEConnectors.Count);

                // The first undo takes back the last step, the connection: no connector remains
                // and the Calc's out connection has no destination.
                Menu(fce, "mnuEditUnDo_Click");
                Assert.Empty(fce.FCEConnectors);
                Assert.Null(fce.Cells[1, 1].Block.Connections.OutConnection.DestBlock);
                // The second undo takes back the Wait drop. Either the cell is empty or its block
                // reference is null.
                Menu(fce, "mnuEditUnDo_Click");
                Assert.True(fce.Cells.IsEmpty(3, 1) || fce.Cells[3, 1].Block == null);
                // Counts blocks in the chart's list that are not flagged Deleted after the Wait
                // drop is undone.
                Assert.Equal(3, fce.Flowchart.BlockList.Count(b => !b.Deleted));

                // Redo replays in the order recorded: first the Wait drop, then the connection,
                // which must route again into a valid connector.
                Menu(fce, "mnuEditReDo_Click");
                Assert.Equal(BlockType.Wait, fce.Cells[3, 1].Block.Type);
                Menu(fce, "mnuEditReDo_Click");
                Assert.Single(fce.FCEConnectors);
                Assert.Same(fce.Cells[3, 1].Block, fce.Cells[1, 1].Block.Connections.OutConnection.DestBlock);
                Assert.True(fce.FCEConnectors.Values.Single().Validate());
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void RowInsertStep_UndoAndRedo_PutTheBlocksOfEveryRowBack()
        {
            List<string> messages;
            try
            {
                messages = RunUI(() =>
                {
                    // The chart is filled up to the row limit, and a row insert step is then
                    // recorded and undone and redone, checking that every block shifts with its
                    // row.
                    FrmFlowChartEditor fce = NewChart();
                    Drop(fce, BlockType.Calc, 1, 1);
                    Drop(fce, BlockType.Wait, 3, 1);
                    // A chart at the product's row limit takes a block in its last row.
                    int last = fce.FlowChartContainer.NumberOfRows - 1;
                    SetProductLimit("MaxNumberRows", last + 1);
                    // Pixel subtracts the scroll position, so the last row must be scrolled into
                    // view before a click can reach it.
                    fce.FlowChartContainer.ScrollToBottom();
                    Drop(fce, BlockType.Move, last, 1);
                    // Dropping into the last row does not add a row, because the chart is already
                    // at the limit.
                    Assert.Equal(last + 1, fce.FlowChartContainer.NumberOfRows);
                    // A row insert before row 2 as the recorder keeps it: undo takes the row out,
                    // redo puts it back.
                    Recorder recorder = Field<Recorder>(fce, "_recorder", typeof(FrmLogicEditorBase));
                    // Only a step is recorded here and the chart is not changed. Undo therefore
                    // removes row 2 from a chart that never gained it, and every row below moves
                    // up by one.
                    recorder.Start(RecorderOperationTypes.Insert, "Row");
                    recorder.RecordRowStep(RecorderStepActions.Insert, 2);
                    recorder.Stop();

                    Menu(fce, "mnuEditUnDo_Click");
                    // After the undo the Wait moves from row 3 to row 2 and the Move from row last
                    // to row last - 1.
                    Assert.Equal(BlockType.Wait, fce.Cells[2, 1].Block.Type);
                    Assert.Equal(BlockType.Move, fce.Cells[last - 1, 1].Block.Type);
                    // Redo inserts the empty row 2 again, so the Wait goes back to row 3 and the
                    // Move to row last. The block's own Row field must follow its cell as well.
                    Menu(fce, "mnuEditReDo_Click");
                    Assert.Equal(BlockType.Calc, fce.Cells[1, 1].Block.Type);
                    Assert.True(fce.Cells.IsEmpty(2, 1));
                    Assert.Equal(BlockType.Wait, fce.Cells[3, 1].Block.Type);
                    Assert.Equal(3, fce.Cells[3, 1].Block.Row);
                    Assert.Equal(BlockType.Move, fce.Cells[last, 1].Block.Type);
                    Assert.Equal(last, fce.Cells[last, 1].Block.Row);
                });
            }
            finally
            {
                // No other test sees the lowered limit.
                SetProductLimits();
            }
            Assert.Empty(messages);
        }

        [Fact]
        public void MoveAndPaste_UndoToTheStateBefore_AndRedoToTheStateAfter()
        {
            // The Calc is moved from row 1, column 1 to row 2, column 3 and then pasted at row 5,
            // column 0, with an undo and a redo after each step.
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                Select(fce, 1, 1);
                MoveSelection(fce, 1, 1, 2, 3);
                Assert.Equal(BlockType.Calc, fce.Cells[2, 3].Block.Type);
                Assert.True(fce.Cells.IsEmpty(1, 1));
                Menu(fce, "mnuEditUnDo_Click");
                Assert.Equal(BlockType.Calc, fce.Cells[1, 1].Block.Type);
                Assert.True(fce.Cells.IsEmpty(2, 3));
                Menu(fce, "mnuEditReDo_Click");
                Assert.Equal(BlockType.Calc, fce.Cells[2, 3].Block.Type);
                Assert.True(fce.Cells.IsEmpty(1, 1));

                Select(fce, 2, 3);
                Menu(fce, "mnuEditCopy_Click");
                Menu(fce, "mnuEditPaste_Click");
                // The paste is placed by clicking the middle of cell row 5, column 0.
                Click(fce, 5, 0, 150, 150);
                Assert.Equal(BlockType.Calc, fce.Cells[5, 0].Block.Type);
                Menu(fce, "mnuEditUnDo_Click");
                Assert.True(fce.Cells.IsEmpty(5, 0));
                Menu(fce, "mnuEditReDo_Click");
                Assert.Equal(BlockType.Calc, fce.Cells[5, 0].Block.Type);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void RowContentsDeleteAndNoteEdit_UndoToTheStateBefore_AndRedoToTheStateAfter()
        {
            List<string> messages = RunUI(() =>
            {
                // Both blocks sit in row 3, so clearing the row's contents empties both cells in
                // one step.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 3, 1);
                Drop(fce, BlockType.Wait, 3, 2);
                // Row selector ▸ Delete Row Contents (Delete Row itself warns that it clears the
                // undo buffer).
                Invoke(fce, "Selection_AddRow", 3);
                // This handler name has no _Click suffix; Menu calls it by name with the same null
                // sender and empty arguments.
                Menu(fce, "mnuRowDeleteContents");
                Assert.True(fce.Cells.IsEmpty(3, 1) && fce.Cells.IsEmpty(3, 2));
                Menu(fce, "mnuEditUnDo_Click");
                Assert.Equal(BlockType.Calc, fce.Cells[3, 1].Block.Type);
                Assert.Equal(BlockType.Wait, fce.Cells[3, 2].Block.Type);
                Menu(fce, "mnuEditReDo_Click");
                Assert.True(fce.Cells.IsEmpty(3, 1) && fce.Cells.IsEmpty(3, 2));

                // Picking the Note tool and clicking the cell places a new note; it is then the
                // only note in the chart not flagged Deleted.
                fce.BlockToolBar_Click(BlockType.Note);
                Click(fce, 6, 2, 50, 50);
                CNote note = fce.Flowchart.Notes.Single(n => !n.Deleted);
                string before = note.Text;
                // Set before the edit so the test can check afterwards that the trailing field,
                // which the test reads as bold, survives a change of text.
                note.FontInfo = "Arial:12:1";
                // The note dialog's first TextBox takes the new text.
                AnswerNext<DlgNote>(dialog => { AllControls(dialog).OfType<TextBox>().First().Text = "Pump starts here"; PressButton(dialog, "OK"); });
                Invoke(fce, "Note_Edit", note.ID);
                Assert.Equal("Pump starts here", note.Text);
                // Editing the text keeps the note's bold font, in the font and in the stored string.
                Assert.True(note.Font.Bold && note.FontInfo.EndsWith(":1"), note.FontInfo);
                Menu(fce, "mnuEditUnDo_Click");
                // The note is looked up again by ID after undo and redo, so the check reads what
                // the chart holds.
                Assert.Equal(before, fce.Flowchart.FindNote(note.ID).Text);
                Menu(fce, "mnuEditReDo_Click");
                Assert.Equal("Pump starts here", fce.Flowchart.FindNote(note.ID).Text);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void UndoOfACalcsFirstExpression_LeavesTheBlockEmpty()
        {
            List<string> messages = RunUI(() =>
            {
                // The Calc gets its first expression through the block dialog; undo must then
                // clear both the string and the parsed expression.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                // Level must exist before the dialog is answered so the expression typed by its
                // tag name can be parsed.
                NewDataItem(_project.DataWorks, DataItemType.Number, "Level");
                AnswerNext<DlgExpressionBlock>(dialog => { Find(dialog, "txtExpression").Text = "Level = Level + 1"; PressButton(dialog, "OK"); });
                Select(fce, 1, 1);
                Invoke(fce, "Block_Edit", EditDialogTab.expression);
                // The dialog's OK stored the expression; the block's string is no longer empty.
                Assert.NotEmpty(fce.Cells[1, 1].Block.ExpressionString);

                Menu(fce, "mnuEditUnDo_Click");
                CBlockBase calc = fce.Cells[1, 1].Block;
                // Undo goes back to the state before the first expression: an empty string, an
                // empty parsed expression and no Level in the cell's text.
                Assert.Equal("", calc.ExpressionString);
                Assert.True(calc.Expression.IsEmpty());
                Assert.DoesNotContain(fce.Cells[1, 1].InsideText, t => t.Text.Contains("Level"));
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void OffsetDataItems_PutsTheItemTwoFurtherOnInTheCalc_AndUndoPutsTheFirstBack()
        {
            List<string> messages = RunUI(() =>
            {
                // One Calc refers to Level1 by OID; offsetting Number items by 2 over the range
                // Level1 to Level1 must rewrite it to refer to Level3.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                CBlockBase calc = fce.Cells[1, 1].Block;
                // Three Number items, Level1 to Level3. The expected result rests on them having
                // consecutive logical indexes, so Level1's index plus 2 is Level3's.
                CDataItem[] levels = Enumerable.Range(1, 3).Select(i => NewDataItem(_project.DataWorks, DataItemType.Number, "Level" + i)).ToArray();
                // Expressions refer to an item as $ followed by its OID in hex; the string is
                // parsed right away so the block's expression matches it.
                calc.ExpressionString = "$" + levels[0].OID.HexValue + " = 1";
                calc.ParseExpressionString();
                Select(fce, 1, 1);
                // The offset prompt is matched as a plain Form. First and last are both Level1's
                // logical index, so only that item is offset.
                AnswerNext<Form>(prompt =>
                {
                    Choose((ComboBox)Find(prompt, "cboType"), "Number");
                    SetText(prompt, "txtFirst", levels[0].LogicalIndex.ToString());
                    SetText(prompt, "txtLast", levels[0].LogicalIndex.ToString());
                    SetText(prompt, "txtOffset", "2");
                    PressButton(prompt, "OK");
                });
                Menu(fce, "mnuEditOffsetDataItems_Click");
                // With an offset of 2 the reference moves from Level1 to Level3; the rest of the
                // expression stays as it was.
                Assert.Equal("$" + levels[2].OID.HexValue + " = 1", fce.Cells[1, 1].Block.ExpressionString);

                // One undo puts back the reference to Level1.
                Menu(fce, "mnuEditUnDo_Click");
                Assert.Equal("$" + levels[0].OID.HexValue + " = 1", fce.Cells[1, 1].Block.ExpressionString);
            });
            Assert.Empty(messages);
        }

        #endregion

        #region Find, chart properties and print

        [Fact]
        public void FindDataItem_SelectsTheBlockThatUsesTheItem()
        {
            List<string> messages = RunUI(() =>
            {
                // The Calc is put at row 6, column 2 so the search must find it away from the
                // start block.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 6, 2);
                CBlockBase calc = fce.Cells[6, 2].Block;
                CDataItem level = _project.DataWorks.CreateNewDataItem(DataItemType.Number);
                level.Tagname = "Level";
                _project.DataWorks.AddDataItem(level);
                calc.ExpressionString = "$" + level.OID.HexValue + " = 1";
                calc.ParseExpressionString();
                // The Find prompt has a single TextBox, which takes the tag name.
                AnswerNext<Form>(prompt => { AllControls(prompt).OfType<TextBox>().Single().Text = "Level"; PressButton(prompt, "OK"); });
                Menu(fce, "mnuEditFindDataItem_Click");
                // The selection must be exactly the Calc that uses the item, compared as a
                // sequence of OIDs.
                Assert.Equal(new[] { calc.OID }, fce.SelectedBlocks);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void NewChart_IsSavedUnderTheNameTyped_AndChartPropertiesAndOpenByGroupApply()
        {
            List<string> messages = RunUI(() =>
            {
                // A new chart has no name yet, so Save asks for one through the rename dialog
                // before writing.
                FrmFlowChartEditor fce = NewChart();
                AnswerNext<DlgRenameChart>(dialog => { Find(dialog, "txtName").Text = "Pumps"; PressButton(dialog, "OK"); });
                Menu(fce, "mnuFileSave_Click");
                Assert.Equal("Pumps", fce.Flowchart.Name);
                // The file name is the typed name with .fch added, and the editor window's caption
                // follows the name.
                Assert.Equal("Pumps.fch", fce.Flowchart.FileName);
                Assert.Equal("Pumps", fce.Text);

                // Chart properties apply to the chart; its new width reaches the editor's grid.
                AnswerNext<LANTALOR.Net.FlowView.Dialogs.DlgChartProperties>(dialog => { ((NumericUpDown)Find(dialog, "updnColumns")).Value = 8; PressButton(dialog, "OK"); });
                // FileChartProperties is a private handler of FrmFlowView, so it is reached
                // through Invoke on the FlowView window.
                Invoke(_flowView, "FileChartProperties");
                // 8 columns set in the dialog must reach the editor's grid.
                Assert.Equal(8, fce.FlowChartContainer.NumberOfCols);

                // A subchart created in the project and not opened, so the open dialog has to list
                // it.
                CFlowchart subchart = _project.FlowWorks.NewChart(FCKind.Subchart);
                AnswerNext<DlgOpenFlowchart>(dialog =>
                {
                    TreeView tree = AllControls(dialog).OfType<TreeView>().Single();
                    // In the open dialog's tree, the root's children are groups and each group's
                    // children are charts. The chart is picked by name from any group.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).First(n => n.Text == subchart.Name);
                    PressButton(dialog, "OK");
                });
                Invoke(_flowView, "FileOpen");
                // Opening the subchart adds an editor session for it next to the one already open.
                Assert.Contains(_flowView.FCESessions, editor => editor.Flowchart == subchart);
            });
            Assert.Empty(messages);
        }

        /// <summary>Needs the CUPS PDF printer of stubs/printer/start.sh (the default printer).</summary>
        [Fact]
        public void PrintPreview_ShowsThePagesOfThePrintSetup_AndPrintWritesAPdfFile()
        {
            // cups-pdf writes to ~/PDF of the user who prints (Out in /etc/cups/cups-pdf.conf).
            string pdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Files already in the folder before the run, so only a PDF written by this test is
            // counted.
            var before = Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder) : new string[0];
            // Filled inside the UI lambda and checked after RunUI returns.
            int setupPages = 0, previewPages = 0;
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                AnswerNext<DlgPrintSetup>(dialog =>
                {
                    // Pages across times pages down in the setup; the preview must show this many.
                    setupPages = int.Parse(Find(dialog, "txtPagesWide").Text) * int.Parse(Find(dialog, "txtPagesHigh").Text);
                    // Preview opens DlgFlowChartPrint, which the next queued answer handles.
                    PressButton(dialog, "Preview");
                });
                AnswerNext<DlgFlowChartPrint>(dialog =>
                {
                    PrintPreviewControl preview = AllControls(dialog).OfType<PrintPreviewControl>().Single();
                    // PrintPreviewControl keeps its pages in a private PreviewPageInfo array,
                    // found by field type because its name is not used here.
                    FieldInfo pagesField = typeof(PrintPreviewControl).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .First(fi => fi.FieldType == typeof(System.Drawing.Printing.PreviewPageInfo[]));
                    // The control renders its pages on its first paint.
                    for (int i = 0; i < 50 && pagesField.GetValue(preview) == null; i++) { Application.DoEvents(); Thread.Sleep(100); }
                    // Polling waits at most 50 times 100 ms, 5 seconds; if the field is still null
                    // here, the cast fails and the test stops.
                    previewPages = ((Array)pagesField.GetValue(preview)).Length;
                    dialog.Close();
                });
                // The first Print menu call takes the preview path and the second, answered with
                // the Print button, prints.
                Menu(fce, "mnuFilePrint_Click");
                AnswerNext<DlgPrintSetup>(dialog => PressButton(dialog, "Print"));
                Menu(fce, "mnuFilePrint_Click");
            });
            Assert.Empty(messages);
            // The default setup must span more than one page; otherwise a one-page preview would
            // match by chance.
            Assert.True(setupPages > 1);
            Assert.Equal(setupPages, previewPages);
            string[] written = new string[0];
            // The print spooler writes the file after the call returns, so the folder is polled 60
            // times at 500 ms, up to 30 seconds.
            for (int i = 0; i < 60 && written.Length == 0; i++)
            {
                Thread.Sleep(500);
                written = Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder, "*.pdf").Except(before).ToArray() : written;
            }
            string pdf = Assert.Single(written);
            // A PDF file starts with the %PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
            // The file is removed so later runs start with the same folder contents.
            File.Delete(pdf);
        }

        /// <summary>Needs a printer (stubs/printer/start.sh). The print setup's Fit To or Zoom clicked while already checked.</summary>
        [Fact]
        public void PrintSetup_FitToOrZoomClickedWhileChecked_KeepsTheModeAndTheZoom()
        {
            // App's user preferences object is shared with the product, which may set a different
            // prefix, so the prefix is set again before each write here.
            Preferences user = App.Preferences[PrefType.User];
            user.Prefix = "LantaLor.Print";
            // The stored Mode and Zoom are kept so the finally block can write them back after the
            // test.
            string savedMode = user.Item("Mode"), savedZoom = user.Item("Zoom");
            var seen = new List<string>();
            List<string> messages;
            try
            {
                messages = RunUI(() =>
                {
                    // Each case stores a mode and a zoom of 75%, opens the setup dialog, and
                    // clicks the radio button that is already checked for that mode.
                    FrmFlowChartEditor fce = NewChart();
                    // Opened as last left: in fit mode (the zoom combo cleared), then in zoom mode.
                    foreach (var (mode, clicked) in new[] { ("RandC", "rbFit"), ("Zoom", "rbZoom") })
                    {
                        user.Prefix = "LantaLor.Print";
                        user.UpdateDataElement("Mode", mode);
                        user.UpdateDataElement("Zoom", "75%");
                        // Opened as File > Print does, but not modally.
                        using (var dialog = new DlgPrintSetup())
                        {
                            // Setup takes the FlowView window and the editor, as File > Print
                            // passes them.
                            dialog.Setup(_flowView, fce);
                            dialog.Show();
                            // Lets the dialog load its stored preferences and show before any
                            // button is clicked.
                            Application.DoEvents();
                            try
                            {
                                // A click checks the button before its Click handler runs.
                                Field<RadioButton>(dialog, clicked).PerformClick();
                                // Records the mode, the masked zoom and the zoom combo's selected
                                // item, joined by single spaces; an empty value leaves two spaces
                                // side by side.
                                seen.Add(Field<object>(dialog, "_mode") + " " + Field<string>(dialog, "_maskedZoom") + " " + Field<ComboBox>(dialog, "cboZoom").SelectedItem);
                                // Switching over and back keeps the zoom.
                                Field<RadioButton>(dialog, "rbFit").PerformClick();
                                Field<RadioButton>(dialog, "rbZoom").PerformClick();
                                // After switching to fit and back to zoom, the record holds the
                                // mode and the combo's item.
                                seen.Add(Field<object>(dialog, "_mode") + " " + Field<ComboBox>(dialog, "cboZoom").SelectedItem);
                            }
                            catch (Exception e) { seen.Add(e.GetType().Name); }
                        }
                    }
                });
            }
            finally
            {
                // The user's stored print mode and zoom are written back even when the run fails.
                user.Prefix = "LantaLor.Print";
                user.UpdateDataElement("Mode", savedMode);
                user.UpdateDataElement("Zoom", savedZoom);
            }
            // For fit mode: mode RandC, masked zoom 75% and the combo empty; after switching back,
            // Zoom with 75%. For zoom mode: an empty masked zoom with 75% in the combo, then Zoom
            // with 75% again.
            Assert.Equal(new[] { "RandC 75% ", "Zoom 75%", "Zoom  75%", "Zoom 75%" }, seen);
            Assert.Empty(messages);
        }

        #endregion

        #region FlowView as the IDE drives it

        [Fact]
        public void NewChart_TwoBlocksDroppedIntoTheirCellsAndConnected_CalcEditedInItsDialog_SavedClosedAndReopened()
        {
            List<string> messages = RunUI(() =>
            {
                // Goes through the whole cycle: the blocks are dropped and connected, the Calc is
                // edited, and the chart is saved, closed, reopened and read back from its cells.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                Drop(fce, BlockType.Decision, 3, 1);
                Assert.Equal(BlockType.Calc, fce.Cells[1, 1].Block.Type);
                Assert.Equal(BlockType.Decision, fce.Cells[3, 1].Block.Type);
                // The cell at the block's own address is its root cell.
                Assert.True(fce.Cells[1, 1].IsRootCell);
                // The cell holds the block's inside text, laid out in lines.
                Assert.NotEmpty(fce.Cells[1, 1].InsideText);
                // Whitespace is removed from both sides, so the comparison ignores where the
                // layout broke the block's text into lines.
                Assert.Equal(Squeeze(fce.Cells[1, 1].Block.InsideStrings), Squeeze(fce.Cells[1, 1].InsideText.Select(t => t.Text)));
                Connect(fce, 1, 1, 3, 1);

                CDataItem level = _project.DataWorks.CreateNewDataItem(DataItemType.Number);
                level.Tagname = "Level";
                _project.DataWorks.AddDataItem(level);
                string expression = "Level = Level + 1";
                AnswerNext<DlgExpressionBlock>(dialog => { Find(dialog, "txtExpression").Text = expression; PressButton(dialog, "OK"); });
                Select(fce, 1, 1);
                Invoke(fce, "Block_Edit", EditDialogTab.expression);
                // Editing the Calc marks the chart as changed.
                Assert.True(_flowView.DoChartsNeedSaving());

                // The OID is kept so the chart can be reopened after its editor is closed.
                COID chart = fce.Flowchart.OID;
                _flowView.SaveModifiedCharts();
                Assert.False(_flowView.DoChartsNeedSaving());
                _flowView.CloseChart(chart);
                Assert.Empty(_flowView.FCESessions);

                // Reopening reads the chart back from the project, so the blocks, the connection
                // and the connector checked below come from what was saved.
                _flowView.OpenChart(chart, ChartOptions.Slow, ChartVisibility.Visible);
                fce = _flowView.FCESessions.Single();
                CBlockBase calc = fce.Cells[1, 1].Block, decision = fce.Cells[3, 1].Block;
                Assert.Equal(BlockType.Calc, calc.Type);
                Assert.Equal(BlockType.Decision, decision.Type);
                Assert.Same(decision, calc.Connections.OutConnection.DestBlock);
                Assert.Single(fce.FCEConnectors);
                // The new chart's start block stays at A1.
                Assert.Equal(BlockType.Enable, fce.Cells[0, 0].Block.Type);
                // The expression names the item by its OID; the block shows its tag name.
                Assert.Equal("$" + level.OID.HexValue + " = $" + level.OID.HexValue + " + 1", calc.ExpressionString);
                Assert.Contains(fce.Cells[1, 1].InsideText, t => t.Text.Contains("Level"));

                // A first line taller than the block, which cannot grow, shows as the "more" marker.
                AnswerNext<DlgExpressionBlock>(dialog => { Find(dialog, "txtExpression").Text = expression + string.Concat(Enumerable.Repeat(" + 1", 400)); PressButton(dialog, "OK"); });
                Select(fce, 1, 1);
                Invoke(fce, "Block_Edit", EditDialogTab.expression);
                // Only the marker line is left in the cell's text.
                Assert.Equal(FlowChart_Resources.BlockText_More, fce.Cells[1, 1].InsideText.Single().Text);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void DestinationSetOnThePropertiesTab_IsDrawnAsAConnection_AndBlankingItRemovesIt()
        {
            List<string> messages = RunUI(() =>
            {
                // Wait blocks at row 1, column 1 and row 4, column 2. Destinations are set by
                // block number on the Properties tab rather than drawn with the mouse.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Wait, 1, 1);
                Drop(fce, BlockType.Wait, 4, 2);
                // The out connection is kept from before the edits, so the asserts also show that
                // the editor changes this same object.
                CBlockBase wait = fce.Cells[1, 1].Block, next = fce.Cells[4, 2].Block;
                Connection outConnection = wait.Connections.OutConnection;

                // The destination is the Wait's block number as text, the same way a user types
                // it.
                EditDestination(fce, next.Number.ToString());
                Assert.Same(next, outConnection.DestBlock);
                Assert.Equal(Anchor.BlockTop, outConnection.DestAnchor);
                FCEConnector connector = fce.FCEConnectors.Values.Single(c => c.StartCellAddress == new BlockAddress(1, 1));
                Assert.Equal(new BlockAddress(4, 2), connector.EndCellAddress);
                Assert.True(connector.Validate());

                // An empty destination clears the connection.
                EditDestination(fce, "");
                Assert.Null(outConnection.DestBlock);
                // With the destination gone, the anchor goes back to None and the connector
                // leaving the first Wait is removed.
                Assert.Equal(Anchor.None, outConnection.DestAnchor);
                Assert.DoesNotContain(fce.FCEConnectors.Values, c => c.StartCellAddress == new BlockAddress(1, 1));
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void SqlBlock_NewAndConfiguredInItsDialog_TheProjectBuilds()
        {
            List<string> messages = RunUI(() =>
            {
                // Shows that an SQL block built before and after it is configured does not stop
                // the project build, and that a pasted copy carries the configuration.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.SQL, 1, 1);
                // As Project > Build does: the changed charts are saved, then the project built.
                _flowView.SaveModifiedCharts();
                // The build runs before the block is configured, so an SQL block as dropped must
                // not stop it.
                _project.Build();
                CDataItem busy = NewDataItem(_project.DataWorks, DataItemType.Flag, "Busy");
                CDataItem result = NewDataItem(_project.DataWorks, DataItemType.Number, "Result");
                CDataItem reply = NewDataItem(_project.DataWorks, DataItemType.String, "Reply");
                AnswerNext<DlgSQLBlock>(dialog =>
                {
                    // Each entry gets its data item through its lookup callback, as a pick in the
                    // lookup would set it.
                    Field<DataItemEntry>(dialog, "diEntryInProcessFlag").DataItemLookup_Callback(null, busy);
                    Field<DataItemEntry>(dialog, "diEntryResultNumber").DataItemLookup_Callback(null, result);
                    Field<DataItemEntry>(dialog, "diEntryResultString").DataItemLookup_Callback(null, reply);
                    // OK asks whether to save a query without a database: a timer of its own
                    // answers Yes.
                    using (var yes = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        // The timer stops before pressing Yes so the question is not answered
                        // twice.
                        yes.Tick += (s, e) => Application.OpenForms.OfType<ShowValidationMessage>().ToList().ForEach(w => { yes.Stop(); PressButton(w, "Yes"); });
                        yes.Start();
                        PressButton(dialog, "OK");
                    }
                });
                Select(fce, 1, 1);
                Invoke(fce, "Block_Edit", EditDialogTab.expression);
                // A pasted copy keeps the block's query.
                Menu(fce, "mnuEditCopy_Click");
                Menu(fce, "mnuEditPaste_Click");
                Click(fce, 5, 0, 150, 150);
                // AuxInfo holds the configuration, and the pasted block must match the source.
                Assert.Equal(fce.Cells[1, 1].Block.AuxInfo, fce.Cells[5, 0].Block.AuxInfo);
                _flowView.SaveModifiedCharts();
                // Built again with the configured block and its copy in the saved chart.
                _project.Build();
            });
            Assert.Empty(messages);
        }

        /// <summary>File > Preferences: the changes taken by OK are saved to the project's preference file and the open chart takes them.</summary>
        [Fact]
        public void Preferences_ChangedInTheDialog_AreSavedForTheProject_AndTheOpenChartTakesThem()
        {
            // The opposite of the editor's current grid-line setting, so the change can be seen;
            // it is also read after RunUI returns.
            bool gridLines = false;
            List<string> messages = RunUI(() =>
            {
                FrmFlowChartEditor fce = NewChart();
                gridLines = !Field<bool>(fce, "_gridLinesVisible");
                AnswerNext<DlgPreferences>(dialog =>
                {
                    Field<CheckBox>(dialog, "chkGridLines").Checked = gridLines;
                    // The new default column count, checked later in the saved file.
                    Field<NumericUpDown>(dialog, "spinColumns").Value = 12;
                    // OK asks where the changes go: a timer of its own takes the choice offered,
                    // this project.
                    using (var save = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        save.Tick += (s, e) => Application.OpenForms.OfType<DlgPreferencesSave>().ToList().ForEach(w => { save.Stop(); PressButton(w, "OK"); });
                        save.Start();
                        PressButton(dialog, "OK");
                    }
                });
                // Found by Name on the FlowView menu strip and then by caption, including the &
                // that marks the access key; PerformClick runs the real menu path.
                _flowView.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Name == "mnuFile")
                    .DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == "Pr&eferences...").PerformClick();
                // The open editor takes the new grid-line setting without being reopened.
                Assert.Equal(gridLines, Field<bool>(fce, "_gridLinesVisible"));
            });
            Assert.Empty(messages);
            // A separate Preferences object reads the project's preference file from disk, so the
            // check sees what was written and not what is still in memory.
            var saved = new Preferences(App.Preferences, "saved");
            saved.Load(Path.Combine(_root, "Plant"), "Plant" + App.ProjectPreferencesSuffix, false);
            saved.Prefix = "LantaLor.FlowChart";
            // Booleans are stored as 1 or 0.
            Assert.Equal(gridLines ? "1" : "0", saved.Item("GridLines"));
            Assert.Equal("12", saved.Item("DefaultNumberOfColumns"));
        }

        [Fact]
        public void BlockMagnifier_ShowsTheBlockUnderTheCursor()
        {
            List<string> messages = RunUI(() =>
            {
                // The magnifier follows the pointer: it shows over a block and hides over an empty
                // cell.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Calc, 1, 1);
                // The menu item turns the magnifier on; its form belongs to the FlowView window.
                Field<ToolStripMenuItem>(fce, "mnuViewBlockMagnifier").PerformClick();
                FrmBlockMagnifier magnifier = _flowView.BlockMagnifierForm;

                Move(fce, 1, 1, 150, 150);
                Assert.True(magnifier.Visible);
                // The block is drawn over the magnifier's plain background.
                System.Drawing.Bitmap bitmap = magnifier.BlockBitmap;
                // Scans every pixel through a flat index: for a bitmap 100 wide, i = 250 is x =
                // 50, y = 2. At least one pixel must differ from the plain LemonChiffon
                // background, so something was drawn.
                Assert.Contains(Enumerable.Range(0, bitmap.Width * bitmap.Height), i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() != System.Drawing.Color.LemonChiffon.ToArgb());

                // Cell row 3, column 3 is empty, so the magnifier hides.
                Move(fce, 3, 3, 150, 150);
                Assert.False(magnifier.Visible);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void RunAndMoveBlocksNeverConfigured_TheProjectBuilds_AndFindDataItemRuns()
        {
            List<string> messages = RunUI(() =>
            {
                // Run-program and Move blocks are left as dropped, so the build and the data item
                // search must both cope with blocks that have no settings.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.RunPgm, 1, 1);
                Drop(fce, BlockType.Move, 2, 1);
                NewDataItem(_project.DataWorks, DataItemType.Number, "Level");
                // As Project > Build does: the changed charts are saved, then the project built.
                _flowView.SaveModifiedCharts();
                _project.Build();
                AnswerNext<Form>(prompt => { AllControls(prompt).OfType<TextBox>().Single().Text = "Level"; PressButton(prompt, "OK"); });
                Menu(fce, "mnuEditFindDataItem_Click");
                // The search finds no use of Level and reports it in FlowView's status bar, not in
                // a message box.
                Assert.StartsWith("Level is not used", Field<ToolStripStatusLabel>(_flowView, "_statusLabel").Text);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void MoveOfABlockWithALine_UndoAndRedo_KeepTheLinesAnchors()
        {
            List<string> messages = RunUI(() =>
            {
                // The Decision's right-side exit is joined to the top of the Motion; the Decision
                // is then moved up a row and the move is undone and redone.
                FrmFlowChartEditor fce = NewChart();
                Drop(fce, BlockType.Decision, 2, 1);
                Drop(fce, BlockType.Motion, 2, 2);
                // The Decision's N exit, on its right, to the Motion's top.
                Click(fce, 2, 1, 250, 150);
                Click(fce, 2, 2, 150, 50);
                Select(fce, 2, 1);
                MoveSelection(fce, 2, 1, 1, 1);
                // The anchor is read right after the move, before any undo, as the value the redo
                // must give back.
                Anchor moved = fce.Cells[1, 1].Block.Connections.FindConnection(ConnectionType.No).DestAnchor;

                Menu(fce, "mnuEditUnDo_Click");
                Menu(fce, "mnuEditReDo_Click");
                Connection no = fce.Cells[1, 1].Block.Connections.FindConnection(ConnectionType.No);
                FCEConnector connector = fce.FCEConnectors.Values.Single(c => c.StartCellAddress == new BlockAddress(1, 1));
                Assert.Equal(Anchor.BlockTop, moved);
                // The anchor is the same after the move and after an undo followed by a redo, both
                // on the block's connection and at the end of its connector.
                Assert.Equal(moved, no.DestAnchor);
                Assert.Equal(no.DestAnchor, connector.LastSegmentPoint.Anchor);
                Assert.True(connector.Validate());
            });
            Assert.Empty(messages);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A new project, FlowView opened on it as the Project Center opens it, and a new standard
        /// chart opened in FlowView as the Project Center's New Chart does.
        /// </summary>
        private FrmFlowChartEditor NewChart()
        {
            // Each call makes a new project called Plant under _root and stores it in _project, so
            // each test starts from an empty project.
            _project = OpenNewProject(_root, "Plant");
            // The window is opened with a single empty string for its arguments and null as its
            // last argument.
            _flowView = new FrmFlowView(_project, new[] { "" }, null);
            // Initialize, StartUp and Show are called in this order before any chart is opened.
            _flowView.Initialize();
            _flowView.StartUp();
            _flowView.Show();
            CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Standard);
            // The new standard chart is opened with ChartOptions.New, so it is the only editor
            // session.
            _flowView.OpenChart(chart.OID, ChartOptions.New, ChartVisibility.Visible);
            FrmFlowChartEditor fce = _flowView.FCESessions.Single();
            // Lets pending layout and paint messages run so the grid has its size before the first
            // mouse event.
            Application.DoEvents();
            return fce;
        }

        private static System.Drawing.Point Pixel(FrmFlowChartEditor fce, int row, int col, int dx, int dy)
        {
            // Cell row and column, minus the scroll position, times the cell size, plus the
            // offset, then scaled by the zoom and rounded up. For a cell width w, column 4
            // scrolled by 1 column, dx 50 and zoom 0.5: x = ceil((3w + 50) * 0.5).
            var zoom = fce.FlowChartContainer.Zoom;
            float x = (col - fce.FlowChartContainer.HorizontalScrollBar.ColumnValue) * DrawingMetrics.CellSize.Width + dx;
            float y = (row - fce.FlowChartContainer.VerticalScrollBar.RowValue) * DrawingMetrics.CellSize.Height + dy;
            return new System.Drawing.Point((int)Math.Ceiling(x * zoom.sx), (int)Math.Ceiling(y * zoom.sy));
        }

        /// <summary>
        /// The button is passed on so a move made during a drag carries the held left button.
        /// </summary>
        private static void Move(FrmFlowChartEditor fce, int row, int col, int dx, int dy, MouseButtons button = MouseButtons.None)
        {
            var p = Pixel(fce, row, col, dx, dy);
            // The editor ignores a move to the point it last saw, so the pointer first passes the
            // pixel beside it.
            Invoke(fce, "Mouse_Move", null, new MouseEventArgs(button, 0, p.X - 1, p.Y, 0));
            Invoke(fce, "Mouse_Move", null, new MouseEventArgs(button, 0, p.X, p.Y, 0));
        }

        private static void Click(FrmFlowChartEditor fce, int row, int col, int dx, int dy, MouseButtons button = MouseButtons.Left)
        {
            // The pointer is moved there first so the editor's hover state, including its anchor,
            // matches the click point before Mouse_Click runs.
            Move(fce, row, col, dx, dy);
            var p = Pixel(fce, row, col, dx, dy);
            Invoke(fce, "Mouse_Click", null, new MouseEventArgs(button, 1, p.X, p.Y, 0));
            Application.DoEvents();
        }

        private static Anchor MouseAnchor(FrmFlowChartEditor fce, int row, int col, int dx, int dy)
        {
            // The editor works out the anchor while handling the move; it is read from the private
            // _mouse field of FrmLogicEditorBase and its public Anchor field.
            Move(fce, row, col, dx, dy);
            object mouse = typeof(FrmLogicEditorBase).GetField("_mouse", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fce);
            return (Anchor)mouse.GetType().GetField("Anchor").GetValue(mouse);
        }

        /// <summary>Picks the block kind on the block toolbar and clicks the cell.</summary>
        private static void Drop(FrmFlowChartEditor fce, BlockType kind, int row, int col)
        {
            // The toolbar call picks the block kind; a click at 150,150, inside the block as
            // placed, drops it.
            fce.BlockToolBar_Click(kind);
            Click(fce, row, col, 150, 150);
        }

        /// <summary>Clicks the source block's bottom exit, then the destination block's top.</summary>
        private static void Connect(FrmFlowChartEditor fce, int fromRow, int fromCol, int toRow, int toCol)
        {
            // The offsets are the ones MouseAnchor maps to BlockBottom and BlockTop.
            Click(fce, fromRow, fromCol, 150, 250);
            Click(fce, toRow, toCol, 150, 50);
        }

        /// <summary>Types the destination into the Properties tab of the Wait block at B1 and presses OK.</summary>
        private static void EditDestination(FrmFlowChartEditor fce, string destination)
        {
            // The dialog is answered on the Properties tab; the editor opens it for the block at
            // row 1, column 1 through Select and Block_Edit.
            AnswerNext<DlgWaitBlock>(dialog =>
            {
                PropertiesControl properties = AllControls(dialog).OfType<PropertiesControl>().Single();
                TextBox box = Field<TextBox>(properties, "textYesBlockNumber");
                box.Text = destination;
                // Setting Text does not raise Leave, so the handler that reads the typed
                // destination is called by hand before OK.
                Invoke(properties, "DestinationBlockNumber_Leave", box, EventArgs.Empty);
                PressButton(dialog, "OK");
            });
            Select(fce, 1, 1);
            Invoke(fce, "Block_Edit", EditDialogTab.properties);
        }

        private static void Select(FrmFlowChartEditor fce, int row, int col)
        {
            // A press and release at the block's centre with no move between them selects it
            // without dragging.
            Move(fce, row, col, 150, 150);
            var p = Pixel(fce, row, col, 150, 150);
            Invoke(fce, "Mouse_Down", null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Invoke(fce, "Mouse_Up", null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        /// <summary>Drags the selected block from one cell to another with the left button.</summary>
        private static void MoveSelection(FrmFlowChartEditor fce, int fromRow, int fromCol, int toRow, int toCol)
        {
            // The press at the source and the release at the target are joined by a move with the
            // left button held, which the editor takes as a drag.
            Move(fce, fromRow, fromCol, 150, 150);
            var from = Pixel(fce, fromRow, fromCol, 150, 150);
            Invoke(fce, "Mouse_Down", null, new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Move(fce, toRow, toCol, 150, 150, MouseButtons.Left);
            var to = Pixel(fce, toRow, toCol, 150, 150);
            Invoke(fce, "Mouse_Up", null, new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            // Lets the redraw and the undo recording that follow the drop finish before the test
            // reads the cells.
            Application.DoEvents();
        }

        private static void Menu(FrmFlowChartEditor fce, string handler)
        {
            // Menu handlers are called by name with a null sender and empty arguments, as a menu
            // click would run them, and pending messages are then run.
            Invoke(fce, handler, null, EventArgs.Empty);
            Application.DoEvents();
        }

        private static string Squeeze(IEnumerable<string> lines)
        {
            // Joins all lines and drops every whitespace character, so text broken into lines in
            // different places still compares equal.
            return new string(string.Concat(lines).Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        #endregion
    }
}
