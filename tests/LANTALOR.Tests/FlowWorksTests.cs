using System.Text;

namespace LANTALOR.Tests
{
    /// <summary>
    /// The chart model and compiler of part 003 (FlowWorks), driven through a project the product
    /// creates (CProject).
    /// </summary>
    public class FlowWorksTests : TemporaryFolderTests
    {

        public FlowWorksTests() : base("flowworks-tests")
        {
        }

        #region Compile

        [Fact]
        public void Chart_WithBeginCalcDecisionMoveCallWait_IsSavedReloadedAndCompiled()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Plant");
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CDataItem limit = NewDataItem(_project.DataWorks, DataItemType.Number, "Limit");
                CDataItem running = NewDataItem(_project.DataWorks, DataItemType.Flag, "Running");

                CFlowchart worker = NewChartThroughFlowView(_project, FCKind.Subchart);
                Connect(worker.StartBlock, worker.SecondaryBlock);
                worker.Save();
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);

                CBlockBase calc = AddBlock(sub, BlockType.Calc, 1, 1, "$" + count.OID.HexValue + " = $" + count.OID.HexValue + " + 1");
                CBlockBase decision = AddBlock(sub, BlockType.Decision, 2, 1, "= $" + running.OID.HexValue);
                CBlockBase move = AddBlock(sub, BlockType.Move, 3, 1, "MoveOneToOne($" + count.OID.HexValue + ",$" + limit.OID.HexValue + ")");
                CBlockBase call = AddBlock(sub, BlockType.Call, 4, 1, "Call $" + worker.OID.HexValue + "()");
                CBlockBase wait = AddBlock(sub, BlockType.Wait, 5, 1, "Wait(500)");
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
                CFlowchart main = NewChartThroughFlowView(_project, FCKind.Standard);
                CBlockBase count2 = AddBlock(main, BlockType.Calc, 1, 1, "$" + limit.OID.HexValue + " = $" + limit.OID.HexValue + " + 1");
                CBlockBase callSub = AddBlock(main, BlockType.Call, 2, 1, "Call $" + sub.OID.HexValue + "()");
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
        public void CallChains_OfASubchart_RunFromEachFlowchartDownThroughItsCallers()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Chains");
                // A new chart of the kind whose one block calls the other chart, saved.
                CFlowchart NewCallingChart(FCKind kind, CFlowchart called)
                {
                    CFlowchart chart = NewChartThroughFlowView(_project, kind);
                    CBlockBase call = AddBlock(chart, BlockType.Call, 1, 1, "Call $" + called.OID.HexValue + "()");
                    Connect(chart.StartBlock, call);
                    Connect(call, kind == FCKind.Subchart ? chart.SecondaryBlock : call);
                    chart.Save();
                    return chart;
                }

                CFlowchart worker = NewChartThroughFlowView(_project, FCKind.Subchart);
                Connect(worker.StartBlock, worker.SecondaryBlock);
                worker.Save();
                CFlowchart sub = NewCallingChart(FCKind.Subchart, worker);
                CFlowchart main1 = NewCallingChart(FCKind.Standard, sub);
                // A subchart that calls the middle one but that nothing calls itself gives no chain.
                NewCallingChart(FCKind.Subchart, sub);
                CFlowchart main2 = NewCallingChart(FCKind.Standard, sub);

                // The editor's call chain choice: one chain per flowchart, each down to the worker.
                var chains = new CallChainList(worker).Select(chain => chain.GetDebugContext()).ToList();

