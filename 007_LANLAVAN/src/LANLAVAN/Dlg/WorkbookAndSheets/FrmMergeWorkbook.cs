/*
 * Merges the workbooks in lstMergeWorkbooks into one new workbook created in g_xlApp. Clicking OK
 * raises the Merge event, and the Load handler subscribes DoMerge to it. DoMerge locks the OK and
 * Cancel buttons, wraps the work in KApplication start and end calls, and runs RunAction.
 * RunAction checks the inputs, may show a progress bar, and creates the target workbook with a
 * placeholder sheet. It then hands the rest of the work to RenameAction, and finally removes the
 * placeholder or discards the workbook if it is still empty.
 */
using LANLAVAN.Language;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using log4net;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmMergeWorkbook : FrmBase
    {        
        public FrmMergeWorkbook()
        {
            InitializeComponent();
            
            // Turns off the WinForms check on controls used from a thread other than their
            // creator, so such access does not throw InvalidOperationException.
            CheckForIllegalCrossThreadCalls = false;
        }

        private void FrmMergeWorkbook_Load(object sender, EventArgs e)
        {            
            //将需要在执行过程中禁用的控件加入集合
            m_controlArray.Add(cmdAdd);
            m_controlArray.Add(cmdRemove);
            m_controlArray.Add(cmdAddAll);
            m_controlArray.Add(cmdRemoveAll);

            //记下初始摘要信息
            m_lblCaption = lblSummary.Text;

            //设置“工作簿所在目录”控件标题文本
            txtDirectory.Title = LanguageHelper.GetValue("select_merge_workbook_located_dir");

            //上次选择工作簿目录存在则初始化
            string strWorkbookLocatedDirectory = UserConfigHelper.GetValue(MergeWorkbookConfig.MergeWorkbookLastDir);
            // A saved directory is applied only when it is non-empty; otherwise the picker keeps
            // its default start folder.
            if (!string.IsNullOrEmpty(strWorkbookLocatedDirectory))
            {
                //设置"工作簿所在目录"
                txtDirectory.InitialFileName = strWorkbookLocatedDirectory;
            }

            //给“合并”按钮添加事件
            Merge += new DoMergeEventHanlder(DoMerge);
        }

        /// <summary>
        /// Until the Load handler subscribes DoMerge, raising this event through OnMerge does
        /// nothing.
        /// </summary>
        public event DoMergeEventHanlder Merge;

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //更新进度
        private void UpdateProgress(int value)
        {            
            lblProgress.Value =  value;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            OnMerge();
        }

        /// <summary>
        //使用异步事件合并Excel文件时的回调事件
        /// </summary>
        /// <param name="ar"></param>
        public void Callback(IAsyncResult ar)
        {
            if (ar == null)
                throw new ArgumentNullException("ar");

            // The AsyncState must be the Func<bool> that began the asynchronous call; EndInvoke
            // completes that call and rethrows any exception raised inside it.
            var caller = (Func<bool>)ar.AsyncState;
            caller.EndInvoke(ar);
        }

        /// <summary>
        /// 触发“合并”事件
        /// </summary>
        public void OnMerge()
        {
            //触发“合并”事件
            if (Merge != null)
                Merge();
        }

        //执行“合并”的过程
        public bool DoMerge()
        {
            //如果未订阅“合并”按钮的事件，则退出继续执行
            if (Merge == null)
                //返回false表示为正常执行
                return false;

            // Holds RunAction's result; it stays false if RunAction throws, because the catch
            // block only logs.
            bool bHasError = false;  //是否发生错误
            try
            {
                //设置窗体状态                
                cmdOk.Enabled = false;
                cmdCancel.Enabled = false;
                //应用程序启动之前执行
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);

                //执行实际操作
                bHasError =  RunAction();              
            }
            catch (Exception ex)
            {
                // The exception is swallowed here, while the finally block still re-enables the
                // buttons and ends the Excel actions.
                log.Error(ex);
            }
            finally
            {
                //设置窗体状态
                cmdOk.Enabled = true;
                cmdCancel.Enabled = true;
                //执行结束之后执行
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
            }

            //返回是否发生错误
            return bHasError;
        }
        
        //运行合并动作
        private bool RunAction()
        {            
            // Passed by reference to RenameAction; this method does not read it afterwards.
            int iCase = 0;  //一个标记，用于记录“待合并表格”列表中的过程            
            bool bShowProgress = false;  //是否显示进度条            
            Dictionary<string, int> dicMergedSheetName = new Dictionary<string, int>();  //已存在合并的表名称集合

            //未选择目录
            if (String.IsNullOrEmpty(txtDirectory.TextBox.Text))
            {
                MessageBoxExt.Show("please_select_dir", this);
                // Returning before the target workbook is created leaves nothing in Excel to clean
                // up.
                return true;
            }

            //没有待合并的工作簿
            if (lstMergeWorkbooks.Items.Count == 0)
            {
                MessageBoxExt.Show("no_need_merge_book_please_check_need_merge_book_list", this);
                return true;
            }

            //显示进度条的阀值
            int iMaxCountVisibleProgressBar = Convert.ToInt32(UserConfigHelper.TryGetValue("FrmMergeWorkbook_MaxCount_ShowProgress", "9"));
            // The threshold comes from user config and defaults to 9, so 10 listed workbooks show
            // the bar and 9 do not. A non-numeric setting makes Convert.ToInt32 throw, which
            // DoMerge catches.
            if (lstMergeWorkbooks.Items.Count > iMaxCountVisibleProgressBar)
            {
                lblProgress.Visible = true;  //显示进度条     
                bShowProgress = true;  //是否显示进度条
                // Pending window messages are then pumped so the bar and summary are painted
                // before the blocking merge starts.
                lblSummary.Visible = true;

                //处理界面上等待中的消息
                new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase().DoEvents();
            }

            //创建对象
            WorksheetFunction workSheetFunc = g_xlApp.WorksheetFunction;
            // xlWBATWorksheet creates a workbook with a single sheet. The "N" GUID format yields
            // 32 hex digits, which are cut to 31, Excel's sheet-name length limit. That name is
            // recorded with count 1 so RenameAction sees it as taken.
            Workbook wbMerge = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
            //以随机数作为工作表名称
            string strRandomName = Guid.NewGuid().ToString("N").Substring(0, 31);
            ((Worksheet)(wbMerge.Sheets[1])).Name = strRandomName;
            
            //以随机的工作表名称先占位置
            dicMergedSheetName.Add(((Worksheet)(wbMerge.Sheets[1])).Name, 1);

            //获取工作表命名规则
            WorksheetNamingRule rule = GetWorksheetNamingRule();

            //执行重命名操作
            RenameAction(ref iCase, bShowProgress, dicMergedSheetName, workSheetFunc, wbMerge, rule);

            // More than one sheet means RenameAction added at least one, so the placeholder at
            // index 1 can go. If only the placeholder remains, the workbook is closed unsaved.
            if (wbMerge != null)
            {
                //如果达到两张或以上的工作表，则删除第一张表
                if (wbMerge.Sheets.Count > 1)
                {
                    ((Worksheet)(wbMerge.Sheets[1])).Delete();
                }
                else
                {
                    //关闭新建的工作簿，不保存
                    wbMerge.Close(false);

                    //没有合并表数据
                    MessageBoxExt.Show("is_not_exists_merge_sheets", this);
                }
            }

            // The bar and summary are hidden only when they were shown above.
            if (bShowProgress)
            {
                lblProgress.Visible = false;  //隐藏进度条     
                lblSummary.Visible = false;
            }

            //提示完成
            MessageBoxExt.Show("merge_sheets_done", this);
            // Every path of this method returns true, and DoMerge passes that value back
            // unchanged.
            return true;
        }

        /// <summary>
        /// 获取工作表命名规则
        /// </summary>
        /// <returns></returns>
        private WorksheetNamingRule GetWorksheetNamingRule()
        {
            // Radio buttons are checked in order: radShtName, then radioOnlyWorkbook. Any other
            // state falls through to the combined workbook-and-worksheet rule.
            WorksheetNamingRule rule = WorksheetNamingRule.SourceWorksheetName;
            if (radShtName.Checked)
                rule = WorksheetNamingRule.SourceWorksheetName;
            else if (radioOnlyWorkbook.Checked)
                rule = WorksheetNamingRule.SourceWorkbookName;
            else
                rule = WorksheetNamingRule.SourceWorkbook_WorkeheetName;

            return rule;
        }
    }
}
