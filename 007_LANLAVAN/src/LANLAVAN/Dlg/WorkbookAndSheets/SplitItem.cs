/*
 * Holds a row and column position with a column name; ToString fills the localized
 * txtchange_col_index template with ColIndex and ColName.
 */
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class SplitItem
    {
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        public string ColName { get; set; }

        public override string ToString()
        {
            return string.Format(LanguageHelper.GetValue("txtchange_col_index"), ColIndex, ColName);
        }
    }

}
