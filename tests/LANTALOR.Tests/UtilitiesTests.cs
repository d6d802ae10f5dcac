/*
 * Checks that App's start-up ran to its end and built its route tables and k's maps, then pins the
 * typing checks, expression splitting and old-ID index rules that other tests rest on. The
 * start-up assertions read state other tests may also change, so they check for presence, counts
 * and consistency rather than exact contents.
 */
namespace LANTALOR.Tests
{
    /// <summary>
    /// Part 009: App's start-up with its route tables and the rules the other parts rest on.
    /// </summary>
    public class UtilitiesTests : TestSupport
    {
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
            // Column names are zero-based: 0–25 are A–Z, 26–51 AA–AZ, 52–77 BA–BZ and 78–103
            // CA–CZ, so 103 is the last two-letter name starting with C.
            Assert.Equal("CZ", App.ColumnNames[103]);

            Preferences user = App.Preferences[PrefType.User];
            // Item reads under the current Prefix, so the prefix has to be set before the lookup.
            user.Prefix = "LantaLor.Print";
            Assert.Equal("Zoom", user.Item("Mode"));
            Assert.NotNull(App.Product);

            // The route tables the constructor builds: 416 routes with distinct codes.
            Assert.Equal(416, App.AdjacentRoutes.Count);
            // Counting distinct codes fails if any two routes share a code.
            Assert.Equal(416, App.AdjacentRoutes.Select(route => route.Key.RouteCode).Distinct().Count());
            Assert.All(App.AdjacentRoutes, route => Assert.NotEmpty(route.Value));

            // k's maps, built from the resources: each type's text leads back to the type.
            Assert.All(k.DIType2Text, entry => Assert.Equal(entry.Key, k.Text2DIType[entry.Value]));
            Assert.Equal(k.DIType2Filter.Count, k.DIFilter2Type.Count);
        }

        #endregion

        #region Rules

        [Fact]
        public void IsValidConstChar_AcceptsHexBytesWhileTyping()
        {
            // 'x' after a lone "0" starts hex, and a third hex digit after "0x1F" is refused; in
            // decimal, "25" plus '5' gives 255, which is accepted, while 256 is refused.
            Assert.True(App.IsValidConstChar(DataItemType.Byte, 'x', "0"));
            Assert.True(App.IsValidConstChar(DataItemType.Byte, 'F', "0x1"));
            Assert.False(App.IsValidConstChar(DataItemType.Byte, 'F', "0x1F"));
            Assert.False(App.IsValidConstChar(DataItemType.Byte, 'G', "0x1"));
            Assert.True(App.IsValidConstChar(DataItemType.Byte, '5', "25"));
            Assert.False(App.IsValidConstChar(DataItemType.Byte, '6', "25"));
        }

        [Fact]
        public void IsValidCharacter_TakesEachTypesValuesWhileTyping()
        {
            // A Flag takes one character. Counter and Number accept a leading minus but Timer does
            // not. "-3276" plus '7' gives -32767, which a Counter accepts, but 32768 is refused. A
            // Timer accepts 3000000000.
            Assert.True(App.IsValidCharacter('1', "", DataItemType.Flag));
            Assert.False(App.IsValidCharacter('1', "1", DataItemType.Flag));
            Assert.True(App.IsValidCharacter('-', "", DataItemType.Counter));
            Assert.True(App.IsValidCharacter('-', "", DataItemType.Number));
            Assert.False(App.IsValidCharacter('-', "", DataItemType.Timer));
            Assert.True(App.IsValidCharacter('7', "-3276", DataItemType.Counter));
            Assert.False(App.IsValidCharacter('8', "3276", DataItemType.Counter));
            Assert.True(App.IsValidCharacter('0', "300000000", DataItemType.Timer));
        }

        [Fact]
        public void ExpressionFields_KeepABinaryMinus_AndEndANumberAtATrailingE()
        {
            List<string> fields = App.SplitExpressionString("a - 5 , ( -5 , $1F - 2 , - b");
            // Only the minus after "(" merges with its constant; a minus after an operand stays
            // binary, and "- b" stays split because b is not a constant.
            App.CoalesceUnaryOperatorWithConstant(fields);
            Assert.Equal(new[] { "a", "-", "5", ",", "(", "-5", ",", "$1F", "-", "2", ",", "-", "b" }, fields);
            Assert.Equal(new[] { "x", "=", "1e" }, App.SplitExpressionString("x = 1e"));
            // A minus inside an exponent stays in the number's field.
            Assert.Equal(new[] { "1e-5", "*", "2" }, App.SplitExpressionString("1e-5*2"));
        }

        [Fact]
        public void OldOIDIndex_IsTheIndexTheConversionReads()
        {
            const int oldNumber = 0x3070012A;   // 8.x data item: type 3, Number, index 0x12A
            // Both index paths must agree on the same raw value.
            Assert.Equal(new COID((uint)oldNumber).Index, COID.GetIndexFromOldOID(oldNumber));
        }

        #endregion
    }
}
