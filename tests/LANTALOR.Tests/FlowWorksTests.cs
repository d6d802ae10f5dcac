using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.Project;
using LANTALOR.Net.Utilities;
using Xunit;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The chart model and compiler of part 003 (FlowWorks), driven through a project the product
    /// creates (CProject), and the compiler's output buffer (CLantalorStack).
    /// </summary>
    public class FlowWorksTests : IDisposable
    {
        private readonly string _root;
        private CProject _project;

        public FlowWorksTests()
        {
            // The test's own licence context skips the product configuration check; the limits a
            // project needs are set on App.Product (DESIGN.md).
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            ProductPreferences product = App.Product;
            foreach (var (name, value) in new[] { ("MaxNumberRows", 200), ("MaxNumberCols", 40), ("MaxBlocksPerProject", 10000),
                                                  ("MaxBlocksPerChart", 2000), ("MaxNumberFlowcharts", 256), ("BlockSeed", 1), ("BlockIncrement", 1) })
                typeof(ProductPreferences).GetField($"<{name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(product, value);
            _root = Path.Combine(Path.GetTempPath(), "flowworks-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            _project?.Close();
            Directory.Delete(_root, true);
        }

        #region Compile job

        [Fact]
        public void Chart_WithBeginCalcDecisionMoveCallWait_IsSavedReloadedAndCompiled()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Plant");
                CDataItem count = NewDataItem(DataItemType.Number, "Count");
                CDataItem limit = NewDataItem(DataItemType.Number, "Limit");
                CDataItem running = NewDataItem(DataItemType.Flag, "Running");

                CFlowchart worker = NewSubchart();
                Connect(worker.StartBlock, worker.SecondaryBlock);
                worker.Save();
                CFlowchart sub = NewSubchart();

                CBlockBase calc = AddBlock(sub, BlockType.Calc, 1, "$" + count.OID.HexValue + " = $" + count.OID.HexValue + " + 1");
                CBlockBase decision = AddBlock(sub, BlockType.Decision, 2, "= $" + running.OID.HexValue);
                CBlockBase move = AddBlock(sub, BlockType.Move, 3, "MoveOneToOne($" + count.OID.HexValue + ",$" + limit.OID.HexValue + ")");
                CBlockBase call = AddBlock(sub, BlockType.Call, 4, "Call $" + worker.OID.HexValue + "()");
                CBlockBase wait = AddBlock(sub, BlockType.Wait, 5, "Wait(500)");
                Connect(sub.StartBlock, calc);
                Connect(calc, decision);
                decision.UpdateConnection(ConnectionType.Yes, move, Anchor.BottomCenter, Anchor.BlockTop);
                decision.UpdateConnection(ConnectionType.No, wait, Anchor.BlockRight, Anchor.BlockTop);
                Connect(move, call);
                Connect(call, wait);
                Connect(wait, sub.SecondaryBlock);
                sub.Save();

                // Reloaded from its file, the chart has the same blocks and expressions.
                sub.Unload();
                sub.Load();
                var kinds = sub.BlockList.Select(b => b.Type).ToList();
                foreach (var kind in new[] { BlockType.Begin, BlockType.Calc, BlockType.Decision, BlockType.Move, BlockType.Call, BlockType.Wait, BlockType.Return })
                    Assert.Contains(kind, kinds);
                Assert.Equal(calc.ExpressionString, sub.BlockList.First(b => b.Type == BlockType.Calc).ExpressionString);
                sub.Unload();

                // A main flowchart that counts and calls the subchart, round and round.
                CFlowchart main = NewChart(FCKind.Standard);
                CBlockBase count2 = AddBlock(main, BlockType.Calc, 1, "$" + limit.OID.HexValue + " = $" + limit.OID.HexValue + " + 1");
                CBlockBase callSub = AddBlock(main, BlockType.Call, 2, "Call $" + sub.OID.HexValue + "()");
                Connect(main.StartBlock, count2);
                Connect(count2, callSub);
                Connect(callSub, count2);
                main.Save();
                main.Unload();

                _project.Build();

                string runtime = App.ProjInfo.RuntimeDir;
                Assert.True(BuildInformation.ErrorCount == 0, BuildMessages());
                string cpl = Path.Combine(runtime, sub.Name + ".cpl");
                Assert.True(File.Exists(cpl), cpl);
                byte[] body = File.ReadAllBytes(cpl);
                // A subchart's code starts with its block count (the five blocks and its Return;
                // the Begin block is the header), then each block under its two-letter id.
                Assert.Equal(6, BitConverter.ToUInt16(body, 0));
                foreach (string id in new[] { "MT", "DN", "MV", "CL", "WA", "RN" })
                    Assert.True(Contains(body, Encoding.ASCII.GetBytes(id)), id);

                byte[] csf = File.ReadAllBytes(Path.Combine(runtime, "Plant.csf"));
                Assert.Equal("CSF0", Encoding.ASCII.GetString(csf, 0, 4));
                Assert.True(Contains(csf, body), "the csf holds the subchart's compiled blocks");
                byte[] mainBody = File.ReadAllBytes(Path.Combine(runtime, main.Name + ".cpl"));
                Assert.True(Contains(mainBody, Encoding.ASCII.GetBytes("CL")));
                // A flowchart's block count goes into its FC record, so its blocks follow without it.
                Assert.True(Contains(csf, mainBody.Skip(2).ToArray()), "the csf holds the flowchart's compiled blocks");
            });
        }

        [Fact]
        public void Chart_WithInvalidExpression_GivesBuildMessage_AndNoOutput()
        {
            NoModalWindows(() =>
            {
                OpenNewProject("Broken");
                CFlowchart worker = NewSubchart();
                Connect(worker.StartBlock, worker.SecondaryBlock);
                worker.UpdateParams(new List<CDataItem> { _project.DataWorks.CreateNewParam(DataItemType.Number, worker.OID, 0) });
                worker.Save();
                CFlowchart sub = NewSubchart();
                // The call leaves the worker's one parameter without an argument.
                CBlockBase call = AddBlock(sub, BlockType.Call, 1, "Call $" + worker.OID.HexValue + "()");
                Connect(sub.StartBlock, call);
                Connect(call, sub.SecondaryBlock);
                sub.Save();
                sub.Unload();

                _project.Build();

                string expected = string.Format(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_CALL_UnmappedParams, 1);
                Assert.True(Enumerable.Range(0, BuildInformation.Count).Select(BuildInformation.GetAt)
                                      .Any(m => m.Severity == Severity.Error && m.Message.Contains(expected)), BuildMessages());
                Assert.False(File.Exists(Path.Combine(App.ProjInfo.RuntimeDir, sub.Name + ".cpl")));
                Assert.True(File.Exists(Path.Combine(App.ProjInfo.RuntimeDir, worker.Name + ".cpl")));
            });
        }

        #endregion

        #region Output buffer

        [Fact]
        public void LantalorStack_EncodesEachValueKindLittleEndian()
        {
            var stack = new CLantalorStack();
            stack.Add(Token.RETVAL);
            stack.Add((byte)0x7F);
            stack.AddUInt16(0x1234);
            stack.AddInt16(-2);
            stack.AddUInt32(0x01020304u);
            stack.AddInt32(-1);
            stack.AddRTID(new CRTID(0x00250003u));
            stack.AddDouble(1.5);
            stack.AddString("Ab", 1);
            stack.Push(7);

            var expected = new List<byte> { 1, 0x7F, 0x34, 0x12, 0xFE, 0xFF, 4, 3, 2, 1, 0xFF, 0xFF, 0xFF, 0xFF, 3, 0, 0x25, 0 };
            expected.AddRange(BitConverter.GetBytes(1.5));
            expected.AddRange(new byte[] { (byte)'A', 0, 7, 0, 0, 0 });
            Assert.Equal(expected, stack);
        }

        [Fact]
        public void LantalorStack_CountsFromStart_AndTakesValuesBack()
        {
            var stack = new CLantalorStack();
            stack.AddUInt16(1);
            stack.SetStartCount();
            stack.AddUInt32(5);
            stack.Add(Token.NOT);
            Assert.Equal(5u, stack.GetCountFromStart());
            Assert.Equal((byte)Token.NOT, stack.Pop());
            stack.RemoveUInt16();
            Assert.Equal(new byte[] { 1, 0, 5, 0 }, stack.ToArray());
        }

        #endregion

        #region Helpers

        private void OpenNewProject(string name)
        {
            string path = Path.Combine(_root, name, name + ".lantalor");
            CProject.CreateNewProject(path, eProjFlags.None);
            _project = new CProject(path);
            Assert.True(_project.Open());
        }

        private CFlowchart NewSubchart() => NewChart(FCKind.Subchart);

        /// <summary>
        /// A new chart as the IDE makes it: FlowWorks.NewChart, then the editor's New() puts Enable
        /// at A1 and Freeze at E1 (a flowchart) or Begin at A1 and Return at A4 (a subchart).
        /// </summary>
        private CFlowchart NewChart(FCKind kind)
        {
            CFlowchart chart = _project.FlowWorks.NewChart(kind);
            chart.Load();
            var ends = kind == FCKind.Subchart
                ? new[] { (BlockType.Begin, 0, 0, 65535), (BlockType.Return, 3, 0, 65534) }
                : new[] { (BlockType.Enable, 0, 0, 65535), (BlockType.Freeze, 0, 4, 65534) };
            foreach (var (type, row, col, number) in ends)
            {
                CBlockBase block = chart.CreateNewBlock(type);
                chart.AddBlock(block, true);
                block.Row = row;
                block.Col = col;
                block.Number = number;
            }
            return chart;
        }

        private CDataItem NewDataItem(DataItemType type, string tagname)
        {
            CDataItem item = _project.DataWorks.CreateNewDataItem(type);
            item.Tagname = tagname;
            _project.DataWorks.AddDataItem(item);
            return item;
        }

        private static CBlockBase AddBlock(CFlowchart chart, BlockType type, int row, string expression)
        {
            CBlockBase block = chart.CreateNewBlock(type);
            chart.AddBlock(block, true);
            block.Row = row;
            block.Col = 1;
            block.ExpressionString = expression;
            block.ParseExpressionString();
            return block;
        }

        private static void Connect(CBlockBase from, CBlockBase to)
        {
            from.UpdateConnection(ConnectionType.Out, to, Anchor.BottomCenter, Anchor.BlockTop);
        }

        private static string BuildMessages()
        {
            return string.Join("\n", Enumerable.Range(0, BuildInformation.Count).Select(BuildInformation.GetAt).Select(m => m.Severity + ": " + m.Message));
        }

        private static bool Contains(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the body with a timer that closes any modal window (an assert or message box of
        /// the product) and fails the test with its text, so the test cannot hang on one.
        /// </summary>
        private static void NoModalWindows(Action body)
        {
            var shown = new List<string>();
            using (var watchdog = new Timer { Interval = 500 })
            {
                watchdog.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        shown.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.DialogResult = DialogResult.Ignore;
                        f.Close();
                    }
                };
                watchdog.Start();
                body();
            }
            Assert.Empty(shown);
        }

        #endregion
    }
}
