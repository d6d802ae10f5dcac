/*
 * Runs the flow chart editor's block dialogs on a live Windows Forms loop and checks what they
 * write back into the block, the project or the saved preferences. Most tests call NewChart for a
 * fresh project and subchart, then make an unplaced block with NewBlock and open its dialog
 * modelessly with OpenDialog. They then set controls and call private handlers by name before
 * pressing buttons by caption. The UI work runs inside RunUI, and the test asserts on the list of
 * modal message texts it returns. The SQL tests first make sure a table exists in the MariaDB test
 * database, and the last tests build the project and read BuildInformation.
 */
using System.Windows.Forms;
using LANTALOR.Net.FlowView;
using LANTALOR.Net.FlowView.BlockDialogs;
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls;

namespace LANTALOR.Tests
{
    /// <summary>
    /// FlowView's block dialogs (part 002) on blocks of a project the product creates, under Xvfb.
    /// A modal window the dialogs open (a validation message) is closed by a timer on the UI thread
    /// and its text handed to the test.
    /// </summary>
    public class FlowViewDialogTests : TemporaryFolderTests
    {
        // The MariaDB that .ci/run starts on 127.0.0.1 holds this database and user.
        private const string MariaDb = "Data Source=127.0.0.1;Port=3306;User ID=lantalor;Password=lantalor;Initial Catalog=lantalor_test;";

        /// <summary>
        /// Only passes a name to the base class; _root, under which every project here is opened,
        /// is used as the base provides it.
        /// </summary>
        public FlowViewDialogTests() : base("flowview-dialog-tests")
        {
        }

        #region Block dialogs

