/*
 * Unit tests of the add-in's common library that run without Excel: version gating, automatic
 * activation, the UI language switch, column-name parsing, and turning item lists into a worksheet
 * array.
 */
using System.Collections.Generic;
using LANLAVAN.Language;
using LANLAVAN.Net;
using SymeLia.Common.CommResult2Worksheet;
using SymeLia.Common.Units;
using Xunit;

namespace SymeLia.Tests
{
    public class CommonTests
    {
        [Fact]
        public void VersionGate_ComparesTheThirdField()
        {
            // Only the third field counts. Client 140 lies between the minimum 138 and the current
            // 145, so it may activate and is prompted to update.
            var info = new SymeLiaVersion { ServerMinVersion = "2.4.138.2024", ServerCurrentVersion = "2.4.145.2024", ClientVersion = "2.4.140.2024" };
            Assert.True(SymeLiaVersionManager.CanActivate(info));
            Assert.True(SymeLiaVersionManager.IsPrompt(info));

            // 3.0.137 is higher in its first field, but 137 is below 138, so activation is
            // refused, and no prompt is expected either.
            info.ClientVersion = "3.0.137.2025";
            Assert.False(SymeLiaVersionManager.CanActivate(info));
            Assert.False(SymeLiaVersionManager.IsPrompt(info));

            info.ClientVersion = "2.4.145.2024";
            Assert.False(SymeLiaVersionManager.IsPrompt(info));
            Assert.True(SymeLiaVersionManager.CanActivate(new SymeLiaVersion { ClientVersion = "1.0.0.0" }));
        }

        [Fact]
        public void AutoActivation_EndsNotRegistered()
        {
            // Automatic activation is expected to fail, leaving the add-in unregistered with the
            // activation tip icon shown.
            Assert.False(KEnvironment.Activation.DoActive());
            Assert.False(KEnvironment.IsRegistered);
            Assert.True(KEnvironment.Activation.ShowActivationTipsIcon);
        }

        [Fact]
        public void SetToolLanguage_SwitchesCommonTexts()
        {
            try
            {
                // 2052 and 1033 are the Windows language ids for Simplified Chinese and US
                // English. A key with no text comes back unchanged.
                LanguageBaseHelperInfo.SetToolLanguage("2052");
                Assert.Equal("当前已是最新版本。", CommonHelper.GetValue("1358"));
                Assert.Equal("不存在的键", CommonHelper.GetValue("不存在的键"));
                LanguageBaseHelperInfo.SetToolLanguage("1033");
                Assert.Equal("You already have the latest version.", CommonHelper.GetValue("1358"));
                Assert.StartsWith("SymeLia  ", CommonHelper.GetToolName());
            }
            finally
            {
                // The language is set back to "auto" so that later tests do not inherit the one
                // set here.
                LanguageBaseHelperInfo.SetToolLanguage("auto");
            }
        }

        [Fact]
        public void ColumnNames_NormalizeFullWidthSeparators_DropRepeats_AndReverse()
        {
            // The full-width comma and the space both act as separators, the second A is dropped,
            // and the names come back in reverse order.
            Assert.Equal(new List<string> { "C", "B", "A" }, KColumns.ParseColumnsNames("A， B,C,A"));
        }

        private class TwoColumnResult : AbsArrayResult2Worksheeet
        {
            public override string[] GetTitles() => new[] { "名称", "大小" };
        }

        private class Item : IArrayItem2Worksheet
        {
            public object[] GetValues() => new object[] { "a.txt", 3 };
        }

        [Fact]
        public void ArrayResult_PutsTitlesAboveOneRowPerItem()
        {
            var result = new TwoColumnResult();
            result.Results.Add(new Item());
            object[,] array = result.GetArrayObject();
            // Row 0 holds the titles from GetTitles, and each following row holds one item's
            // GetValues.
            Assert.Equal(new object[,] { { "名称", "大小" }, { "a.txt", 3 } }, array);
        }
    }
}
