/*
 * Merges the workbooks listed in lstMergeWorkbooks into one new Excel workbook. Loading the form
 * subscribes DoMerge to the Merge event, so clicking OK runs OnMerge, then DoMerge, then
 * RunAction. DoMerge disables OK and Cancel, brackets the work with KApplication start and end
 * calls, and logs any exception. RunAction checks the inputs, creates the output workbook, passes
 * it to RenameAction or NoRenameAction depending on optRename, and then removes the placeholder
 * first sheet.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LANLAVAN.Language;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.ApplicationServices;

using SymeLia.Common;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmMergeWorkbook : FrmBase
    {
        public FrmMergeWorkbook()
        {
            InitializeComponent();
            // This static flag stops WinForms from throwing when any control is touched from a
            // thread other than the one that created it, so it applies process-wide.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        #region 加载窗口

        private void FrmMergeWorkbook_Load(object sender, EventArgs e)
        {
            m_controlArray.Add(cmdAdd);
            m_controlArray.Add(cmdRemove);
            m_controlArray.Add(cmdAddAll);
            m_controlArray.Add(cmdRemoveAll);

            // The 0–100 range matches UpdateProgress, which scales a 0–1 fraction into percent.
            lblProgress.Minimum = 0;
            lblProgress.Maximum = 100;
            lblProgress.Value = 0;

            // The designer caption of lblSummary is kept here before any merge runs.
            m_lblCaption = lblSummary.Text;

            txtDirectory.Title = LanguageHelper.GetValue("select_merge_workbook_located_dir");
            // The picker's initial file is set only when a default exists; otherwise the picker's
            // own default is left unchanged.
            if (false == string.IsNullOrEmpty(DefaultFileName))
            {
                txtDirectory.InitialFileName = DefaultFileName;
            }

            // Load normally fires once per form instance, so DoMerge is subscribed once and
            // OnMerge calls it once per OK click.
            this.Merge += new DoMergeEventHanlder(DoMerge);
        }

        #endregion

        #region 关闭界面

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 更新进度

        private void UpdateProgress(double sngProgress)
        {
            // The cast truncates, so 0.375 becomes 37; values outside 0–1 fall outside the range
            // set at load.
            lblProgress.Value = (int)(sngProgress * 100);
        }

        #endregion

        #region 数据明细-框架

        #region 公用业务方法

        /// <summary>
        /// 确定事件
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            OnMerge();
        }

        /// <summary>
        /// 回调函数
        /// </summary>
        public void Callback(IAsyncResult ar)
        {
            // AsyncState must be the Func<bool> that was passed to BeginInvoke. EndInvoke rethrows
            // any exception from that call and its bool result is discarded.
            if (ar == null)
                throw new ArgumentNullException("ar");

            Func<bool> caller = (Func<bool>)ar.AsyncState;
            caller.EndInvoke(ar);
        }

        protected List<Control> m_controlArray = new List<Control>();

        /// <summary>
        /// 用于处理报表合并的工作簿对应文件所在目录
        /// </summary>
        private Dictionary<string, string> m_mergeWorkbookDict = new Dictionary<string, string>();

        private Dictionary<string, string> m_filesFullNameDict = new Dictionary<string, string>();
        private Dictionary<string, int> m_fileCountDict = new Dictionary<string, int>();
        #endregion

        #region OnMerge

        /// <summary>
        /// 使用event关键字声明合并报表事件
        /// 声明委托类型变量事件
        /// </summary>
        public event DoMergeEventHanlder Merge;

        /// <summary>
        /// 定义委托类型
        /// </summary>
        public delegate bool DoMergeEventHanlder();

        /// <summary>
        /// 触发合并报表事件
        /// </summary>
        /// <remarks>
        /// 用来触发事件的方法,如果不是在类内部调用事件,必须由Onxxxx方法中间转,
        /// 因为事件的访问只能通过+/-进行.
        /// </remarks>
        public void OnMerge()
        {
            if (null != Merge)//确定事件被调用
            {
                Merge();
            }
        }

        /// <summary>
        /// 合并报表
        /// </summary>
        public bool DoMerge()
        {
            // This returns false only when DoMerge is called directly while nothing is subscribed
            // to Merge.
            if (null == Merge)
            {
                return false;
            }

            bool result = false;
            try
            {
                cmdOk.Enabled = false;
                cmdCancel.Enabled = false;

                // With xlErrorHandler, a user interrupt reaches the running code as a trappable
                // error. The matching end call sits in finally, so it also runs when RunAction
                // throws.
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);

                result = RunAction();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so result stays false.
                log.Error(ex);
            }
            finally
            {
                cmdOk.Enabled = true;
                cmdCancel.Enabled = true;

                KApplication.RunExcelApiActionsEnd(true, true, true);
            }

            return result;
        }

        /// <summary>
        /// 运行合并操作
        /// </summary>
        private bool RunAction()
        {
            int i_i = 0;
            int g = 0;
            int l_OutputRow = 0;
            int L_OutputRow2 = 0;
            int l_OutputCol = 0;
            string s = string.Empty;
            double dblProgress = 0;
            bool blnShowProgress = false;
            bool showProgress = false;
            Dictionary<string, int> dictSheetIndex = new Dictionary<string, int>();

            // Validation failures show a message and still return true, the same value as a
            // completed merge.
            if (String.IsNullOrEmpty(txtDirectory.TextBox.Text))
            {
                MessageBoxExt.Show("please_select_dir", this);
                return true;
            }

            if (lstMergeWorkbooks.Items.Count == 0)
            {
                MessageBoxExt.Show("no_need_merge_book_please_check_need_merge_book_list", this);
                return true;
            }

            #region 暂时屏蔽程序-进度条-范围,工作簿次数小于9时,不显示

            // The threshold comes from user config with a default of 9. With 10 listed workbooks
            // the progress bar appears; with 9 it does not. A non-numeric config value makes
            // Convert throw, which DoMerge catches.
            Int32 maxCount = Convert.ToInt32(UserConfigHelper.TryGetValue("FrmMergeWorkbook_MaxCount_ShowProgress", "9"));
            if(lstMergeWorkbooks.Items.Count > maxCount)
            {
                lblProgress.Visible = true;
                showProgress = true;
                lblSummary.Visible = true;
                // Pumping messages lets the newly shown progress controls paint before the merge
                // keeps the UI thread busy.
                new WindowsFormsApplicationBase().DoEvents();
            }

            #endregion

            WorksheetFunction t_WorksheetFunction = g_xlApp.WorksheetFunction;
            // xlWBATWorksheet creates a workbook with exactly one worksheet, which serves as the
            // placeholder sheet 1.
            Workbook t_xlOutWB = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);

            //工作表名称改成新文件名
            ((Worksheet)t_xlOutWB.Sheets[1]).Name = this.Text;
            // g holds the number of rows in a worksheet and is passed to NoRenameAction.
            g = ((Worksheet)t_xlOutWB.ActiveSheet).Rows.Count;
            // The placeholder's name is recorded at index 1 so the merge helpers start from a
            // dictionary that already contains it.
            dictSheetIndex.Add(this.Text, 1);

            // xlInWB is passed by ref so the helper can hand back the input workbook it last used.
            _Workbook xlInWB = null;

            #region 文件重命名方式
            if(optRename.Checked)
            {
                RenameAction(ref i_i, ref dblProgress, showProgress, dictSheetIndex, t_WorksheetFunction, t_xlOutWB, ref xlInWB);
            }
            #endregion
            #region 无文件重名方式
            else
            {
                NoRenameAction(ref i_i, g, ref l_OutputRow, ref L_OutputRow2, ref l_OutputCol, ref s, ref dblProgress, ref blnShowProgress, showProgress, dictSheetIndex, t_WorksheetFunction, t_xlOutWB, ref xlInWB);
            }
            #endregion
            #region 关闭工作簿

            //Sheet1工作表
            if (null != t_xlOutWB)
            {
                // More than one sheet means the helpers added merged sheets, so only the
                // placeholder is removed. Otherwise nothing was merged and the workbook is closed
                // without saving.
                if (t_xlOutWB.Sheets.Count > 1) 
                {
                    (t_xlOutWB.Sheets[1] as Worksheet).Delete();
                }
                else
                {
                    t_xlOutWB.Close(false, Type.Missing, Type.Missing);
                    MessageBoxExt.Show("is_not_exists_merge_sheets", this);
                }
            }
            #endregion

            // The progress controls are hidden only if the threshold check made them visible.
            if (showProgress)
            {
                lblProgress.Visible =false;
                lblSummary.Visible = false;
            }

            MessageBoxExt.Show("merge_sheets_done", this);
            return true;
        }

        #endregion
        #endregion
    }
}
