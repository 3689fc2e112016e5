/*
 * Holds the save settings for split output: prefix and suffix strings, a new-workbook flag, a
 * directory, a workbook format string and a flag for keeping worksheets.
 */
namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    public class SaveAsOption
    {
        public string Prefix { set; get; }

        public string Suffix { set; get; }

        public bool IsResult2NewWorkbook { set; get; }

        public string Dir { set; get; }

        public string WorkbookFormat { set; get; }

        public bool IsPersistWorksheet { set; get; }
    }
}
