using System.Drawing;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Tests
{
    /// <summary>
    /// Part 009: App's start-up with its route tables, the preference files and the rules
    /// the other parts rest on.
    /// </summary>
    public class UtilitiesTests : TestSupport
    {
        static string TempCopy(string supportFile)
        {
            string dir = NewTemporaryDirectory("utilities-tests");
            File.Copy(Path.Combine(App.SupportDir, supportFile), Path.Combine(dir, supportFile));
            return dir;
        }

        #region App start-up

        [Fact]
        public void AppStartUp_RunsToItsEnd_WithTheRouteTables()
        {
            // LastPrinter is the constructor's last assignment (empty; a print job may have set it
            // since, and an exception the constructor swallowed leaves it null).
            Assert.NotNull(App.LastPrinter);
            Assert.True(File.Exists(Path.Combine(App.SupportDir, App.UserPreferencesFile)));
            Assert.True(File.Exists(Path.Combine(App.UserPreferencesPath, App.DefaultProjectPreferencesFile)));
            Assert.DoesNotContain("\\", App.UserName);
            Assert.Equal(CRuntimeTarget.SupportedTargets, App.SupportedTargets.ToArray());
            Assert.Equal("CZ", App.ColumnNames[103]);

            Preferences user = App.Preferences[PrefType.User];
            user.Prefix = "LantaLor.Print";
            Assert.Equal("Zoom", user.Item("Mode"));
            Assert.NotNull(App.Product);

            // The route tables the constructor builds: 416 routes with distinct codes.
            Assert.Equal(416, App.AdjacentRoutes.Count);
            Assert.Equal(416, App.AdjacentRoutes.Select(route => route.Key.RouteCode).Distinct().Count());
            Assert.All(App.AdjacentRoutes, route => Assert.NotEmpty(route.Value));

            // k's maps, built from the resources: each type's text leads back to the type.
            Assert.All(k.DIType2Text, entry => Assert.Equal(entry.Key, k.Text2DIType[entry.Value]));
            Assert.Equal(k.DIType2Filter.Count, k.DIFilter2Type.Count);
        }

        #endregion

        #region Preferences

        [Fact]
        public void Preferences_DefaultFileReadsWithoutErrors_AndSavedValuesAreReadBack()
        {
            string dir = TempCopy(App.DefaultProjectPreferencesFile);
            try
            {
                var prefs = new Preferences(App.Preferences, "test");
                prefs.Load(dir, App.DefaultProjectPreferencesFile, false);
                prefs.Prefix = "LantaLor.FlowChart";
                // The default file's fonts and colours read without errors.
                foreach (string fontName in new[] { "BlockTitleFont", "BlockInsideTextFont", "BlockOutsideTextFont", "BlockNumberFont", "Ruler.Font" })
                    prefs.Font(fontName);
                foreach (string colorName in new[] { "BackColor", "BlockBorder", "Blocks.Calculate.FillColor", "Blocks.EzTrac.NeverFillColor", "Blocks.Debug.StoppedColor", "Ruler.BorderColor" })
                    prefs.Color(colorName);
                Assert.Empty(prefs.Errors);

                prefs.UpdateDataElement("DefaultNumberOfColumns", "12");
                prefs.UpdateColorElement("GridLinesColor", Color.FromArgb(255, 1, 2, 3));
                prefs.UpdateFontElement("BlockTitleFont", new Font(prefs.Font("BlockTitleFont").FontFamily, 11f, FontStyle.Italic));
                Assert.Equal("on", prefs.ItemEx("Magnifier.State", "on"));
                prefs.Save();

                var reread = new Preferences(App.Preferences, "test");
                reread.Load(dir, App.DefaultProjectPreferencesFile, false);
                reread.Prefix = "LantaLor.FlowChart";
                Assert.Equal("12", reread.Item("DefaultNumberOfColumns"));
                Assert.Equal(Color.FromArgb(255, 1, 2, 3), reread.Color("GridLinesColor"));
                Font font = reread.Font("BlockTitleFont");
                Assert.Equal(11f, font.Size);
                Assert.True(font.Italic);
                Assert.Equal("on", reread.Item("Magnifier.State"));
                Assert.Empty(reread.Errors);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        #endregion

        #region Rules

        [Fact]
        public void IsValidConstChar_AcceptsHexBytesWhileTyping()
        {
            Assert.True(App.IsValidConstChar(DataItemType.Byte, 'x', "0"));
            Assert.True(App.IsValidConstChar(DataItemType.Byte, 'F', "0x1"));
            Assert.False(App.IsValidConstChar(DataItemType.Byte, 'F', "0x1F"));
            Assert.False(App.IsValidConstChar(DataItemType.Byte, 'G', "0x1"));
            Assert.True(App.IsValidConstChar(DataItemType.Byte, '5', "25"));
            Assert.False(App.IsValidConstChar(DataItemType.Byte, '6', "25"));
        }

        [Fact]
        public void BuildInformation_CountsErrorsOfEveryTool()
        {
            BuildInformation.Clear();
            var context = new CompilerContext(new COID(ObjectType.Flowchart), 1);
            BuildInformation.AddMessageIO(context, "io", Severity.Error);
            BuildInformation.AddMessage(ToolType.Unknown, context, "unknown", Severity.Warning);
            Assert.Equal(1, BuildInformation.ErrorCount);
            Assert.Equal(1, BuildInformation.WarningCount);
            BuildInformation.Clear();
        }

        [Fact]
        public void Constant_BitPrintsOnForTrue()
        {
            var on = new Constant { Type = ConstantType.Bit };
            on.NumberValue.bBitValue = true;
            Assert.Equal("On", on.ToString());
            Assert.Equal("Off", new Constant { Type = ConstantType.Bit }.ToString());
        }

        [Fact]
        public void MotionManager_ReadsTheMotionDefinitionsFile()
        {
            var table = new LantalorDataSet().MotionControllers;
            var manager = new CMotionManager(table);

            Assert.Equal(new[] { "Generic" }, table.Rows.Cast<System.Data.DataRow>().Select(row => (string)row["Name"]));
            CMotionCommand move = manager.GetCommandByCode(3);
            Assert.Equal(2, move.ParamCount);
            Assert.Equal(new[] { "Position", "Velocity" }, move.ParamNames.Take(2));
            Assert.Equal(DataItemType.Float, manager.GetCommandByCode(6).ParamTypes[0]);
        }

        #endregion
    }
}