                int CallBlock(CFlowchart chart) => chart.BlockList.First(b => b.Type == BlockType.Call).Number;
                Assert.Equal(new[]
                {
                    new List<int> { main1.OID.ChartID, CallBlock(main1), sub.OID.ChartID, CallBlock(sub), worker.OID.ChartID },
                    new List<int> { main2.OID.ChartID, CallBlock(main2), sub.OID.ChartID, CallBlock(sub), worker.OID.ChartID },
                }, chains);
            });
        }

        [Fact]
        public void Chart_WithInvalidExpression_GivesBuildMessage_AndNoOutput()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Broken");
                CFlowchart worker = NewChartThroughFlowView(_project, FCKind.Subchart);
                Connect(worker.StartBlock, worker.SecondaryBlock);
                worker.UpdateParams(new List<CDataItem> { _project.DataWorks.CreateNewParam(DataItemType.Number, worker.OID, 0) });
                worker.Save();
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                // The call leaves the worker's one parameter without an argument.
                CBlockBase call = AddBlock(sub, BlockType.Call, 1, 1, "Call $" + worker.OID.HexValue + "()");
                Connect(sub.StartBlock, call);
                Connect(call, sub.SecondaryBlock);
                // The unmapped parameter still shows as text, with no argument.
                Assert.StartsWith(worker.ParamList[0].OID.HexValue + " 0 ByRef", ((CCallExpression)call.Expression).ParamMapList[0].ToString());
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

        [Fact]
        public void Chart_WithACallBlockNotYetSet_CompilesWithAWarning()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Stub");
                CFlowchart worker = NewChartThroughFlowView(_project, FCKind.Subchart);
                Connect(worker.StartBlock, worker.SecondaryBlock);
                worker.Save();
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                // A call block placed but not yet given a chart to call.
                CBlockBase call = AddBlock(sub, BlockType.Call, 1, 1);
                // And one whose chart is deleted afterwards: its text still names that chart.
                CBlockBase callGone = AddBlock(sub, BlockType.Call, 2, 1, "Call $" + worker.OID.HexValue + "()");
                Connect(sub.StartBlock, call);
                Connect(call, callGone);
                Connect(callGone, sub.SecondaryBlock);
                sub.Save();
                sub.Unload();
                _project.FlowWorks.DeleteFlowchart(worker.OID);

                _project.Build();

                Assert.True(BuildInformation.ErrorCount == 0, BuildMessages());
                Assert.True(BuildInformation.WarningCount > 0, BuildMessages());
                Assert.True(File.Exists(Path.Combine(App.ProjInfo.RuntimeDir, sub.Name + ".cpl")), BuildMessages());
            });
        }

        [Fact]
        public void CallOfAnExtendedFunction_WithAFlagConstant_Compiles()
        {
            string list = Path.Combine(App.EFBDir, "tndefb.ini");
            string module = Path.Combine(App.EFBDir, "FwTestEfb.ini");
            string[] original = File.ReadAllLines(list);
            try
            {
                File.WriteAllLines(list, original.Concat(new[] { "FwTestEfb.ini" }));
                File.WriteAllLines(module, new[] { "[Module]", "Name = FwTestEfb", "DLL = FwTestEfb.dll", "Description = Test functions",
                                                   "Version = 1", "ModuleID = 10", "", "[Function1]", "Name = Lamp", "ID = 1", "Timeout = 100",
                                                   "ReturnType = Null", "Description = Sets a lamp",
                                                   "Param1 = On, Flag, Value", "Param2 = Mode, Flag, TypeAndIndex" });
                NoModalWindows(() =>
                {
                    _project = OpenNewProject(_root, "Efb");
                    List<SelectorListItem> efbs = _project.GetExtendedFunctionList();
                    efbs.Single().Enabled = true;
                    _project.UpdateExtendedFunctionEnables(efbs);
                    // Reopened, the function has its parameters.
                    string path = _project.ProjInfo.ProjectPath;
                    _project.Save();
                    _project.Close();
                    _project = OpenProject(path);
                    CFlowchartBase lamp = _project.FlowWorks.FCContainer.FCList.Single(fc => fc.Kind == FCKind.ExtModule);

                    // The call passes the constant 1 by value and as a type and index, as the Call
                    // dialog fills it in.
                    CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                    CBlockBase call = AddBlock(sub, BlockType.Call, 1, 1, "Call $" + lamp.OID.HexValue + "(Param($" + lamp.ParamList[0].OID.HexValue + ",1),Param($"
                                                                          + lamp.ParamList[1].OID.HexValue + ",1))");
                    Connect(sub.StartBlock, call);
                    Connect(call, sub.SecondaryBlock);
                    sub.Save();
                    sub.Unload();

                    _project.Build();

                    Assert.True(BuildInformation.ErrorCount == 0, BuildMessages());
                    Assert.True(File.Exists(Path.Combine(App.ProjInfo.RuntimeDir, sub.Name + ".cpl")), BuildMessages());
                });
            }
            finally
            {
                File.WriteAllLines(list, original);
                File.Delete(module);
            }
        }

        [Fact]
        public void MoveBlock_BitsOfAParamArray_CompileTheSameEachBuild_AndKeepTheirText()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Bits");
                string word = "$" + NewDataItem(_project.DataWorks, DataItemType.Number, "Word").OID.HexValue;
                // Bits of a global array too; no plain flags exist, and none are needed.
                string lamps = "$" + NewArrayDataItem(_project.DataWorks, DataItemType.Flag, "Lamps", 4).OID.HexValue;
                CDataItem stamps = NewArrayDataItem(_project.DataWorks, DataItemType.Byte, "Stamps", 3);
                string s = "$" + stamps.OID.HexValue;
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                CDataItem bits = _project.DataWorks.CreateNewArrayParam(DataItemType.Flag, sub.OID, 1);
                sub.UpdateParams(new List<CDataItem> { bits });
                string b = "$" + bits.OID.HexValue;
                string[] texts = { $"MoveOneToMany({word},{b}[1],{b}[3])", $"MoveManyToOne({b}[1],{b}[3],{word})",
                                   $"MoveOneToMany({word},{lamps}[1],{lamps}[3])", $"MoveOneToMany(Time,{s}[0],{s}[2])" };
                CBlockBase split = AddBlock(sub, BlockType.Move, 1, 1, texts[0]);
                CBlockBase join = AddBlock(sub, BlockType.Move, 2, 1, texts[1]);
                CBlockBase fill = AddBlock(sub, BlockType.Move, 3, 1, texts[2]);
                CBlockBase clock = AddBlock(sub, BlockType.Move, 4, 1, texts[3]);
                Connect(sub.StartBlock, split);
                Connect(split, join);
                Connect(join, fill);
                Connect(fill, clock);
                Connect(clock, sub.SecondaryBlock);
                sub.Save();

                // Built twice while the chart stays open, as from the editor.
                string cpl = Path.Combine(App.ProjInfo.RuntimeDir, sub.Name + ".cpl");
                _project.Build();
                Assert.True(BuildInformation.ErrorCount == 0, BuildMessages());
                byte[] first = File.ReadAllBytes(cpl);
                File.SetLastWriteTime(cpl, DateTime.Now.AddDays(-1));
                _project.Build();
                Assert.True(BuildInformation.ErrorCount == 0, BuildMessages());
                Assert.Equal(first, File.ReadAllBytes(cpl));
                Assert.Equal(texts, new[] { split.Expression.GetExpressionString(), join.Expression.GetExpressionString(),
                                           fill.Expression.GetExpressionString(), clock.Expression.GetExpressionString() });
                // Hours, minutes and seconds of the clock go to the elements Stamps[0]..Stamps[2].
                CLantalorStack tokens = new CLantalorStack(), expected = new CLantalorStack();
                clock.Expression.Tokenize(tokens);
                for (uint i = 0; i < 3; i++)
                {
                    expected.Add(Token.LoadByteAsDWORD);
                    expected.AddRTID(new CRTID(DataItemType.CurrentTime, i));
                    expected.Add(Token.SAVEBYTE);
                    expected.AddRTID(stamps.ArrayRTID.GetOffsetRTID(i));
                }
                Assert.Equal(expected, tokens);
            });
        }

        [Fact]
        public void CalcBlock_WithKeyPressAndNotBeforeAConstant_KeepsBothAndCompiles()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Keys");
                CDataItem key = NewDataItem(_project.DataWorks, DataItemType.Number, "Key");
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                CBlockBase calc = AddBlock(sub, BlockType.Calc, 1, 1, "$" + key.OID.HexValue + " = keyPress() + not 5");
                Connect(sub.StartBlock, calc);
                Connect(calc, sub.SecondaryBlock);

                // The dialogs store the expression the block gives back: the key press function
                // and the not before 5 are both still there.
                string stored = calc.Expression.GetExpressionString();
                Assert.Contains("keyPress", stored);
                Assert.EndsWith("+ not 5", stored);
                sub.Save();
                sub.Unload();

                _project.Build();

                Assert.True(BuildInformation.ErrorCount == 0, BuildMessages());
                Assert.True(File.Exists(Path.Combine(App.ProjInfo.RuntimeDir, sub.Name + ".cpl")));
            });
        }

        [Fact]
        public void CalcBlock_WithAHexConstant_KeepsItAsOneNumber()
        {
            NoModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Hex");
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                CBlockBase calc = AddBlock(sub, BlockType.Calc, 1, 1, "$" + count.OID.HexValue + " = 0x1f + 1");
                Assert.EndsWith("= 0x1f + 1", calc.Expression.GetExpressionString());
            });
        }

        [Fact]
        public void CalcBlock_WithAWrongExpression_IsRefusedWithTheReason()
        {
            List<string> shown = RunClosingModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Refused");
                CDataItem count = NewDataItem(_project.DataWorks, DataItemType.Number, "Count");
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                CBlockBase calc = AddBlock(sub, BlockType.Calc, 1, 1);
                string result = "$" + count.OID.HexValue;

                // As the block dialog parses the typed text: a refused one leaves its reason on the
                // block, which the dialog shows. Only the result, with no "=" after it:
                calc.ExpressionString = result;
                calc.ErrorQueue.Clear();
                Assert.Throws<LantalorValidateException>(() => calc.ParseExpressionString());
                Assert.Equal(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_CALC_MissingAssignmentOperator, calc.ErrorQueue.Peek().Message);

                // An empty pair of parentheses that calls no function:
                calc.ExpressionString = result + " = " + result + " ()";
                calc.ErrorQueue.Clear();
                Assert.Throws<LantalorValidateException>(() => calc.ParseExpressionString());
                Assert.Equal(LANTALOR.Net.Utilities.Resources.FlowWorks_Resources.ERROR_CALC_EmptyParens, calc.ErrorQueue.Peek().Message);
            });
            // The expression tree asserts on a lone operand before the block validates it.
            Assert.All(shown, text => Assert.Contains("MathTree", text));
        }

        [Fact]
        public void DecisionBlock_WithAnOperatorBeforeItsFirstOperand_IsRefused()
        {
            List<string> shown = RunClosingModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Refused");
                CDataItem running = NewDataItem(_project.DataWorks, DataItemType.Flag, "Running");
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                CBlockBase decision = AddBlock(sub, BlockType.Decision, 1, 1);

                foreach (string word in new[] { "and", "or" })
                {
                    decision.ExpressionString = "= " + word + " $" + running.OID.HexValue;
                    Assert.False(decision.ParseExpressionString());
                    Assert.True(decision.Expression.IsEmpty());
                }

                // Two operands with no operator between them, also with the operator moved to the
                // end or doubled before them, and one operand with an operator after it: refused,
                // with no node left to be shown, built or saved.
                string operands = "= $" + running.OID.HexValue + " not $" + running.OID.HexValue;
                foreach (string text in new[] { operands, operands + " and", operands.Replace(" not", " and or $" + running.OID.HexValue),
                    "= $" + running.OID.HexValue + " and" })
                {
                    decision.ExpressionString = text;
                    Assert.False(decision.ParseExpressionString());
                    Assert.True(decision.Expression.IsEmpty());
                }
            });
            // Where the operator count is wrong the parse asserts before it refuses the text.
            Assert.All(shown, text => Assert.Contains("Too many Operands", text));
        }

        [Fact]
        public void ControlBlock_WithAnActionItsItemCannotTake_IsRefused()
        {
            List<string> shown = RunClosingModalWindows(() =>
            {
                _project = OpenNewProject(_root, "Refused");
                CDataItem lamp = NewDataItem(_project.DataWorks, DataItemType.Flag, "Lamp");
                CDataItem button = NewDataItem(_project.DataWorks, DataItemType.Input, "Button");
                CDataItem lamps = NewArrayDataItem(_project.DataWorks, DataItemType.Flag, "Lamps", 4);
                CDataItem valve = NewDataItem(_project.DataWorks, DataItemType.Output, "Valve");
                CFlowchart sub = NewChartThroughFlowView(_project, FCKind.Subchart);
                CDataItem delay = _project.DataWorks.CreateNewParam(DataItemType.Timer, sub.OID, 0);
                sub.UpdateParams(new List<CDataItem> { delay });
                CBlockBase control = AddBlock(sub, BlockType.Control, 1, 1);

                // As the block dialog checks the typed text: parsed, then validated, in a program
                // that has not built a chart yet.
                CFCCompiler.Context = new CompilerContext();
                Func<string, bool> accepts = action =>
                {
                    control.ExpressionString = "ActionList(Action(" + action + "))";
                    return control.ParseExpressionString() && control.Expression.Validate(ValidateMode.Verify);
                };
                Assert.True(accepts("TurnOn,$" + lamp.OID.HexValue));
                Assert.True(accepts("Start,$" + delay.OID.HexValue));
                // An input is turned on or off only in a simulation chart.
                Assert.False(accepts("TurnOn,$" + button.OID.HexValue));
                // An array without an index.
                Assert.False(accepts("TurnOn,$" + lamps.OID.HexValue));
                // A pulse on an output whose pulse time is 0 only warns; the pulsed output used
                // again, or a timer started twice after it, is still refused.
                string pulse = "Pulse,$" + valve.OID.HexValue + "),Action(";
                Assert.Equal(0, valve.InitialDataValue.lNumberTimerValue);
                Assert.True(accepts(pulse + "Start,$" + delay.OID.HexValue));
                Assert.False(accepts(pulse + "TurnOn,$" + valve.OID.HexValue));
                Assert.False(accepts(pulse + "Start,$" + delay.OID.HexValue + "),Action(Start,$" + delay.OID.HexValue));

                // An expression that belongs to no block parses and validates a valid text too.
                var loose = new CControlExpression();
                Assert.True(loose.ParseIntoExpression("ActionList(Action(TurnOn,$" + lamp.OID.HexValue + "))"));
                Assert.True(loose.Validate(ValidateMode.Verify));
                // A text of one word, or one that lacks the closing parenthesis of the list, is
                // refused.
                Assert.False(loose.ParseIntoExpression("Action"));
                Assert.False(loose.ParseIntoExpression("ActionList(Action(TurnOn,$" + lamp.OID.HexValue + ")"));

                // A Reset gives the same code each time its block is built.
                Assert.True(accepts("Reset,$" + delay.OID.HexValue));
                CLantalorStack first = new CLantalorStack(), second = new CLantalorStack();
                control.Expression.Tokenize(first);
                control.Expression.Tokenize(second);
                Assert.Equal(first, second);
            });
            // The refused text also fails the parse's own check of it.
            Assert.All(shown, text => Assert.Contains("CControlExpression", text));
        }

        [Fact]
        public void ExpressionText_WithHexConstants_KeepsEachAsOneField()
        {
            Assert.Equal(new[] { "SQL", "(", "0x1F", ",", "0XaB", ",", "12", ")" },
                         CExpressionBase.SplitExpressionString("SQL(0x1F,0XaB,12)"));
        }

        #endregion

        #region Helpers

        private static string BuildMessages()
        {
            return string.Join("\n", Enumerable.Range(0, BuildInformation.Count).Select(BuildInformation.GetAt).Select(m => m.Severity + ": " + m.Message));
        }

        #endregion
    }
}
