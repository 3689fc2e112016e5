/*
 * Drives a two-page label wizard inside an Excel task pane. The first page (panel_1) collects a
 * data-source range, a template range and a set of rules that tie template cells to source fields;
 * the second page (panel_3) collects layout settings and generates the labels. Rules live in
 * m_outputRules, keyed by a 1-based cell position inside the template range, and every edit is
 * mirrored to the list view and written back into the template cells. InitInputDataAndTempletTable
 * rebuilds m_inputDataAndTempletTable from the current selections; the rule dialogs and label
 * generation read the object from its last successful call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.ProfessionalTab.Functions.PrintLabel;

using SymeLia.Common.ExcelTaskPane;
using static SymeLia.Common.Connect;
using LANLAVAN.Melretro.KLocalhost;
using log4net;
using SymeLia.Common;

namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    /// <summary>
    /// 制作标签(批量打印)
    /// </summary>
    public partial class PrintLabelControl : BaseUserControl
    {
        #region 成员变量
        private static ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// 数据源对象
        /// </summary>
        private InputDataAndTemplet m_inputDataAndTempletTable;
        
        /// <summary>
        /// 输出样式对象
        /// </summary>
        private TypoPageSet m_printPageSet;
        
        /// <summary>
        /// 输出规则
        /// </summary>
        private OutputRules m_outputRules;

        /// <summary>
        /// Set from the source range's Parent.Parent, which is the worksheet and then the workbook;
        /// it is passed to GetBlockDataInfo to list the field names.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Workbook m_sourceWorkbook;// 源工作簿
        
        /// <summary>
        /// 判断是否初始化列表头部
        /// </summary>
        private bool isInitHead;

        /// <summary>
        /// 生成类型
        /// </summary>
        private OutputOptionType m_outputOption;

        /// <summary>
        /// 选项 >>
        /// </summary>
        static string s_option_more = "选项 >>";
        /// <summary>
        /// 选项 <<
        /// </summary>
        static string s_option_less = "选项 <<";
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintLabelControl()
        {
            InitializeComponent();
            // The designer leaves the loop-range panel visible, so it is hidden here and shown
            // only through btnOption_Click.
            panOption.Visible = false;
        }
        #endregion
       
        /// <summary>
        /// 当控件Load时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InputDataAndTemplateControl_Load(object sender, EventArgs e)
        {
            // Both pages are placed at the same spot, so the wizard switches steps only by
            // toggling Visible; the data-source page is shown first.
            panel_3.Top = panel_1.Top; panel_3.Left = panel_1.Left;
            panel_1.Visible = true; panel_3.Visible = false;

            lstView.View = View.Details;
            lstView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            // ExcelApp comes from the static Connect import, so range picking is bound to
            // whichever Excel window is active when the control loads.
            refSourceSelectRegion.ActiveWindow = ExcelApp.ActiveWindow;
            // Starts with an empty rule set; btnLoadTemplateRule_Click later replaces it with the
            // rules read from the template.
            m_outputRules = new OutputRules();
        }

        #region 添加button时使用函数组
        /// <summary>
        /// 根据界面操作初始化m_inputDataAndTempletTable变量
        /// </summary>
        private bool InitInputDataAndTempletTable()
        {
            // Both ranges are required. Callers show their own message when this returns false,
            // and nothing is changed in that case.
            if (refSourceSelectRegion.SelectRange == null || refTemplateRegion.SelectRange == null)
            {
                return false;
            }
             this.m_sourceWorkbook = refSourceSelectRegion.SelectRange.Parent.Parent;
            

            #region 添加button
            // A new object is built on every call, so the ignore-hidden-rows flag and the header
            // row count reflect the controls as they are now.
            m_inputDataAndTempletTable = new InputDataAndTemplet
                                             {
                                                 DataSource = new DataSource
                                                                  {
                                                                      Workbook = m_sourceWorkbook,
                                                                      IgnoringHiddenLine = cbxIgnoreHideLine.Checked,
                                                                      HeaderLine = (int)numHaedLine.Value,
                                                                  },
                                                 
                                             };
            m_inputDataAndTempletTable.DataSource.SourceWorkbook.SelectRange = refSourceSelectRegion.SelectRange;
            // Missing.Value leaves Excel's optional arguments at their defaults, which gives an
            // absolute A1-style address such as $A$1:$C$10.
            m_inputDataAndTempletTable.DataSource.SourceWorkbook.SelectRangeAddress =
                m_inputDataAndTempletTable.DataSource.SourceWorkbook.SelectRange.get_Address(
                Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
            m_inputDataAndTempletTable.DataSource.SourceWorkbook.WorkbookName = refSourceSelectRegion.SelectRange.Parent.Parent.Name;
            m_inputDataAndTempletTable.DataSource.SourceWorkbook.WorksheetName = refSourceSelectRegion.SelectRange.Parent.Name;
            TemplateTable templateTable = new TemplateTable
                                              {
                                                  SelectRangeAddress =
                                                      refTemplateRegion.SelectRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value),
                                                  WorksheetName = refTemplateRegion.SelectRange.Parent.Name,
                                              };
            m_inputDataAndTempletTable.TemplateTable = templateTable;
            m_inputDataAndTempletTable.TemplateActiveWindow = ExcelApp.ActiveWindow;

            // Single needs no extra range. Circle also stores the loop range picked in refOption,
            // which btnOption_Click can set to null.
            if (m_outputOption == OutputOptionType.Single)
            {
                m_inputDataAndTempletTable.CircleOutput.OutputOptionType = OutputOptionType.Single;
            }
            else
            {
                m_inputDataAndTempletTable.CircleOutput.OutputOptionType = OutputOptionType.Circle;
                m_inputDataAndTempletTable.CircleOutput.SelectRange = refOption.SelectRange;
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 获取模板选中区域
        /// </summary>
        /// <returns></returns>
        private Range GetTemplateRange()
        {
            return refTemplateRegion.SelectRange;
        }

        /// <summary>
        /// 获取当前选中的规则描述对象
        /// </summary>
        /// <returns></returns>
        private KeyValuePair<int, OutputRule> GetSelectOutputRule()
        {
            // Throws when nothing is selected, so both callers check SelectedItems.Count first.
            // MultiSelect is off, so index 0 is the only selection.
            int nIndex = lstView.SelectedIndices[0];
            // The Tag holds the dictionary entry that UpdateRulesUI stored, which gives both the
            // position key and the rule.
            return (KeyValuePair<int, OutputRule>)lstView.Items[nIndex].Tag;
        }

        /// <summary>
        /// 更新规则对象
        /// </summary>
        /// <param name="pos">在模板中位置(1表示模板区域的第一个单元格，2表示模板区域的第二个单元格...)</param>
        /// <param name="outputRule">规则描述对象</param>
        public void UpdateRule(int pos, OutputRule outputRule)
        {
            // Acts as an insert-or-replace. The key is the cell's 1-based place in the order Cells
            // enumerates the template range, so for A1:B2, A1 is 1, B1 is 2, A2 is 3 and B2 is 4.
            if (m_outputRules.OutputRuleDict.ContainsKey(pos))
            {
                m_outputRules.OutputRuleDict.Remove(pos);
            }
            m_outputRules.OutputRuleDict.Add(pos, outputRule);

            UpdateRulesUI();       
        }

        /// <summary>
        /// 更改规则对象
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="outputRule"></param>
        public void ChangeRule(int pos, OutputRule outputRule)
        {
            // A null rule leaves the existing entry, the list and the worksheet unchanged.
            if (outputRule == null) return;

            // Remove returns false for a missing key without throwing, so Add then always inserts.
            m_outputRules.OutputRuleDict.Remove(pos);         
            m_outputRules.OutputRuleDict.Add(pos, outputRule);

            UpdateRulesUI();
        }

        /// <summary>
        /// 删除规则对象
        /// </summary>
        /// <param name="pos"></param>
        public void DeleteRule(int pos)
        {
            // UpdateRulesUI rewrites the cells of the remaining rules first; only after that is
            // the deleted position's cell blanked.
            m_outputRules.OutputRuleDict.Remove(pos);

            UpdateRulesUI();

            DeleteRangeCellValue(pos);
        }

        /// <summary>
        /// 删除Excel模块中对应的与pos相同的值
        /// </summary>
        /// <param name="pos"></param>
        private void DeleteRangeCellValue(int pos)
        {
            // Walks every cell and counts from 1 to find the matching position, then writes an
            // empty string into that cell; any other cell is left untouched.
            int index = 0;
            foreach (Range range in refTemplateRegion.SelectRange.Cells)
            {
                index++;
                if (pos == index)
                {
                    range.set_Value(Missing.Value, "");
                }
            }
        }

        /// <summary>
        /// 更新规则界面
        /// </summary>
        private void UpdateRulesUI()
        {
            // Runs only on the first refresh. The columns are sized to their header text, not to
            // the row contents.
            if (!isInitHead)
            {
                lstView.Columns.Clear();
                lstView.Columns.Add("模板位置");
                lstView.Columns.Add("字段类型");
                lstView.Columns.Add("字段的标题名称");

                lstView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                isInitHead = true;
            }

            // The list is cleared first. With no rules the method returns before the worksheet is
            // written.
            this.lstView.Items.Clear();
            if (m_outputRules == null || m_outputRules.OutputRuleDict.Count == 0)
            {
                return;
            }
            // Each row shows the cell address, the type name and the rule's ToString text, in the
            // dictionary's enumeration order.
            foreach (var item in this.m_outputRules.OutputRuleDict)
            {
                ListViewItem listViewItem = new ListViewItem(GetAddress(item.Key));
                listViewItem.Tag = item;
                listViewItem.SubItems.Add(GetOutpuRuleTypeName(item.Value.OutputRuleType));
                // GetOutpuRuleTypeName has already thrown for any type outside these four, so
                // every row that is added gets a third column.
                switch(item.Value.OutputRuleType)
                {
                    case OutputRuleType.CommonRule:
                    case OutputRuleType.PictureRule:
                        listViewItem.SubItems.Add(item.Value.OuputRule.ToString());
                        break;
                    case OutputRuleType.BarCodeRule:
                        BarCodeOutputRule barCodeOutputRule = (BarCodeOutputRule)item.Value.OuputRule;
                        listViewItem.SubItems.Add(barCodeOutputRule.ToString());
                        break;
                    case OutputRuleType.QrCodeRule:
                        QrCodeOutputRule qrCodeOutputRule = (QrCodeOutputRule)item.Value.OuputRule;
                        listViewItem.SubItems.Add(qrCodeOutputRule.ToString());
                        break;
                }

                this.lstView.Items.Add(listViewItem);
            }

            // Writes the text of each rule into its template cell, so the worksheet shows the same
            // mapping as the list.
            UpdateData2Worksheet();
        }

        /// <summary>
        /// 更新表格数据
        /// </summary>
        private void UpdateData2Worksheet()
        {
            // Positions are 1-based, as in GetAddress. Cells without a rule keep whatever they
            // already contain.
            int index = 0;
            foreach (Range range in refTemplateRegion.SelectRange.Cells)
            {
                index++;
                if (m_outputRules.OutputRuleDict.ContainsKey(index))
                {
                    range.set_Value(Missing.Value,
                                           m_outputRules.OutputRuleDict[index].OuputRule.ToString());
                }
            }
        }

        /// <summary>
        /// Maps a rule type to its display name. An undefined value throws, which aborts the list
        /// refresh that called it.
        /// </summary>
        private string GetOutpuRuleTypeName(OutputRuleType outputRuleType)
        {
            switch (outputRuleType)
            {
                case OutputRuleType.CommonRule:
                    return "常规";
                case OutputRuleType.PictureRule:
                    return "图片";
                case OutputRuleType.BarCodeRule:
                    return "条形码";
                case OutputRuleType.QrCodeRule:
                    return "二维码";
                default:
                    throw new Exception("OutputRuleType type 未定义！");
            }
        }

        /// <summary>
        /// 获取单元格位置
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private string GetAddress(int pos)
        {
            // Pre-incrementing makes the first cell position 1. For A1:B2, position 4 returns
            // $B$2, and position 5 runs past the last cell and throws.
            int index = 0;
            foreach (Range range in GetTemplateRange().Cells)
            {
                if (++index == pos)
                {
                    return range.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
                }
            }

            throw new Exception("位置不对!" + pos);
        }
        #endregion

        /// <summary>
        /// 下一步按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnNext_2_Click(object sender, EventArgs e)
        {
            // Moving on reloads the rules from the template, which also rebuilds the data-source
            // object from the current selections, or shows a message when a range is missing.
            panel_1.Visible = false;
            panel_3.Visible = true;

            btnLoadTemplateRule_Click(null, null);
        }

        /// <summary>
        /// 生成标签按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnCreateLabel_Click(object sender, EventArgs e)
        {
            // The layout is read fresh from the controls. The data and template settings come from
            // the last successful InitInputDataAndTempletTable call, and the final DoTypo argument
            // is passed as null.
            GetTypoPageSet();

            PrintLabelImpl pei = new PrintLabelImpl();
            pei.DoTypo(ExcelApp, m_inputDataAndTempletTable, m_printPageSet, null);
        }

        /// <summary>
        /// 从UI中获取版式设置
        /// </summary>
        private void GetTypoPageSet()
        {
            // The casts drop any fraction. The designer limits rows to 1–4 labels and pages to at
            // least 1 label.
            m_printPageSet = new TypoPageSet
                                 {
                                     AcrossInterval = (int) numAcrossInterval.Value,
                                     DirectionInterval = (int) numDirectionInterval.Value,
                                     IgnoreFormat = chxIgnoreFormat.Checked,
                                     PerPageOfLabelCount = (int) numPerPageLabelCount.Value,
                                     OneLineLabelCount = (int) numPerLineLabelCount.Value,
                                 };
        }

        /// <summary>
        /// 删除规则按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstView.SelectedItems.Count == 0)
            {  
                MessageBoxExt.Show("需要先选中一行，然后再操作！");             
                return;
            }
            // Nothing is removed unless the user confirms with OK.
            if (MessageBoxExt.Show("您确定要删除吗？", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) !=
                DialogResult.OK)
            {
                return;
            }
            
            // Deleting by the dictionary key also refreshes the list and blanks the matching
            // template cell through DeleteRule.
            DeleteRule(GetSelectOutputRule().Key);
           
            for (int i = lstView.SelectedIndices.Count - 1; i >= 0; i--)
            {
                lstView.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// 新建规则按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnNewRule_Click(object sender, EventArgs e)
        {
            // Rebuilding the table first makes the form's field list match the data range that is
            // currently selected.
            if (!InitInputDataAndTempletTable())
            {
                MessageBoxExt.Show("请先选中数据区域，或模块区域，在点击此按钮！");
                return;
            }

            FrmPrintLabelRule frm = new FrmPrintLabelRule();
            frm.Text = "新增数据对应规则";
            frm.Status = Status.Add;
            frm.TemplateSelectRange = GetTemplateRange();
            // Field names come from the source workbook's data block, using the header settings
            // captured during initialisation.
            frm.Fields = m_inputDataAndTempletTable.DataSource.GetBlockDataInfo(m_sourceWorkbook).ColumNames;
            frm.ShowDialog();

            // The rule is stored only when the dialog is confirmed, at the position chosen in the
            // form.
            if (frm.IsOk)
            {
                UpdateRule(frm.CurrentPos, frm.GetCurrentRule());
            }
        }
        
        /// <summary>
        /// 当更改按钮按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnChange_Click(object sender, EventArgs e)
        {
            ChangeSelectRule();
        }

        /// <summary>
        /// 上一步按钮点击时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPrivous2_Click(object sender, EventArgs e)
        {
            // Going back keeps the rules and range selections, so the user can edit them and press
            // Next again.
            panel_1.Visible = true;
            panel_3.Visible = false;
        }

        /// <summary>
        /// 每页多标签打印选择按钮选中状态改变时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void radPerPageMutilLabel_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both radios when the choice switches, so only the one that
            // becomes checked applies its preset: 2 per row, gaps of 10, 8 per page. The fields
            // stay editable.
            if (radPerPageMutilLabel.Checked)
            {
                numPerLineLabelCount.Value = 2;
                numDirectionInterval.Value = 10;
                numAcrossInterval.Value = 10;
                numPerPageLabelCount.Value = 8;

                SetTypoOption(true);
            }
        }

        /// <summary>
        /// 每页单个标签打印选择按钮选中状态改变时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void radPerPageOneLable_CheckedChanged(object sender, EventArgs e)
        {
            // This preset fixes 1 label per row and per page with zero gaps, and locks the fields.
            // The values must stay within the designer limits, because NumericUpDown.Value throws
            // when a value is out of range.
            if (radPerPageOneLable.Checked)
            {
                numPerLineLabelCount.Value = 1;
                numDirectionInterval.Value = 0;
                numAcrossInterval.Value = 0;
                numPerPageLabelCount.Value = 1;

                SetTypoOption(false);
            }
        }

        /// <summary>
        /// Enables or disables the four layout inputs together; true allows editing.
        /// </summary>
        private void SetTypoOption(bool value)
        {
            numPerLineLabelCount.Enabled = value;
            numDirectionInterval.Enabled = value;
            numAcrossInterval.Enabled = value;
            numPerPageLabelCount.Enabled = value;
        }

        /// <summary>
        /// Each time the layout page is shown, the handler is called directly. It changes values
        /// only if the one-per-page radio is checked; with the multi-label option checked, the
        /// user's values are kept.
        /// </summary>
        void panel_3_VisibleChanged(object sender, EventArgs e)
        {
            if (panel_3.Visible)
            {
                radPerPageOneLable_CheckedChanged(null, null);
            }
        }

        /// <summary>
        /// Replaces the whole rule set with the rules GetRules reads from the template range, so
        /// any rules not present in the template are dropped; the refresh then writes the loaded
        /// rules back into the cells.
        /// </summary>
        void btnLoadTemplateRule_Click(object sender, EventArgs e)
        {
            if (this.InitInputDataAndTempletTable())
            {
                PrintLabelImpl pei = new PrintLabelImpl();
                m_outputRules = pei.GetRules(refTemplateRegion.SelectRange);
                UpdateRulesUI();
            }
            else
            {
                MessageBoxExt.Show("当前数据不完整，请修改后重试！");
            }
        }

        /// <summary>
        /// 当控件DoubleClick事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstView_DoubleClick(object sender, EventArgs e)
        {
            ChangeSelectRule();
        }

        /// <summary>
        /// 改变选中的规则
        /// </summary>
        private void ChangeSelectRule()
        {
            // Shared by the Change button and a double-click on a row. Without a selection it only
            // shows a message.
            if (this.lstView.SelectedItems.Count == 0)
            {
                MessageBoxExt.Show("需要先选中一行，然后再操作！");              
                return;
            }
            KeyValuePair<int, OutputRule> kv = GetSelectOutputRule();

            FrmPrintLabelRule frm = new FrmPrintLabelRule();
            frm.Text = "修改数据对应规则";
            frm.Status = Status.Change;
            frm.TemplateSelectRange = GetTemplateRange();
            // The form opens already filled with the selected rule and its position.
            frm.OutputRule = kv.Value;
            frm.CurrentPos = kv.Key;
            // Uses the data-source object built by the last successful initialisation, from Next
            // or New, rather than rebuilding it here.
            frm.Fields = m_inputDataAndTempletTable.DataSource.GetBlockDataInfo(m_sourceWorkbook).ColumNames;
            frm.ShowDialog();

            if (frm.IsOk)
            {
                ChangeRule(frm.CurrentPos, frm.GetCurrentRule());
            }
        }

        /// <summary>
        /// 选项按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOption_Click(object sender, EventArgs e)
        {
            // The designer text matches neither constant, so the first click takes the else
            // branch, showing the loop panel and choosing Circle. The next click matches
            // s_option_more, which hides the panel, clears the loop range and returns to Single.
            if (btnOption.Text.Equals(s_option_more))//当前显示状态为更多
            {
                btnOption.Text = s_option_less;
                panOption.Visible = false;

                this.refOption.SelectRange = null;
                m_outputOption = OutputOptionType.Single;
            }
            else
            {
                btnOption.Text = s_option_more;
                panOption.Visible = true;

                m_outputOption = OutputOptionType.Circle;
            }
        }
    }
}
