// The namespaces the test files share, imported once for the whole test project.
global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using LANTALOR.Net.DataWorks;
global using LANTALOR.Net.FlowWorks;
global using LANTALOR.Net.Project;
global using LANTALOR.Net.Utilities;
global using Xunit;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using LANTALOR.Net.FlowView;

namespace LANTALOR.Tests
{
    /// <summary>
    /// What the test classes share: the licensed start, the modal-window watchdog, the controls of a
    /// shown window, projects, data items and charts made as the product makes them, and a byte search.
    /// Every test class derives from it, so that each of its tests starts licensed.
    /// </summary>
    public abstract class TestSupport
    {
        protected TestSupport()
        {
            StartLicensed();
        }

        #region Licensed start

        private static readonly (string Name, int Value)[] ProductLimits =
        {
            ("MaxNumberRows", 200), ("MaxNumberCols", 40), ("MaxBlocksPerProject", 10000), ("MaxBlocksPerChart", 2000),
            ("MaxNumberFlowcharts", 256), ("BlockSeed", 1), ("BlockIncrement", 1)
        };

        /// <summary>
        /// The test's own licence context skips the product configuration check and keeps its modal
        /// message away; it is set before App is first touched. The limits a project needs are then set
        /// on App.Product, every time, so no test reads limits another test left. Product
        /// code does neither.
        /// </summary>
        public static void StartLicensed()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            RuntimeHelpers.RunClassConstructor(typeof(App).TypeHandle);
            SetProductLimits();
        }

        /// <summary>The limits a project needs, on App.Product.</summary>
        public static void SetProductLimits()
        {
            foreach (var (name, value) in ProductLimits)
                SetProductLimit(name, value);
        }

