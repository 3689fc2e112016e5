/*
 * A dialog that gathers find/replace settings, runs them through one of several engines and lists
 * the matches. GetOption copies the controls into a new FindReplaceOption and into its static
 * MatchCase, MatchByte, LookAt and LookIn. The constructor reads those statics back, so these
 * choices carry over to the next opening of the form in the same process. Run sends open-workbook
 * jobs to KCOM, and directory jobs to the engine chosen by GetFileEngine, working on the files
 * from GetWorkbookFiles. ShowResult flattens the returned workbook, sheet and line results into
 * the list and keeps them for export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANLAVAN.Melretro.KLocalhost;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    /// <summary>
    /// 高级查找和替换（p_find_replace）：在所有打开的工作簿或某目录下的工作簿文件中查找/替换
    /// （值、公式、批注，页眉页脚），结果列在下方，可导出。目录下的文件按“偏好设置”用 COM、POI 或 OOXML 处理。
    /// </summary>
    public class FrmFindReplace : LANLAVAN.Dlg.FrmBase
    {
        /// <summary>
        /// These lower-case extensions must match exactly; the *.xls* search pattern alone also
        /// lets through others such as .xlsb.
        /// </summary>
        private static readonly string[] s_extNames = { ".xlsx", ".xlsm", ".xls" };

        private readonly TextBox txtFind = new TextBox();
        private readonly TextBox txtReplace = new TextBox();
        private readonly ComboBox cmbRange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly LANLAVAN.CustomControls.KSelectDir selectDir = new LANLAVAN.CustomControls.KSelectDir { ButtonName = "浏览...", Title = "选择工作簿目录" };
        private readonly ComboBox cmbMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cmbLookIn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkMatchCase = new CheckBox { Text = "区分大小写(&C)" };
        private readonly CheckBox chkWhole = new CheckBox { Text = "单元格匹配(&O)" };
        private readonly CheckBox chkMatchByte = new CheckBox { Text = "区分全/半角(&B)" };
        private readonly CheckBox chkRegex = new CheckBox { Text = "使用正则表达式" };
        private readonly CheckBox chkHeaderFooter = new CheckBox { Text = "页眉页脚" };
        private readonly ListView lstResult = new ListView { View = View.Details, FullRowSelect = true, GridLines = true };
        /// <summary>
        /// Holds the last result shown, for the export button; it is null before any run and after
        /// a directory replace, and export then does nothing.
        /// </summary>
        private List<WorkbookFindReplaceResult> m_lastResult;

        public FrmFindReplace()
        {
            Text = "高级查找和替换";
            ClientSize = new System.Drawing.Size(640, 460);
            cmbRange.Items.AddRange(new object[] { "所有打开的工作簿", "指定工作簿目录" });
            cmbRange.SelectedIndex = 0;
            cmbMode.Items.AddRange(new object[] { "COM", "POI", "OOXML" });
            // Index 1 is the default. GetOption casts the index straight to WorkbookFindModel, so
            // this list order must follow that enum's values.
            cmbMode.SelectedIndex = 1;
            cmbLookIn.Items.AddRange(new object[] { "值", "公式", "批注" });
            cmbLookIn.SelectedIndex = 0;
            // These values come from the static settings written by the last GetOption call.
            chkMatchCase.Checked = FindReplaceOption.MatchCase;
            chkMatchByte.Checked = FindReplaceOption.MatchByte;
            foreach (var column in new[] { "工作簿", "工作表", "单元格", "值" })
            {
                lstResult.Columns.Add(column, 150);
            }

            // With four columns, the controls fill the grid as label/field pairs, two pairs per
            // row, and the five check boxes wrap after them.
            var table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, AutoSize = true };
            table.Controls.AddRange(new Control[]
            {
                new Label { Text = "查找内容(&N):", AutoSize = true }, txtFind, new Label { Text = "替换为(&E):", AutoSize = true }, txtReplace,
                new Label { Text = "范围(&H):", AutoSize = true }, cmbRange, new Label { Text = "目录:", AutoSize = true }, selectDir,
                new Label { Text = "方式:", AutoSize = true }, cmbMode, new Label { Text = "查找范围(&L):", AutoSize = true }, cmbLookIn,
                chkMatchCase, chkWhole, chkMatchByte, chkRegex, chkHeaderFooter,
            });
            // RightToLeft flow puts the first button added, Close, at the far right.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new Button { Text = "关闭" };
            var btnExport = new Button { Text = "导出结果" };
            var btnReplace = new Button { Text = "全部替换(&A)" };
            var btnFind = new Button { Text = "查找全部(&I)" };
            btnClose.Click += (sender, e) => Close();
            btnExport.Click += (sender, e) => { if (m_lastResult != null) ExportResult.WriteResult2File(m_lastResult); };
            btnReplace.Click += (sender, e) => Run(FindOrReplace.Replace);
            btnFind.Click += (sender, e) => Run(FindOrReplace.Find);
            buttons.Controls.AddRange(new Control[] { btnClose, btnExport, btnReplace, btnFind });
            lstResult.Dock = DockStyle.Fill;
            Controls.Add(lstResult);
            Controls.Add(buttons);
            Controls.Add(table);
        }

        private FindReplaceOption GetOption(FindOrReplace findOrReplace)
        {
            // These four settings are static and shared, not stored per option instance; they are
            // written here before every run.
            FindReplaceOption.MatchCase = chkMatchCase.Checked;
            FindReplaceOption.MatchByte = chkMatchByte.Checked;
            FindReplaceOption.LookAt = chkWhole.Checked ? LookAtOption.xlWhole : LookAtOption.xlPart;
            // Index 0, 1, 2 maps to values, formulas, comments; this array must match the order of
            // cmbLookIn's items.
            FindReplaceOption.LookIn = new[] { LookInOption.xlValues, LookInOption.xlFormulas, LookInOption.xlComments }[cmbLookIn.SelectedIndex];
            // One check box drives both Header and Footer, and FindOrReplaceType and
            // FindOrReplaceUI both take the chosen action.
            var option = new FindReplaceOption
            {
                FindOrReplaceType = findOrReplace,
                FindOrReplaceUI = findOrReplace,
                FindReplaceRange = cmbRange.SelectedIndex == 0 ? FindReplaceRange.OpenWorkbooks : FindReplaceRange.WorkbooksDir,
                WorkbookFindMode = (WorkbookFindModel)cmbMode.SelectedIndex,
                IsRegularExpression = chkRegex.Checked,
                Header = chkHeaderFooter.Checked,
                Footer = chkHeaderFooter.Checked,
            };
            // The find and replacement texts go into the nested FindWhat and ReplacementWhat
            // objects without trimming.
            option.FindWhat.What = txtFind.Text;
            option.ReplacementWhat.What = txtReplace.Text;
            return option;
        }

        /// <summary>
        /// 目录方式用的处理引擎
        /// </summary>
        public static IFindReplace4File GetFileEngine(WorkbookFindModel mode)
        {
            // COM and OOXML_DOM select their own engines; any other mode falls back to KNPOI.
            switch (mode)
            {
                case WorkbookFindModel.COM:
                    return new KCOM();
                case WorkbookFindModel.OOXML_DOM:
                    return new KOOXML();
                default:
                    return new KNPOI();
            }
        }

        /// <summary>
        /// 目录（含子目录）下的工作簿文件，跳过 Excel 打开时的临时文件（~$）
        /// </summary>
        public static List<string> GetWorkbookFiles(string dir)
        {
            // Subfolders are searched as well, and extensions are compared in lower case:
            // "Book1.xlsx" and "old.XLS" are kept, "~$Book1.xlsx" and "Book1.xlsb" are dropped.
            return Directory.GetFiles(dir, "*.xls*", SearchOption.AllDirectories)
                .Where(f => s_extNames.Contains(Path.GetExtension(f).ToLowerInvariant()) && !Path.GetFileName(f).StartsWith("~$"))
                .ToList();
        }

        private void Run(FindOrReplace findOrReplace)
        {
            FindReplaceOption option = GetOption(findOrReplace);
            try
            {
                List<WorkbookFindReplaceResult> result;
                long replaceCount;
                if (option.FindReplaceRange == FindReplaceRange.OpenWorkbooks)
                {
                    var com = new KCOM();
                    // A false return ends the run without showing results or a count.
                    if (!com.SetFindReplaceOption(option))
                    {
                        return;
                    }
                    // Replacement runs first, and the find that follows lists what it finds in the
                    // workbooks after replacing; a plain find sets the count to 0, which is never
                    // shown.
                    replaceCount = findOrReplace == FindOrReplace.Replace ? com.ReplaceOpenWorkbooks() : 0;
                    result = com.FindOpenWorkbooks();
                }
                else
                {
                    // The path is trimmed; an empty or missing folder is rejected before any
                    // engine is created.
                    string dir = selectDir.TextBox.Text.Trim();
                    if (!Directory.Exists(dir))
                    {
                        MessageBoxExt.Show("请选择存在的工作簿目录！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    IFindReplace4File engine = GetFileEngine(option.WorkbookFindMode);
                    if (!engine.SetFindReplaceOption(option))
                    {
                        return;
                    }
                    // The file list is stored on the option before the engine calls that use it.
                    option.ProcessFiles = GetWorkbookFiles(dir);
                    replaceCount = findOrReplace == FindOrReplace.Replace ? engine.ReplaceFiles(option.ProcessFiles) : 0;
                    // A directory replace yields no match list, so the results pane is cleared.
                    result = findOrReplace == FindOrReplace.Replace ? null : engine.FindFiles(option.ProcessFiles);
                }
                ShowResult(result);
                if (findOrReplace == FindOrReplace.Replace)
                {
                    MessageBoxExt.Show(string.Format("共替换 {0} 处。", replaceCount), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from COM or the file engines, is logged and its message shown; the
                // list keeps its previous contents because ShowResult is not reached.
                log.Error(ex);
                MessageBoxExt.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowResult(List<WorkbookFindReplaceResult> result)
        {
            // The result is stored before the null check, so a null result also leaves export with
            // nothing to write.
            m_lastResult = result;
            lstResult.Items.Clear();
            if (result == null)
            {
                return;
            }
            // Null workbook entries are skipped; each detail line becomes one row in the order
            // workbook, sheet, address, value, matching the column headers.
            foreach (var workbook in result.Where(r => r != null))
            {
                foreach (var sheet in workbook.GetWorksheetResult())
                {
                    foreach (var line in sheet.DetailLineResultTable.GetDetailLineResult())
                    {
                        lstResult.Items.Add(new ListViewItem(new[] { workbook.WorkbookName, sheet.WorksheetName, line.CellAbsAddress, line.CellValue }));
                    }
                }
            }
        }
    }
}