        [Fact]
        public void BlockDialog_OfEachKind_OpensOnABlockOfItsKind_AndCancelCloses()
        {
            // RunUI returns the texts of every modal message closed while the lambda ran, so an
            // empty list means no dialog complained.
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                // Eleven kinds, one fresh block each, all on the same chart.
                foreach (BlockType kind in new[] { BlockType.Begin, BlockType.Call, BlockType.COM, BlockType.Compare, BlockType.Decision, BlockType.Motion,
                                                   BlockType.Move, BlockType.PID, BlockType.RunPgm, BlockType.SQL, BlockType.Wait })
                {
                    // Begin takes row 0 and the other kinds row 1, each with an empty expression,
                    // so every dialog opens on a block that has no settings yet.
                    CBlockBase block = NewBlock(chart, kind, kind == BlockType.Begin ? 0 : 1, "");
                    Assert.Equal(kind, block.Type);
                    // Disposing each dialog before the next kind opens keeps at most one block
                    // dialog alive at a time.
                    using (Form dialog = OpenDialog(block, EditDialogTab.expression))
                    {
                        // The kind's name is the failure text, so a dialog that did not show is
                        // named in the report.
                        Assert.True(dialog.Visible, kind.ToString());
                        PressButton(dialog, "Cancel");
                        Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
                    }
                }
            });
            // No kind's dialog showed a message, either on opening or on Cancel.
            Assert.Empty(messages);
        }

        [Fact]
        public void CompareDialog_OkKeepsAValidExpression_AndRefusesAnInvalidOneWithItsMessage()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                // Count and Limit are created after NewChart, on the project it has just made,
                // because NewChart replaces _project.
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CDataItem limit = NewDataItem(_project.DataWorks, DataItemType.Number, "Limit");
                // Expressions refer to data items by '$' followed by the hexadecimal form of the
                // item's OID, so this reads as Count compared with Limit.
                string expression = "= $" + count.OID.HexValue + " > $" + limit.OID.HexValue;
                CBlockBase valid = NewBlock(chart, BlockType.Compare, 1, expression);
                using (Form dialog = OpenDialog(valid, EditDialogTab.expression))
                {
                    PressButton(dialog, "OK");
                    // OK on a valid expression sets DialogResult.OK on the modeless form.
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The stored text is unchanged character for character after the dialog rebuilt
                // and saved it.
                Assert.Equal(expression, valid.ExpressionString);

                // An empty compare: OK shows its error and the dialog stays open.
                CBlockBase empty = NewBlock(chart, BlockType.Compare, 2, "");
                using (Form dialog = OpenDialog(empty, EditDialogTab.expression))
                {
                    PressButton(dialog, "OK");
                    // Checking only that the result is not OK allows for a refused OK leaving
                    // DialogResult at None.
                    Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                    Assert.True(dialog.Visible);
                }
                // The refused OK wrote nothing into the block.
                Assert.Equal("", empty.ExpressionString);
            });
            // The refused OK showed the block's validation message, titled with the block's name.
            Assert.Single(messages);
            // The message must begin with the title looked up for Compare, followed by a colon.
            Assert.StartsWith(k.BlockTitle[BlockType.Compare] + ":", messages[0]);
            // The expected text is the empty-compare resource used as a format string and filled
            // with 1.
            Assert.Contains(string.Format(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_COMPARE_Empty, 1), messages[0]);
        }

        [Fact]
        public void CompareDialog_AByteConstantTypedAsDecimalHexOrCharacter_KeepsItsValue()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem code = NewDataItem(_project.DataWorks, DataItemType.Byte, "Code");
                // Each pair holds what is typed into the second entry and the text expected back;
                // the two are equal in every case, so no form is rewritten into another.
                foreach (var (text, written) in new[] { ("66", "66"), ("0x42", "0x42"), ("'C'", "'C'") })
                {
                    // A fresh block on each pass, with a quoted character as the second operand,
                    // so the typed value replaces an existing constant.
                    CBlockBase compare = NewBlock(chart, BlockType.Compare, 1, "= $" + code.OID.HexValue + " > 'A'");
                    using (Form dialog = OpenDialog(compare, EditDialogTab.expression))
                    {
                        // The text goes into the entry's inner text box and Return goes through
                        // its key handler, the same steps TypeName takes, here on an entry reached
                        // through the dialog.
                        SetText(Field<DataItemEntry>(dialog, "ItemEntry2"), "_dataEntryTextBox", text);
                        Invoke(Field<DataItemEntry>(dialog, "ItemEntry2"), "DataEntry_KeyDown", null, new KeyEventArgs(Keys.Return));
                        PressButton(dialog, "OK");
                        // Each typed form must be accepted, or the expression assert below would
                        // read the old constant.
                        Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    }
                    // The byte is written as it was typed: decimal, hex or the quoted character.
                    Assert.Equal("= $" + code.OID.HexValue + " > " + written, compare.ExpressionString);
                }
            });
            // None of the three forms drew a message.
            Assert.Empty(messages);
        }

        [Fact]
        public void CompareDialog_EscapeThenLeavingTheEntry_KeepsTheItemItShows()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CDataItem limit = NewDataItem(_project.DataWorks, DataItemType.Number, "Limit");
                string expression = "= $" + count.OID.HexValue + " > $" + limit.OID.HexValue;
                CBlockBase compare = NewBlock(chart, BlockType.Compare, 1, expression);
                using (Form dialog = OpenDialog(compare, EditDialogTab.expression))
                {
                    // ItemEntry1 is the entry that shows the left operand, Count.
                    DataItemEntry entry = Field<DataItemEntry>(dialog, "ItemEntry1");
                    // The handlers run directly with a null sender, in the order Escape and then
                    // leaving the control would raise them.
                    Invoke(entry, "DataEntry_KeyDown", null, new KeyEventArgs(Keys.Escape));
                    Invoke(entry, "DataEntry_Leave", null, EventArgs.Empty);
                    // After both, the text still shows the tagname.
                    Assert.Equal("Count", entry.GetText());
                    // The reference must still be the same Count instance, checked by identity
                    // rather than by name.
                    Assert.Same(count, ((CDataItemRef)entry.ItemRef).DataItem);
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The expression saved on OK is the one the block started with.
                Assert.Equal(expression, compare.ExpressionString);

                // With the reference cleared, a double-click in the index shown browses, a key in
                // the field part is refused, the index and field menus do nothing, and an index or
                // field confirmed in a pop-up opened before the Escape sets nothing.
                CDataItem levels = NewArrayDataItem(_project.DataWorks, DataItemType.Number, "Levels", 4);
                // Levels is an array of 4, so the entry has an index part; T1 is a Timer, so it
                // has a field part.
                CDataItem timer = NewDataItem(_project.DataWorks, DataItemType.Timer, "T1");
                // A plain form hosts a standalone entry with both the index and the field display
                // on, and is shown so its handlers run on a live control.
                using (var form = new Form())
                {
                    var entry = new DataItemEntry { ShowArrayIndex = true, ShowField = true };
                    form.Controls.Add(entry);
                    form.Show();
                    // The entry is set up on Levels so that the first Escape has a reference to
                    // clear.
                    entry.Setup(new CDataItemRef(levels), DataEntryType.TagOrDI | DataEntryType.Browse, 0);
                    Invoke(entry, "DataEntry_KeyDown", null, new KeyEventArgs(Keys.Escape));
                    // The caret goes just after the bracket ('Levels['.Length is 7), so the clicks
                    // that follow fall in the index part.
                    Field<TextBox>(entry, "_dataEntryTextBox").SelectionStart = "Levels[".Length;
                    // A click and then a double-click there; the double-click browses, so exactly
                    // one DataItemLookup must be open, and it is closed at once so it cannot be
                    // found again later.
                    Invoke(entry, "DataEntry_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Invoke(entry, "DataEntry_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                    Application.OpenForms.OfType<DataItemLookup>().Single().Close();
                    // With no reference, this index menu click must open nothing; the Single()
                    // below would throw if a second IndexEntry were open.
                    Invoke(entry, "ArrayIndexMenu_Click", null, EventArgs.Empty);
                    // The reference is set up again, so this menu click does open an IndexEntry,
                    // and Escape clears the reference while that pop-up is still open.
                    entry.Setup(new CDataItemRef(levels), DataEntryType.TagOrDI | DataEntryType.Browse, 0);
                    Invoke(entry, "ArrayIndexMenu_Click", null, EventArgs.Empty);
                    Invoke(entry, "DataEntry_KeyDown", null, new KeyEventArgs(Keys.Escape));
                    Form index = Application.OpenForms.OfType<IndexEntry>().Single();
                    // Index 1 is typed in the pop-up and confirmed with Return.
                    Field<TextBox>(index, "_indexTextBox").Text = "1";
                    Invoke(index, "IndexText_KeyDown", null, new KeyEventArgs(Keys.Return));
                    // The pop-up opened before the Escape set no reference.
                    Assert.Null(entry.ItemRef);
                    // Set up on the timer, the entry shows the tagname with its Done field.
                    entry.Setup(new CDataItemRef(timer), DataEntryType.TagOrDI | DataEntryType.Browse, 0);
                    Assert.Equal("T1.Done", entry.GetText());
                    // This field menu click comes while the reference is set, so it opens the
                    // field list that is confirmed after the Escape.
                    Invoke(entry, "FieldMenu_Click", null, EventArgs.Empty);
                    Invoke(entry, "DataEntry_KeyDown", null, new KeyEventArgs(Keys.Escape));
                    // 'P' typed at the end of the text, in the field part, is refused once the
                    // reference is gone.
                    Assert.False(KeyTaken(entry, 'P'));
                    // Now without a reference, this click opens no second list, which Single()
                    // below relies on.
                    Invoke(entry, "FieldMenu_Click", null, EventArgs.Empty);
                    // Found by type name; exactly one such form must be open.
                    Form fields = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "SelectFieldForm");
                    // The second field in the list is picked and confirmed with Return, and it
                    // sets nothing either.
                    Field<ListBox>(fields, "listFields").SelectedIndex = 1;
                    Invoke(fields, "SelectField_KeyDown", null, new KeyEventArgs(Keys.Return));
                    Assert.Null(entry.ItemRef);
                }
            });
            // None of these steps showed a message.
            Assert.Empty(messages);
        }

        [Fact]
        public void DataItemEntry_TakingANumberOrAnItem_TakesATypedTagnameOrNumber()
        {
            List<string> messages = RunUI(() =>
            {
                // The chart itself is unused; the call is made for the fresh project and the
                // entry's data works reference that NewChart sets.
                NewChart();
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                using (var form = new Form())
                {
                    var entry = new DataItemEntry();
                    form.Controls.Add(entry);
                    form.Show();
                    // The entry takes a Number item, an integer constant or a tagname, and can
                    // browse.
                    entry.Setup(DataItemType.Number, DataEntryType.IntegerConst | DataEntryType.TagOrDI | DataEntryType.Browse, 0);
                    // Keys of a tagname and of a number are typed; once a number is taken, only a number's.
                    Assert.True(KeyTaken(entry, 'C') && KeyTaken(entry, '1'));
                    // Typing the tagname resolves to the project's Count item.
                    TypeName(entry, "Count");
                    // The null-conditional read makes a missing reference fail as an unequal value
                    // rather than as an exception.
                    Assert.Same(count, entry.DataItemRef?.DataItem);
                    // Typing a number into the same entry turns it into a constant whose display
                    // text is 12.
                    TypeName(entry, "12");
                    Assert.Equal("12", entry.ConstItemRef?.GetDisplayText());
                    // After the constant, a digit still goes through but a letter is refused.
                    Assert.True(KeyTaken(entry, '5') && !KeyTaken(entry, 'C'));
                }
            });
            // None of the typed input drew a message.
            Assert.Empty(messages);
        }

        [Fact]
        public void CompareDialog_AnArrayIndexedByADataItem_IsReadBackFromItsText()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem counts = NewArrayDataItem(_project.DataWorks, DataItemType.Number, "Counts", 4);
                CDataItem levels = NewArrayDataItem(_project.DataWorks, DataItemType.Number, "Levels", 4);
                CDataItem idx = NewDataItem(_project.DataWorks, DataItemType.Number, "Idx");
                CDataItem limit = NewDataItem(_project.DataWorks, DataItemType.Number, "Limit");
                // Counts is indexed by the data item Idx, so the index is itself a '$' reference.
                CBlockBase compare = NewBlock(chart, BlockType.Compare, 1, "= $" + counts.OID.HexValue + "[$" + idx.OID.HexValue + "] > $" + limit.OID.HexValue);
                using (Form dialog = OpenDialog(compare, EditDialogTab.expression))
                {
                    // The index is shown as the item's logical ID; the array's name is typed over.
                    DataItemEntry entry = Field<DataItemEntry>(dialog, "ItemEntry1");
                    // Only the array name in the shown text is replaced, so the index part stays
                    // as the entry displays it, and Return makes the entry read the whole text
                    // back.
                    TypeName(entry, entry.GetText().Replace("Counts", "Levels"));
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // Only the array's OID changed; the index and the right operand are as they were.
                Assert.Equal("= $" + levels.OID.HexValue + "[$" + idx.OID.HexValue + "] > $" + limit.OID.HexValue, compare.ExpressionString);
            });
            // Reading the edited text drew no message.
            Assert.Empty(messages);
        }

        [Fact]
        public void DecisionDialog_OkKeepsAValidExpressionTypedWithTagNames_AndRefusesAnUnknownName()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                // Two Flag items, combined below with 'and not'.
                CDataItem run = NewDataItem(_project.DataWorks, DataItemType.Flag, "Run");
                CDataItem fault = NewDataItem(_project.DataWorks, DataItemType.Flag, "Fault");
                CBlockBase decision = NewBlock(chart, BlockType.Decision, 1, "");
                // The expected text is built with single spaces and '$' references, the form the
                // block stores.
                string expression = "= $" + run.OID.HexValue + " and not $" + fault.OID.HexValue;
                using (Form dialog = OpenDialog(decision, EditDialogTab.expression))
                {
                    // The text has two spaces after Run; the stored expression and the reopened
                    // dialog both show one, so the text is rebuilt from what was parsed rather
                    // than kept as typed.
                    SetText(dialog, "txtExpression", "= Run  and not Fault");
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // Tagnames typed in the box are stored as '$' plus the item's OID.
                Assert.Equal(expression, decision.ExpressionString);

                using (Form dialog = OpenDialog(decision, EditDialogTab.expression))
                {
                    // Reopening turns the stored OIDs back into tagnames.
                    Assert.Equal("= Run and not Fault", Find(dialog, "txtExpression").Text);
                    // Pump is no data item of this project.
                    SetText(dialog, "txtExpression", "= Run or Pump");
                    PressButton(dialog, "OK");
                    // The unknown name keeps the dialog open.
                    Assert.True(dialog.Visible);
                }
                // The refused OK left the expression from the first dialog in place.
                Assert.Equal(expression, decision.ExpressionString);
            });
            // The only message is the parsing error from the refused OK.
            Assert.Single(messages);
            Assert.Contains(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.BlockExpression_ParsingError, messages[0]);
        }

        [Fact]
        public void Cancel_RestoresTheDescriptionAndTheDestinationThePropertiesTabChanged()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase wait = NewBlock(chart, BlockType.Wait, 1, "");
                CBlockBase next = NewBlock(chart, BlockType.Wait, 2, "");
                // Wait's Out connection goes to next, from the bottom centre of wait to the top of
                // next.
                wait.UpdateConnection(ConnectionType.Out, next, Anchor.BottomCenter, Anchor.BlockTop);
                wait.Description = "before";
                // The Connection object is kept so the asserts below check the same object the tab
                // changes and Cancel restores.
                Connection outConnection = wait.Connections.OutConnection;

                using (Form dialog = OpenDialog(wait, EditDialogTab.properties))
                {
                    // The properties tab is found among all the dialog's controls; exactly one
                    // PropertiesControl must be there.
                    PropertiesControl properties = AllControls(dialog).OfType<PropertiesControl>().Single();
                    Field<RichTextBox>(properties, "rtbDescription").Text = "after";
                    // The description is set and then its Leave handler is run, as when focus
                    // moves away from the box.
                    Invoke(properties, "rtbDescription_Leave", null, EventArgs.Empty);
                    // Ticking this box sets OneScanWait on the Out connection.
                    Field<CheckBox>(properties, "chkYesWaitOneScan").Checked = true;
                    TextBox destination = Field<TextBox>(properties, "textYesBlockNumber");
                    // Emptying the destination block number and leaving the box, which is passed
                    // as the sender, clears the connection's destination block.
                    destination.Text = "";
                    Invoke(properties, "DestinationBlockNumber_Leave", destination, EventArgs.Empty);
                    // The tab writes straight into the block ...
                    Assert.Equal("after", wait.Description);
                    // Before Cancel the block already shows every change.
                    Assert.True(outConnection.OneScanWait);
                    Assert.Null(outConnection.DestBlock);

                    PressButton(dialog, "Cancel");
                }
                // ... and Cancel puts it back.
                Assert.Equal("before", wait.Description);
                // The one-scan flag is off again.
                Assert.False(outConnection.OneScanWait);
                // Cancel restores the destination to the same next block, with the anchor at the
                // top of next.
                Assert.Same(next, outConnection.DestBlock);
                Assert.Equal(Anchor.BlockTop, outConnection.DestAnchor);
            });
            // Cancel restored everything without a message.
            Assert.Empty(messages);
        }

        [Fact]
        public void DataItemLookup_OfABlockDialog_OffersTheProjectsGlobalItems()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CBlockBase compare = NewBlock(chart, BlockType.Compare, 1, "");
                using (Form dialog = OpenDialog(compare, EditDialogTab.expression))
                {
                    // Number, Count's type, is chosen first in the first type list.
                    Choose(Field<ComboBox>(dialog, "TypeCombo1"), "Number");
                    // The browse handler opens the lookup modelessly, so it can be found among the
                    // open forms.
                    Invoke(Field<DataItemEntry>(dialog, "ItemEntry1"), "BrowseButton_Click", null, EventArgs.Empty);
                    DataItemLookup lookup = Application.OpenForms.OfType<DataItemLookup>().Single();
                    // Each list item carries its data item in Tag, and the reference comparison
                    // finds Count itself.
                    Assert.Contains(Field<ListView>(lookup, "_dataItemListView").Items.Cast<ListViewItem>(), item => item.Tag == count);
                    // Cancel closes the Compare dialog with the lookup still open.
                    PressButton(dialog, "Cancel");
                }
            });
            // Browsing showed no message.
            Assert.Empty(messages);
        }

        [Fact]
        public void MoveDialog_WithOnlyASource_RefusesOkWithItsMessage()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CBlockBase move = NewBlock(chart, BlockType.Move, 1, "");
                // The text of an empty Move after parsing, kept to show that the refused OK
                // changes nothing.
                string before = move.ExpressionString;
                using (Form dialog = OpenDialog(move, EditDialogTab.expression))
                {
                    ComboBox fromType = Field<ComboBox>(dialog, "_fromTypeCombo");
                    // The DropDown handler runs before the choice, with the combo as sender, as a
                    // user opening the list would cause.
                    Invoke(dialog, "FromTypeCombo_DropDown", fromType, EventArgs.Empty);
                    Choose(fromType, "Number");
                    // Handing Count to the entry's lookup callback sets the source without opening
                    // a lookup.
                    Field<DataItemEntry>(dialog, "_fromStartItemEntry").DataItemLookup_Callback(null, count);
                    PressButton(dialog, "OK");
                    // With a source but no destination, OK keeps the dialog open.
                    Assert.True(dialog.Visible);
                }
                // The refused OK left the block's expression as it was.
                Assert.Equal(before, move.ExpressionString);
            });
            // The one message is the missing-destination error.
            Assert.Single(messages);
            Assert.Contains(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_MOVE_MissingDestination, messages[0]);
        }

        [Fact]
        public void ComDialog_ReadFromAPortIntoAString_IsKeptOnOk()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem port = NewDataItem(_project.DataWorks, DataItemType.Comm, "Port1");
                CDataItem reply = NewDataItem(_project.DataWorks, DataItemType.String, "Reply");
                CBlockBase com = NewBlock(chart, BlockType.COM, 1, "");
                using (Form dialog = OpenDialog(com, EditDialogTab.expression))
                {
                    // The port entry and the data entry each get their item through the lookup
                    // callback, with a null sender.
                    Field<DataItemEntry>(dialog, "PortDataEntry").DataItemLookup_Callback(null, port);
                    Field<DataItemEntry>(dialog, "DI_DataEntry").DataItemLookup_Callback(null, reply);
                    PressButton(dialog, "OK");
                    // A Comm port and a String reply are enough for OK.
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The block's parsed expression is a CComExpression, and both references must be
                // the very items picked.
                var expression = (CComExpression)com.Expression;
                Assert.Same(port, expression.DIPortRef.DataItem);
                Assert.Same(reply, expression.DIDataRef.DataItem);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void CompareDialog_WithAParamInItem1AndALocalInItem2_ReopensShowingThem()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                // pLevel is a Number parameter of this chart, registered with the chart by
                // UpdateParams.
                CDataItem level = _project.DataWorks.CreateNewParam(DataItemType.Number, chart.OID, 0);
                level.Tagname = "pLevel";
                chart.UpdateParams(new List<CDataItem> { level });
                // lCount is a Number local of the same chart, registered by UpdateLocals.
                CDataItem count = _project.DataWorks.CreateNewLocal(DataItemType.Number, chart.OID, 0);
                count.Tagname = "lCount";
                chart.UpdateLocals(new List<CDataItem> { count });
                CBlockBase compare = NewBlock(chart, BlockType.Compare, 1, "");
                using (Form dialog = OpenDialog(compare, EditDialogTab.expression))
                {
                    // The first type list shows the types' names; a type whose name is not its enum name can be picked.
                    Choose(Field<ComboBox>(dialog, "TypeCombo1"), k.DIType2Text[DataItemType.CurrentTime]);
                    Choose(Field<ComboBox>(dialog, "TypeCombo1"), "Number");
                    // pLevel goes into the first entry by tagname.
                    TypeName(Field<DataItemEntry>(dialog, "ItemEntry1"), "pLevel");
                    ComboBox type2 = Field<ComboBox>(dialog, "TypeCombo2");
                    // The second list's DropDown handler runs before its choice, as for the first.
                    Invoke(dialog, "TypeCombo2_DropDown", type2, EventArgs.Empty);
                    Choose(type2, "Number");
                    // lCount goes into the second entry by tagname.
                    TypeName(Field<DataItemEntry>(dialog, "ItemEntry2"), "lCount");
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The stored text is parsed again so that the second dialog opens on what OK
                // wrote.
                compare.ParseExpressionString();
                using (Form dialog = OpenDialog(compare, EditDialogTab.expression))
                {
                    // The first type list shows Number again on reopening.
                    Assert.Equal("Number", Field<ComboBox>(dialog, "TypeCombo1").Text);
                    // Both entries must hold the exact parameter and local instances, not items
                    // found by name.
                    Assert.Same(level, ((CDataItemRef)Field<DataItemEntry>(dialog, "ItemEntry1").ItemRef).DataItem);
                    Assert.Same(count, ((CDataItemRef)Field<DataItemEntry>(dialog, "ItemEntry2").ItemRef).DataItem);
                    PressButton(dialog, "Cancel");
                }
            });
            // Neither opening drew a message.
            Assert.Empty(messages);
        }

        [Fact]
        public void BeginDialog_KeepsADecimalDefaultOfAByteParam()
        {
            List<string> messages = RunUI(() =>
            {
                CBlockBase begin = NewBlock(NewChart(), BlockType.Begin, 0, "");
                using (Form dialog = OpenDialog(begin, EditDialogTab.expression))
                {
                    // ParamGrid lists the Begin block's parameters, one row each.
                    DataGridView grid = Field<DataGridView>(dialog, "ParamGrid");
                    // The grid's click handler runs first, with the grid as sender, before row 0
                    // is edited.
                    Invoke(dialog, "Grid_Click", grid, EventArgs.Empty);
                    // A tagname makes the row a Byte param; then its default is typed.
                    foreach (var (column, text) in new[] { (0, "pCount"), (2, "12") })
                    {
                        // Each cell is made current, put in edit mode, given text through its
                        // editing control and committed, so the grid raises its own edit events.
                        grid.CurrentCell = grid[column, 0];
                        grid.BeginEdit(false);
                        grid.EditingControl.Text = text;
                        grid.EndEdit();
                    }
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The edited row is the Begin expression's only parameter.
                CDataItem param = ((CBeginExpression)begin.Expression).ParamList.Single();
                // The row became a Byte parameter.
                Assert.Equal(DataItemType.Byte, param.RootType);
                // Its default stays the decimal text typed into the grid.
                Assert.Equal("12", param.InitValueString);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void MoveDialog_ShiftLeftTurnedIntoARotate_StaysLeft()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CDataItem counts = NewArrayDataItem(_project.DataWorks, DataItemType.Number, "Counts", 4);
                // The move shifts the array Counts left by 2.
                CBlockBase move = NewBlock(chart, BlockType.Move, 1, "Shift($" + counts.OID.HexValue + ",Left,2)");
                using (Form dialog = OpenDialog(move, EditDialogTab.expression))
                {
                    // Only the radio button changes, from shift to rotate.
                    Field<RadioButton>(dialog, "_rotateRadioButton").Checked = true;
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // Direction and count are carried over; only the function name changes.
                Assert.Equal("Rotate($" + counts.OID.HexValue + ",Left,2)", move.ExpressionString);
            });
            Assert.Empty(messages);
        }

        [Fact]
        public void WaitDialog_RefusesAnEmptyTime_AndWaitOneScanIsSavedAsZero()
        {
            List<string> messages = RunUI(() =>
            {
                // The block starts with a 500 ms wait.
                CBlockBase wait = NewBlock(NewChart(), BlockType.Wait, 1, "Wait(500)");
                using (Form dialog = OpenDialog(wait, EditDialogTab.expression))
                {
                    // An empty time is refused and the dialog stays open.
                    SetText(dialog, "_textMilliseconds", "");
                    PressButton(dialog, "OK");
                    Assert.True(dialog.Visible);

                    // A valid time again, then the one-scan box is ticked before OK.
                    SetText(dialog, "_textMilliseconds", "500");
                    Field<CheckBox>(dialog, "checkWaitOneScan").Checked = true;
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // With one-scan checked, the 500 typed is not saved, and the wait is stored as 0.
                Assert.Equal("Wait(0)", wait.ExpressionString);
            });
            // The one message comes from the refused empty time.
            Assert.Single(messages);
        }

        #endregion

        #region SQL block database

        [Fact]
        public void SqlDialog_ListsTheTablesOfTheMariaDbDatabase()
        {
            // The table is made outside RunUI on a separate connection; IF NOT EXISTS lets later
            // runs find it as it is.
            using (var connection = new MySqlConnector.MySqlConnection(MariaDb))
            {
                connection.Open();
                using (var command = new MySqlConnector.MySqlCommand("CREATE TABLE IF NOT EXISTS flowview_tanks (id INT PRIMARY KEY, level DOUBLE)", connection))
                    command.ExecuteNonQuery();
            }

            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase sql = NewBlock(chart, BlockType.SQL, 1, "");
                // The block's settings are lines: Tanks, the connection string after a Provider=
                // prefix, an empty line, Single, and the query, empty here.
                sql.AuxInfo = "Tanks\nProvider=MySqlConnector;" + MariaDb + "\n\nSingle\n";
                using (Form dialog = OpenDialog(sql, EditDialogTab.expression))
                {
                    // The dialog connects on opening and reports it in this label.
                    Assert.Equal("Connected!", Find(dialog, "lblConnected").Text);
                    // The table made above is among the tables listed.
                    Assert.Contains("flowview_tanks", Field<CheckedListBox>(dialog, "chkListTables").Items.Cast<string>());
                    PressButton(dialog, "Cancel");
                }
            });
            // Connecting and listing showed no message.
            Assert.Empty(messages);
        }

        [Fact]
        public void SqlDialog_SortFieldChosenAgain_KeepsItsDirection()
        {
            // The same table as in the previous test, made here too so this test does not depend
            // on the order the tests run in.
            using (var connection = new MySqlConnector.MySqlConnection(MariaDb))
            {
                connection.Open();
                using (var command = new MySqlConnector.MySqlCommand("CREATE TABLE IF NOT EXISTS flowview_tanks (id INT PRIMARY KEY, level DOUBLE)", connection))
                    command.ExecuteNonQuery();
            }

            List<string> messages = RunUI(() =>
            {
                CBlockBase sql = NewBlock(NewChart(), BlockType.SQL, 1, "");
                CDataItem level = NewDataItem(_project.DataWorks, DataItemType.Float, "Level");
                // The query sets Level from the level column and sorts by id descending.
                sql.AuxInfo = "Tanks\nProvider=MySqlConnector;" + MariaDb + "\n\nSingle\n" +
                              "SELECT flowview_tanks.level = $" + level.OID.HexValue + " FROM flowview_tanks ORDER BY flowview_tanks.id DESC;";
                using (Form dialog = OpenDialog(sql, EditDialogTab.expression))
                {
                    // The field selector offers the columns not yet sorted on: level replaces id.
                    AnswerNext<DbFieldSelector>(selector => { Choose(Field<ComboBox>(selector, "cbxColumns"), "level"); PressButton(selector, "OK"); });
                    // The selector for the next step is answered through AnswerNext before the
                    // click that opens it.
                    DataGridView grid = Field<DataGridView>(dialog, "gridOrder");
                    // The cell click at column 1 of row 0, the existing sort entry, opens the
                    // field selector.
                    Invoke(dialog, "gridOrder_CellClick", grid, new DataGridViewCellEventArgs(1, 0));
                    // Deleting the blank entry row at the bottom leaves the sort as it is.
                    Invoke(dialog, "gridOrder_UserDeletingRow", grid, new DataGridViewRowCancelEventArgs(grid.Rows[grid.Rows.Count - 1]));
                    // OK writes the query back into AuxInfo.
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The direction DESC is kept and only the field changed.
                Assert.EndsWith("ORDER BY flowview_tanks.level DESC;", sql.AuxInfo);
            });
            // No message during the whole edit.
            Assert.Empty(messages);
        }

        [Fact]
        public void SqlDialog_ThroughOdbc_ListsTheTablesOfTheMariaDbDatabase()
        {
            // The table must exist before the dialog lists the tables through ODBC.
            using (var connection = new MySqlConnector.MySqlConnection(MariaDb))
            {
                connection.Open();
                using (var command = new MySqlConnector.MySqlCommand("CREATE TABLE IF NOT EXISTS flowview_tanks (id INT PRIMARY KEY, level DOUBLE)", connection))
                    command.ExecuteNonQuery();
            }
            // A data source name for MariaDB's ODBC driver, in an odbc.ini of the test's own.
            string odbcIni = Path.Combine(_root, "odbc.ini");
            // The data source PlantDb names the MariaDB driver and the server's port.
            File.WriteAllText(odbcIni, "[PlantDb]\nDriver=MariaDB Unicode\nServer=127.0.0.1\nPort=3306\n");
            // The user's ODBCINI is kept and set back in finally, so later tests see it even when
            // this one fails.
            string userIni = Environment.GetEnvironmentVariable("ODBCINI");
            // ODBCINI points the driver manager at this test's own file.
            Environment.SetEnvironmentVariable("ODBCINI", odbcIni);
            try
            {
                List<string> messages = RunUI(() =>
                {
                    CBlockBase sql = NewBlock(NewChart(), BlockType.SQL, 1, "");
                    using (Form dialog = OpenDialog(sql, EditDialogTab.expression))
                    {
                        // The connection dialog opens modally, so its answer is set up before the
                        // button that opens it.
                        AnswerNext<DlgDbConnection>(db =>
                        {
                            // The provider is chosen by its shown description for ODBC.
                            Choose(Field<ComboBox>(db, "cbxProvider"), DbProvider.Provider2Desc[DbProvider.ProviderType.ODBC]);
                            SetText(db, "txtDataSourceName", "PlantDb");
                            SetText(db, "txtUid", "lantalor");
                            SetText(db, "txtPwd", "lantalor");
                            SetText(db, "txtDatabase", "lantalor_test");
                            PressButton(db, "OK");
                        });
                        // Modify DB opens the connection dialog answered above, and Connect then
                        // connects with the new settings.
                        PressButton(dialog, "Modify DB");
                        PressButton(dialog, "Connect");
                        // The label and the table list show the connection was made through the
                        // data source name.
                        Assert.Equal("Connected!", Find(dialog, "lblConnected").Text);
                        Assert.Contains("flowview_tanks", Field<CheckedListBox>(dialog, "chkListTables").Items.Cast<string>());
                        PressButton(dialog, "Cancel");
                    }
                });
                Assert.Empty(messages);
            }
            finally
            {
                // Restoring a null value removes the variable again, as it was before the test.
                Environment.SetEnvironmentVariable("ODBCINI", userIni);
            }
        }

        [Fact]
        public void SqlDialog_WithAnOleDbProvider_ReportsNotConnected()
        {
            List<string> messages = RunUI(() =>
            {
                CFlowchart chart = NewChart();
                CBlockBase sql = NewBlock(chart, BlockType.SQL, 1, "");
                // An OLE DB provider with a database file name in its connection string.
                sql.AuxInfo = "Orders\nProvider=Microsoft.Jet.OLEDB.4.0;Data Source=orders.mdb;User ID=admin;Password=;\n\nSingle\n";
                using (Form dialog = OpenDialog(sql, EditDialogTab.expression))
                {
                    // The dialog reports Not Connected instead of connecting.
                    Assert.Equal("Not Connected", Find(dialog, "lblConnected").Text);
                    // No tables are listed.
                    Assert.Empty(Field<CheckedListBox>(dialog, "chkListTables").Items);
                    PressButton(dialog, "Cancel");
                }
            });
            // The failed connection shows no message box.
            Assert.Empty(messages);
        }

        [Fact]
        public void DecisionDialog_TakesATimersDoneTypedByName_AndTheChartBuilds()
        {
            List<string> messages = RunUI(() =>
            {
                // This test opens the project itself because its chart comes from
                // NewChartThroughFlowView rather than NewChart.
                _project = OpenNewProject(_root, "Plant");
                // The entries' data works reference is static, so it is set for this new project
                // by hand.
                DataItemEntry.SetDataWorksRef(_project.DataWorks);
                CDataItem timer = NewDataItem(_project.DataWorks, DataItemType.Timer, "T1");
                // A Standard chart, one that has a start block, added through the editor.
                CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Standard);
                // AddBlock places the decision on the chart, unlike NewBlock.
                CBlockBase decision = AddBlock(chart, BlockType.Decision, 1, 0);
                using (Form dialog = OpenDialog(decision, EditDialogTab.expression))
                {
                    // The timer's Done field is typed by name.
                    SetText(dialog, "txtExpression", "= T1.Done");
                    PressButton(dialog, "OK");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The expression keeps the field in the timer's OID; the dialog names it again.
                Assert.Equal("= $" + timer.OID.SetField(FieldType.TimerDone).HexValue, decision.ExpressionString);
                // Parsed again, so the second dialog opens on the stored text.
                decision.ParseExpressionString();
                using (Form dialog = OpenDialog(decision, EditDialogTab.expression))
                    Assert.Equal("= T1.Done", Find(dialog, "txtExpression").Text);

                // Start leads to the decision, whose Yes and No both loop back to it, so no exit
                // is left without a destination.
                Connect(chart.StartBlock, decision);
                decision.UpdateConnection(ConnectionType.Yes, decision, Anchor.BlockRight, Anchor.BlockTop);
                decision.UpdateConnection(ConnectionType.No, decision, Anchor.BottomCenter, Anchor.BlockTop);
                // The chart is saved before the build.
                chart.Save();
                _project.Build();
                // On failure, the report lists every build message, not only the errors.
                Assert.True(BuildInformation.ErrorCount == 0, string.Join("\n", Enumerable.Range(0, BuildInformation.Count).Select(i => BuildInformation.GetAt(i).Message)));
                // A successful build leaves a .cpl file named after the chart in the runtime
                // folder.
                Assert.True(File.Exists(Path.Combine(App.ProjInfo.RuntimeDir, chart.Name + ".cpl")));
            });
            // Neither dialog nor the build showed a message.
            Assert.Empty(messages);
        }

        [Fact]
        public void MoveWithItsDestinationDeleted_TheChartBuildsWithTheMissingItemsMessage()
        {
            List<string> messages = RunUI(() =>
            {
                _project = OpenNewProject(_root, "Plant");
                CDataItem source = NewDataItem(_project.DataWorks, DataItemType.Number, "Num1");
                CDataItem destination = NewDataItem(_project.DataWorks, DataItemType.Number, "Num2");
                CFlowchart chart = NewChartThroughFlowView(_project, FCKind.Standard);
                // Num1 is moved into Num2.
                CBlockBase move = AddBlock(chart, BlockType.Move, 1, 0, "MoveOneToOne($" + source.OID.HexValue + ",$" + destination.OID.HexValue + ")");
                // Start leads to the Move, and the Move loops back to itself.
                Connect(chart.StartBlock, move);
                Connect(move, move);
                // Saved while both items still exist.
                chart.Save();
                // As the IOView stand-in's Delete does at the next build: the open chart's Move
                // still holds the item.
                _project.DataWorks.DeleteDataItem(destination.OID);
                // The build reports the invalid destination for the chart that is still loaded.
                _project.Build();
                Assert.Contains(BuildErrors(), m => m.Contains(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination));
                // Closed, the chart is read again for the build and its Move has no item.
                chart.Unload();
                // The unloaded chart is built from its saved file, and the error is reported
                // again.
                _project.Build();
                Assert.Contains(BuildErrors(), m => m.Contains(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_MOVE_InvalidDestination));
            });
            // Reading the chart shows the Move's message (and the assert that its text changed).
            Assert.Contains(messages, m => m.StartsWith("Parse Error:"));
        }

        #region Preferences

        /// <summary>The flow chart explorer's tree font and colours, changed in the Preferences dialog and saved for the project.</summary>
        [Fact]
        public void Preferences_TheExplorerTreesFontAndColours_AreSavedForTheProject()
        {
            // The chart is only made for the fresh project that the preferences belong to.
            List<string> messages = RunUI(() =>
            {
                NewChart();
                // The FlowView window is made and initialized so the preferences dialog has one to
                // set up against.
                using (var flowView = new FrmFlowView(_project, new[] { "" }, null))
                using (var dialog = new DlgPreferences())
                {
                    // Initialize runs before the dialog's Setup, which is given this window.
                    flowView.Initialize();
                    dialog.Setup(_project, "Plant", flowView);
                    // Shown and pumped once so the dialog's handlers run on live controls.
                    dialog.Show();
                    Application.DoEvents();
                    // Each colour button opens the colour picker, and Pick is then called on the
                    // dialog's picker with the colour to take.
                    foreach (var (button, color) in new[] { ("btnFlowChartTreeFontColor_Click", System.Drawing.Color.Navy), ("btnFlowChartTreeBackColor_Click", System.Drawing.Color.Khaki) })
                    {
                        Invoke(dialog, button, null, EventArgs.Empty);
                        Invoke(Field<LANTALOR.Net.FlowView.ColorPicker.OfficeColorPicker>(dialog, "_OCP"), "Pick", color);
                    }
                    // As the font button does with the font the user picked.
                    Invoke(dialog, "FontProperties", new System.Drawing.Font("DejaVu Sans", 11), Field<TextBox>(dialog, "txtFlowChartTreeFont"), System.Drawing.Color.Navy, System.Drawing.Color.Khaki);
                    // OK asks where the changes go; the choice offered, this project, is taken.
                    AnswerNext<DlgPreferencesSave>(save => PressButton(save, "OK"));
                    // OK opens the save dialog answered just before.
                    PressButton(dialog, "OK");
                    // The dialog reports OK through its own Result property.
                    Assert.Equal(DialogResult.OK, dialog.Result);
                }
            });
            // No message while choosing and saving.
            Assert.Empty(messages);
            // The saved file is read into a separate Preferences object, outside RunUI.
            var saved = new Preferences(App.Preferences, "saved");
            // The file lies in the project's folder under _root, named Plant plus the project
            // preferences suffix.
            saved.Load(Path.Combine(_root, "Plant"), "Plant" + App.ProjectPreferencesSuffix, false);
            // The prefix selects the explorer's entries.
            saved.Prefix = "LantaLor.FlowChartExplorer";
            // Colours are compared as ARGB values, since Color equality also compares whether a
            // colour is a named one.
            Assert.Equal(System.Drawing.Color.Navy.ToArgb(), saved.Color("TreeFontColor").ToArgb());
            Assert.Equal(System.Drawing.Color.Khaki.ToArgb(), saved.Color("BackColor").ToArgb());
            // The font size 11 given to FontProperties was saved.
            Assert.Equal(11, saved.Font("TreeFont").Size);
        }

        #endregion

        private static List<string> BuildErrors()
        {
            // Keeps only the messages of errors, in the order BuildInformation lists them.
            return Enumerable.Range(0, BuildInformation.Count).Select(i => BuildInformation.GetAt(i)).Where(m => m.Severity == Severity.Error).Select(m => m.Message).ToList();
        }

        #endregion

        #region Helpers

        private CFlowchart NewChart()
        {
            // Each call opens a new project and replaces _project.
            _project = OpenNewProject(_root, "Plant");
            // The entries' static data works reference must follow each new project.
            DataItemEntry.SetDataWorksRef(_project.DataWorks);
            // The Motion dialog needs the project's motion controller.
            _project.ChangeSelectedMotionController("Generic");
            // A Subchart chart, loaded before blocks are made on it.
            CFlowchart chart = _project.FlowWorks.NewChart(FCKind.Subchart);
            chart.Load();
            return chart;
        }

        /// <summary>A block of the chart, not yet placed on it, with its expression parsed.</summary>
        private static CBlockBase NewBlock(CFlowchart chart, BlockType type, int row, string expression)
        {
            // The block is made by the chart, but not placed on it.
            CBlockBase block = chart.CreateNewBlock(type);
            block.Row = row;
            block.Col = 0;
            // The text is set and then parsed, so the dialog opens on the parsed expression.
            block.ExpressionString = expression;
            block.ParseExpressionString();
            return block;
        }

        /// <summary>Opens the block's dialog as the FlowView window does, but not modally.</summary>
        private static Form OpenDialog(CBlockBase block, EditDialogTab tab)
        {
            // The same factory the FlowView window uses, so each kind gets its own dialog type.
            Form dialog = FrmFlowView.CreateBlockDialog(block, tab);
            // Shown modelessly so the test can keep driving it; ShowDialog would block until the
            // dialog closed.
            dialog.Show();
            // DoEvents lets the dialog's load and show handlers run before its controls are read.
            Application.DoEvents();
            return dialog;
        }

        /// <summary>Types a tag name into a data-item entry and presses Return, as a user does.</summary>
        private static void TypeName(DataItemEntry entry, string tagname)
        {
            // The text is set in the entry's inner text box, and Return then makes the entry read
            // it.
            SetText(entry, "_dataEntryTextBox", tagname);
            Invoke(entry, "DataEntry_KeyDown", null, new KeyEventArgs(Keys.Return));
        }

        /// <summary>Whether the entry lets the key typed at the end of its text through.</summary>
        private static bool KeyTaken(DataItemEntry entry, char key)
        {
            // The caret goes to the end of the text, so the key counts as typed after everything
            // shown.
            Field<TextBox>(entry, "_dataEntryTextBox").SelectionStart = entry.GetText().Length;
            var press = new KeyPressEventArgs(key);
            // The handler runs directly, so the key is never inserted and the text stays the same
            // over repeated calls.
            Invoke(entry, "DataEntry_KeyPress", null, press);
            // The handler marks a refused key as handled, so a key that is not handled was let
            // through.
            return !press.Handled;
        }

        #endregion
    }
}