        public static void SetProductLimit(string name, int value)
        {
            typeof(ProductPreferences).GetField($"<{name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(App.Product, value);
        }

        /// <summary>A new empty folder under the temporary folder, named after the test class.</summary>
        public static string NewTemporaryDirectory(string prefix)
        {
            string directory = Path.Combine(Path.GetTempPath(), prefix + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return directory;
        }

        #endregion

        #region Modal windows

        private static readonly List<(Func<Form, bool> Matches, Action<Form> Answer)> _answers = new List<(Func<Form, bool>, Action<Form>)>();

        /// <summary>The next modal window of type T (that matches) is answered by the action instead of closed.</summary>
        public static void AnswerNext<T>(Action<T> answer, Func<T, bool> matches = null) where T : Form
        {
            _answers.Add((form => form is T typed && (matches == null || matches(typed)), form => answer((T)form)));
        }

        /// <summary>The next message box is answered with one of its buttons.</summary>
        public static void AnswerNextMessageBox(string button)
        {
            AnswerNext<Form>(box => PressButton(box, button), form => form.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// Runs the body with a timer that answers the windows the test expects (AnswerNext) and
        /// closes every other modal window (an assert or message box of the product), so that no
        /// test hangs on one; returns the texts of the windows it closed ("title: texts").
        /// </summary>
        public static List<string> RunClosingModalWindows(Action body)
        {
            var shown = new List<string>();
            RunClosingModalWindows(body, shown);
            return shown;
        }

        /// <summary>Runs the body closing every modal window it opens, and fails with their texts if there was one.</summary>
        public static void NoModalWindows(Action body)
        {
            Assert.Empty(RunClosingModalWindows(body));
        }

        /// <summary>
        /// Runs the body on an STA thread with a message loop (as RunClosingModalWindows does) and
        /// disposes every window left open after it; returns the texts of the modal windows closed.
        /// </summary>
        public static List<string> RunUI(Action body)
        {
            var shown = new List<string>();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { RunClosingModalWindows(body, shown); }
                catch (Exception exc) { failure = exc; }
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("UI thread: " + failure + Environment.NewLine + "Windows: " + string.Join(" | ", shown), failure);
            return shown;
        }

        private static void RunClosingModalWindows(Action body, List<string> shown)
        {
            _answers.Clear();
            using (var watchdog = new System.Windows.Forms.Timer { Interval = 200 })
            {
                watchdog.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (_answers.Count > 0 && _answers[0].Matches(f))
                        {
                            Action<Form> answer = _answers[0].Answer;
                            _answers.RemoveAt(0);
                            answer(f);
                            continue;
                        }
                        shown.Add(f.Text + ": " + string.Join(" ", AllControls(f).Select(c => c.Text).Concat(MessageText(f)).Where(t => !string.IsNullOrEmpty(t))));
                        f.DialogResult = DialogResult.Ignore;
                        f.Close();
                    }
                };
                watchdog.Start();
                body();
            }
        }

        /// <summary>Mono's message box draws its text itself; it is read from the form's fields.</summary>
        private static IEnumerable<string> MessageText(Form f)
        {
            if (!f.GetType().Name.Contains("MessageBox")) return Enumerable.Empty<string>();
            return f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(fi => fi.FieldType == typeof(string)).Select(fi => (string)fi.GetValue(f));
        }

        #endregion

        #region Controls

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c)) yield return child;
            }
        }

        public static Control Find(Control parent, string name)
        {
            return AllControls(parent).First(c => c.Name == name);
        }

        public static void SetText(Control parent, string name, string text)
        {
            Find(parent, name).Text = text;
        }

        /// <summary>Clicks the visible button of that text (its '&amp;' left out) and lets the click's work run.</summary>
        public static void PressButton(Control parent, string text)
        {
            AllControls(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text && b.Visible).PerformClick();
            Application.DoEvents();
        }

        public static void Choose(ComboBox combo, string text)
        {
            object item = combo.Items.Cast<object>().FirstOrDefault(o => o.ToString() == text);
            Assert.True(item != null, text + " is not among: " + string.Join(", ", combo.Items.Cast<object>()));
            combo.SelectedItem = item;
        }

        public static T Field<T>(object owner, string name, Type declaring = null)
        {
            return (T)(declaring ?? owner.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Calls the owner's method of that name whose parameters take the arguments; its exception is thrown as it is.</summary>
        public static object Invoke(object owner, string method, params object[] args)
        {
            MethodInfo m = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(mi => mi.Name == method && mi.GetParameters().Length == args.Length &&
                             mi.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
            try { return m.Invoke(owner, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        #endregion

        #region Projects, data items and charts

        /// <summary>A project made from the Support templates as root/name/name.lantalor (CProject.CreateNewProject), opened.</summary>
        public static CProject OpenNewProject(string root, string name)
        {
            string path = Path.Combine(root, name, name + ".lantalor");
            CProject.CreateNewProject(path, eProjFlags.None);
            return OpenProject(path);
        }

        public static CProject OpenProject(string path)
        {
            var project = new CProject(path, Modes.Existing);
            Assert.True(project.Open());
            return project;
        }

        /// <summary>A new data item of the type with the tag name (and initial value, read-only flag), added to the project's data.</summary>
        public static CDataItem NewDataItem(CDataWorks dataWorks, DataItemType type, string tagname, string initialValue = null, bool readOnly = false)
        {
            CDataItem item = dataWorks.CreateNewDataItem(type);
            item.Tagname = tagname;
            if (initialValue != null)
                item.InitValueString = initialValue;
            if (readOnly)
                item.ReadOnly = true;
            dataWorks.AddDataItem(item);
            return item;
        }

        public static CDataItem NewArrayDataItem(CDataWorks dataWorks, DataItemType elementType, string tagname, int size)
        {
            CDataItem array = dataWorks.CreateNewDataItem(DataItemType.Array, elementType);
            array.Tagname = tagname;
            array.SetArraySize(size);
            dataWorks.AddDataItem(array);
            return array;
        }

        /// <summary>
        /// A new chart as the Project Center's New Chart makes it: FlowWorks.NewChart, opened in
        /// FlowView, whose editor places the start and end blocks; saved and closed there, then
        /// loaded for the test to fill.
        /// </summary>
        public static CFlowchart NewChartThroughFlowView(CProject project, FCKind kind, string name = "")
        {
            CFlowchart chart = project.FlowWorks.NewChart(kind, name);
            using (var flowView = new FrmFlowView(project, new[] { "" }, null))
            {
                flowView.Initialize();
                flowView.StartUp();
                flowView.Show();
                flowView.OpenChart(chart.OID, ChartOptions.New, ChartVisibility.Visible);
                flowView.SaveModifiedCharts();
                flowView.CloseChart(chart.OID);
            }
            chart.Load();
            return chart;
        }

        /// <summary>A new block of the type added to the chart at the cell, with its expression parsed if one is given.</summary>
        public static CBlockBase AddBlock(CFlowchart chart, BlockType type, int row, int col, string expression = null)
        {
            CBlockBase block = chart.CreateNewBlock(type);
            chart.AddBlock(block, true);
            block.Row = row;
            block.Col = col;
            if (expression != null)
            {
                block.ExpressionString = expression;
                block.ParseExpressionString();
            }
            return block;
        }

        /// <summary>The block's Out exit joined to the other block (no connector line is drawn for Anchor.None).</summary>
        public static void Connect(CBlockBase from, CBlockBase to, Anchor destinationAnchor = Anchor.BlockTop)
        {
            from.UpdateConnection(ConnectionType.Out, to, Anchor.BottomCenter, destinationAnchor);
        }

        #endregion

        public static bool Contains(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A test class whose tests work in a temporary folder of their own, deleted after them, where
    /// they may open a project, closed after them.
    /// </summary>
    public abstract class TemporaryFolderTests : TestSupport, IDisposable
    {
        protected readonly string _root;
        protected CProject _project;

        protected TemporaryFolderTests(string prefix)
        {
            _root = NewTemporaryDirectory(prefix);
        }

        public virtual void Dispose()
        {
            _project?.Close();
            Directory.Delete(_root, true);
        }
    }
}
