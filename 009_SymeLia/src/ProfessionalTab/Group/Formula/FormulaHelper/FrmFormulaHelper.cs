/*
 * Shows a dialog of formula templates read from an XML index in the current language directory,
 * grouped by category. The user can narrow the list by category or by description text, and fills
 * one cell-reference box per argument. On OK the chosen template's placeholders are filled with
 * those addresses and the result is written into the worksheet selection captured when the dialog
 * was created, along with a number format. The constructor loads the data and fills the lists.
 * Selecting a formula rebuilds the argument rows. OK runs GetSelectFealFormulaInfo and
 * GetRealFormula, then assigns Formula, Formula2 or FormulaArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using LANLAVAN.Language;
using log4net;
using System.Reflection;
using SymeLia.Common;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common.CustomControls;

namespace SymeLia.ProfessionalTab.Group.Formula.FormulaHelper
{
    public class FrmFormulaHelper : LANLAVAN.Dlg.FrmBase
    {
        #region 字段
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parallel lists: index i holds the label and reference box for argument i. Both are
        /// cleared and refilled each time a formula is selected.
        /// </summary>
        List<Label> showFormulaDesc = new List<Label>();
        List<LANLAVAN.CustomControls.KRefEdit> showFormulaRange = new List<LANLAVAN.CustomControls.KRefEdit>();

        /// <summary>
        /// Always the first combo entry, so combo index 0 means every category. doFilter compares
        /// the selected text against this same literal, so the two must stay equal.
        /// </summary>
        private static string s_ALL_Category = "所有";


        /// <summary>
        /// Templates keyed by their category attribute; each list keeps the order of the items in
        /// the XML file.
        /// </summary>
        Dictionary<string, List<InputFormulaModel>> m_kFormulaModels;
        /// <summary>
        /// Subset currently shown in lstFormula, rebuilt by the category handler and by doFilter.
        /// </summary>
        List<InputFormulaModel> m_filterFormulaModels;

        /// <summary>
        /// Inner text boxes of the current reference boxes, handed to ExcelRefEditManager. Stays
        /// null until a formula is first selected.
        /// </summary>
        List<TextBox> textBoxes;

        const string FUNC_INDEX_FILE = "func_index.xml";
        const string DEFAULT_NUMBER_FORMAT_LOCAL = "G/通用格式";
        /// <summary>
        /// When a referenced cell reports this format, the template's own default is used instead
        /// of it.
        /// </summary>
        const string DEFAULT_NUMBER_FORMAT = "General";
        /// <summary>
        /// Replaced on every argument rebuild; the previous instance is passed to
        /// ExcelRefEditManager.New.
        /// </summary>
        ExcelRefEditManager m_excelRefEditManager;

        /// <summary>
        /// COM range captured once at construction. OK writes here even if the sheet selection
        /// changes while the dialog is open.
        /// </summary>
        dynamic m_selectRange;
        #endregion

        #region 构造
        public FrmFormulaHelper()
        {
            // Read before any UI is built, so the target is whatever was selected when the dialog
            // opened.
            this.m_selectRange = SymeLia.Common.Connect.ExcelApp.Selection;
            // Order matters: InitCustomUI wires the handlers first, and InitData creates
            // m_filterFormulaModels and the dictionary before InitDataUI sets selections that fire
            // those handlers.
            InitializeComponent();
            InitCustomUI();
            InitFormulaLayout();
            this.InitData();
            this.InitDataUI(this.m_kFormulaModels);
        }
        #endregion

        #region 自定义函数
        private void InitData()
        {
            // Both collections must exist before InitDataUI runs, because setting the combo index
            // calls the category handler, which uses m_filterFormulaModels.
            this.m_kFormulaModels = new Dictionary<string, List<InputFormulaModel>>();
            this.m_filterFormulaModels = new List<InputFormulaModel>();

            InitFormulaModel();
        }

        /// <summary>
        /// 初始化控件控件状态
        /// </summary>
        private void InitDataUI(Dictionary<string, List<InputFormulaModel>> models)
        {
            this.cbxCategory.Items.Add(s_ALL_Category);
            foreach (var iCategory in models.Keys)
            {
                this.cbxCategory.Items.Add(iCategory);
                foreach (var item in models[iCategory])
                {
                    this.lstFormula.Items.Add(item);
                }
            }
            // Fires CbxCategory_SelectedIndexChanged, which clears lstFormula and refills it from
            // every category. That replaces the items added in the loop above with the same
            // models.
            this.cbxCategory.SelectedIndex = 0;

            // Items is never null; the list is empty when the XML file is missing. In that case no
            // argument rows are built and textBoxes stays null.
            if (this.lstFormula.Items != null && this.lstFormula.Items.Count > 0)
            {
                // Fires LstFormula_SelectedIndexChanged, which builds the argument rows for the
                // first formula.
                this.lstFormula.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 公式列表选择回调
        /// </summary>
        void LstFormula_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null when the list has just been cleared by a category change or a search, so the
            // argument rows are left as they were.
            var selectFormula = this.lstFormula.SelectedItem;
            if (selectFormula == null)
                return;
            var inputModel = (InputFormulaModel)selectFormula;
            // Splits the sample on Environment.NewLine, drops empty pieces and trims each line,
            // then rejoins them with one line break after each.
            var strSamples = inputModel.Sample.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder();
            foreach (var iSample in strSamples)
            {
                sb.AppendLine(iSample.Trim());
            }
            this.txtSample.Text = sb.ToString();
            this.lblFormulaDesc.Text = "公式描述: " + inputModel.DetailDescr;
            SetUIFormulaArgs(inputModel.Args);
        }

        private void InitFormulaModel()
        {
            var xmlDoc = new XmlDocument();
            // The index file lives in the current language directory. If it is missing, the error
            // is logged and the dictionary stays empty, so only the all-categories entry appears.
            var file = Path.Combine(LANLAVAN.Language.LanguageBaseHelperInfo.GetCurrentLanguageDir(), FUNC_INDEX_FILE);
            if (!File.Exists(file))
            {
                log.ErrorFormat("文件：{0}不存在！", file);
                return;
            }
            var isXls = SymeLia.Common.Connect.IsExcel();
            xmlDoc.Load(file);
            foreach (XmlElement ele in xmlDoc.SelectNodes("/SymeLia_func_set/Item"))
            {
                #region only excel or wps code
                // Absent attributes come back as empty strings and keep the item. Any non-empty
                // value must parse as a bool, otherwise bool.Parse throws and loading stops.
                var isOnlyExcelStr = ele.GetAttribute("onlyExcel");
                var isOnlyWPSStr = ele.GetAttribute("onlyEt");
                if (isXls)
                {
                    if (!(string.IsNullOrEmpty(isOnlyWPSStr)) && bool.Parse(isOnlyWPSStr))
                    {
                        continue;
                    }
                }
                else if (!(string.IsNullOrEmpty(isOnlyExcelStr)) && bool.Parse(isOnlyExcelStr))
                {
                    continue;
                }
                #endregion

                var model = new InputFormulaModel()
                {
                    Category = ele.GetAttribute("category"),
                    Descr = ele.GetAttribute("desc"),
                    DetailDescr = ele.GetAttribute("detail"),
                };
                // The order of Args/Item nodes fixes the argument index i, which matches
                // placeholder {i} in the Formula text.
                var argNodes = ele.SelectNodes("Args/Item");
                model.Args = new List<ArgInfo>();
                foreach (XmlElement argNode in argNodes)
                {
                    var argInfo = new ArgInfo();
                    argInfo.ArgName = argNode.GetAttribute("desc");
                    argInfo.ArgDetail = argNode.GetAttribute("detail");
                    model.Args.Add(argInfo);
                }
                // Formula, IsArray, NumberFormatIndex and DefaultNumberFormat are read without
                // null checks, so each item must contain them; only Sample is optional.
                model.Formula = ele.SelectSingleNode("Formula").InnerText.Trim();
                //Special Attribute
                var fomulaAttrs = ele.SelectSingleNode("Formula").Attributes;
                foreach (XmlAttribute attr in fomulaAttrs)
                {
                    if (attr.Name == "HasOptional")
                    {
                        model.HasOptional = bool.Parse(attr.Value);
                    }
                    else if (attr.Name == "IsDynamicArray")
                    {
                        model.IsDynamicArray = bool.Parse(attr.Value);
                    }
                    else if (attr.Name == "wps_et_spec" && !isXls && bool.Parse(attr.Value))
                    {
                        model.Formula = attr.Value;
                    }
                }
                model.Sample = ele.SelectSingleNode("Sample") == null ? "" : ele.SelectSingleNode("Sample").InnerText.Trim();
                model.IsArray = bool.Parse(ele.SelectSingleNode("IsArray").InnerText.Trim());
                model.NumberFormatIndex = ele.SelectSingleNode("NumberFormatIndex").InnerText.Trim();
                model.DefaultNumberFormat = ele.SelectSingleNode("DefaultNumberFormat").InnerText.Trim();
                // Groups models by category, creating the list on the first item seen for that
                // category.
                if (!this.m_kFormulaModels.ContainsKey(model.Category))
                {
                    this.m_kFormulaModels.Add(model.Category, new List<InputFormulaModel>() { model });
                }
                else
                {
                    this.m_kFormulaModels[model.Category].Add(model);
                }

            }
        }

        void InitCustomUI()
        {
            // Clears any designer items so InitDataUI starts from empty lists.
            this.cbxCategory.Items.Clear();
            this.lstFormula.Items.Clear();
            this.lstFormula.SelectedIndexChanged += LstFormula_SelectedIndexChanged;
            this.cbxCategory.SelectedIndexChanged += CbxCategory_SelectedIndexChanged;
            // Giving the read-only box an explicit BackColor lets it honor the blue ForeColor set
            // on the next line.
            this.txtSample.BackColor = this.txtSample.BackColor;
            this.txtSample.ForeColor = System.Drawing.Color.Blue;
        }

        // 根据选中的分类显示公式列表
        void CbxCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.m_filterFormulaModels.Clear();

            // Index 0 is the all-categories entry; any other index uses the selected text as the
            // dictionary key.
            if (this.cbxCategory.SelectedIndex == 0)
            {
                foreach (var iLlist in this.m_kFormulaModels.Keys)
                {
                    this.m_filterFormulaModels.AddRange(this.m_kFormulaModels[iLlist]);
                }
            }
            else
            {
                this.m_filterFormulaModels.AddRange(this.m_kFormulaModels[this.cbxCategory.SelectedItem.ToString()]);
            }
            // Replacing the items leaves no formula selected until the user picks one.
            this.ShowFormulaListUI();
        }

        void InitFormulaLayout()
        {
            this.tableLayoutPanelArgs.Controls.Clear();
        }

        void SetUIFormulaArgs(List<ArgInfo> args)
        {
            // Clears the layout and both parallel lists first, so row i, list index i and argument
            // i stay aligned.
            InitFormulaLayout();

            showFormulaDesc.Clear();
            showFormulaRange.Clear();

            if (textBoxes != null)
            {
                textBoxes.Clear();
                textBoxes = null;
            }
            // The designer gives tableLayoutPanelArgs four rows with FixedSize growth; rows are
            // placed by argument index.
            textBoxes = new List<TextBox>(args.Count);
            for (int i = 0; i < args.Count; i++)
            {
                textBoxes.Add(AddRefEdit(args[i], i));
            }

            m_excelRefEditManager = ExcelRefEditManager.New(m_excelRefEditManager, this, textBoxes.ToArray());
        }

        OutputFormulaInfo GetSelectFealFormulaInfo()
        {
            // Null when nothing is selected; OK then does nothing.
            if (this.lstFormula.SelectedItem == null)
            {
                return null;
            }
            InputFormulaModel selectInputModel = (InputFormulaModel)this.lstFormula.SelectedItem;
            var realArgs = GetUIFormulaArgsValue();
            // NumberFormatIndex must be an integer. A value of -1 means the template default is
            // used. Any other value selects an argument whose range supplies the format: with
            // index 1 and addresses ["A1:A10","B1"], B1's NumberFormat is read.
            var formatIndex = int.Parse(selectInputModel.NumberFormatIndex);
            string numberFormatLocal = "";
            if (formatIndex == -1)
            {
                numberFormatLocal = selectInputModel.DefaultNumberFormat;
            }
            else
            {
                string numberFormat = g_xlApp.Range[realArgs[formatIndex]].NumberFormat;
                numberFormatLocal = numberFormat.Equals(DEFAULT_NUMBER_FORMAT) ? selectInputModel.DefaultNumberFormat
                    : g_xlApp.Range[realArgs[formatIndex]].NumberFormatLocal;
            }
            // The default may itself be "General"; it is mapped to the localized name because
            // btnOK assigns it through NumberFormatLocal.
            if (numberFormatLocal == DEFAULT_NUMBER_FORMAT)
            {
                numberFormatLocal = DEFAULT_NUMBER_FORMAT_LOCAL;
            }
            var realFormula = GetRealFormula(selectInputModel.Formula, realArgs
                , selectInputModel.HasOptional, selectInputModel.IsArray);
            var result = new OutputFormulaInfo()
            {
                Formula = realFormula,
                IsArray = selectInputModel.IsArray,
                NumberFormatLocal = numberFormatLocal,
                IsSetNumberFormat = true,
                IsDynamicArray = selectInputModel.IsDynamicArray,
            };
            return result;
        }

        /// <summary>
        /// Prepends "=" and fills the {i} placeholders with string.Format, so literal braces in a
        /// template must be doubled. With optional arguments, each empty address has its ",{i}"
        /// removed and is skipped. For example, template "SUM({0},{1},{2})" with ["A1","B1",""]
        /// becomes "=SUM({0},{1})" and then "=SUM(A1,B1)".
        /// </summary>
        string GetRealFormula(string scrFormula, List<string> fullArgs, bool hasOptional, bool isArray)
        {
            scrFormula = "=" + scrFormula;
            if (!hasOptional)
            {
                return string.Format(scrFormula, fullArgs.ToArray());
            }
            var index = 0;
            var validArgs = new List<string>();
            foreach (var iArg in fullArgs)
            {
                if (string.IsNullOrEmpty(iArg))
                {
                    // For index 2 the format string yields the literal text ",{2}", which is
                    // removed together with its leading comma.
                    scrFormula = scrFormula.Replace(string.Format(",{{{0}}}", index), "");
                }
                else
                {
                    validArgs.Add(iArg);
                }
                index++;
            }
            return string.Format(scrFormula, validArgs.ToArray());
        }

        /// <summary>
        /// Addresses follow showFormulaRange order, which is the template's argument order.
        /// </summary>
        List<string> GetUIFormulaArgsValue()
        {
            var result = new List<string>();
            foreach (var iRangeTextBox in showFormulaRange)
            {
                result.Add(iRangeTextBox.Address);
            }
            return result;

        }

        /// <summary>
        /// Creates one label and reference box for argument index, registers them in the parallel
        /// lists, and places them in columns 0 and 1 of row index.
        /// </summary>
        private TextBox AddRefEdit(ArgInfo argInfo, int index)
        {
            LANLAVAN.CustomControls.KRefEdit refEdit = new LANLAVAN.CustomControls.KRefEdit();
            Label label = new Label();
            showFormulaRange.Add(refEdit);
            showFormulaDesc.Add(label);

            // refEdit
            refEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            refEdit.IsShowValue = false;
            refEdit.SelectRange = null;
            refEdit.Tag = index;
            refEdit.Size = new System.Drawing.Size(240, 23);
            refEdit.TabIndex = 0;
            //show detail 
            refEdit.CurrentTextBox.Tag = argInfo;
            refEdit.CurrentTextBox.Enter += CurrentTextBox_Enter;
            // label
            label.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label.AutoSize = true;
            label.Size = new System.Drawing.Size(41, 12);
            label.Tag = index;
            label.TabIndex = 1;
            label.Text = argInfo.ArgName;

            this.tableLayoutPanelArgs.Controls.Add(label, 0, index);
            this.tableLayoutPanelArgs.Controls.Add(refEdit, 1, index);

            return refEdit.CurrentTextBox;
        }

        void CurrentTextBox_Enter(object sender, EventArgs e)
        {
            // Only the inner text boxes created in AddRefEdit are wired to this handler, and each
            // carries an ArgInfo in Tag.
            var textBox = sender as TextBox;
            if (textBox.Tag != null)
            {
                var argInfo = (ArgInfo)textBox.Tag;
                this.txtArgDetail.Text = string.Format("{0} {1}", argInfo.ArgName, argInfo.ArgDetail);
            }
        }
        #region 搜索
        // 开启关闭下方搜索框
        private void chxFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The search box is editable only while the checkbox is ticked.
            this.txtFilter.ReadOnly = !this.chxFilter.Checked;

            if (this.chxFilter.Checked)
            {
                doFilter();
            }
            else
            {
                // Unticking restores the plain category listing by reusing the category handler,
                // which ignores its arguments.
                this.CbxCategory_SelectedIndexChanged(null, null);
            }
        }

        // 在搜索框中按回车后进行搜索
        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // A search runs only when Enter is pressed, not on each keystroke.
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            this.doFilter();
        }


        private void doFilter()
        {
            var filterKey = this.txtFilter.Text;
            // Replaces the field with a new list rather than clearing it; ShowFormulaListUI reads
            // whichever list the field holds.
            this.m_filterFormulaModels = new List<InputFormulaModel>();
            // 如果没有搜索关键字则不进行搜索
            if (string.IsNullOrEmpty(filterKey))
            {
                if (this.cbxCategory.SelectedItem.ToString() == "所有")
                {
                    foreach (var iLlist in this.m_kFormulaModels)
                    {
                        this.m_filterFormulaModels.AddRange(iLlist.Value);
                    }
                }
                else
                {
                    this.m_filterFormulaModels.AddRange(this.m_kFormulaModels[this.cbxCategory.SelectedItem.ToString()]);
                }

                this.ShowFormulaListUI();
                return;
            }
            // 如果选择的分类是全部则检查全部分类
            if (this.cbxCategory.SelectedIndex == 0)
            {
                foreach (var iLlist in this.m_kFormulaModels.Keys)
                {
                    foreach (var iModel in this.m_kFormulaModels[iLlist])
                    {
                        // Case-sensitive substring test on Descr within the current scope, so
                        // "SUM" matches "SUMIF" but not "sum".
                        if (iModel.Descr.Contains(filterKey))
                        {
                            this.m_filterFormulaModels.Add(iModel);
                        }
                    }
                }
            }
            // 如果不是全部则在当分类列表中搜索
            else
            {
                foreach (var iModel in this.m_kFormulaModels[this.cbxCategory.SelectedItem.ToString()])
                {
                    if (iModel.Descr.Contains(filterKey))
                    {
                        this.m_filterFormulaModels.Add(iModel);
                    }
                }
            }
            this.ShowFormulaListUI();
        }
        /// <summary>
        /// 根据过滤options显示公式列表
        /// </summary>
        void ShowFormulaListUI()
        {
            // Clearing the items drops the current selection, which fires
            // LstFormula_SelectedIndexChanged with a null item.
            this.lstFormula.Items.Clear();
            foreach (var iModel in this.m_filterFormulaModels)
            {
                this.lstFormula.Items.Add(iModel);
            }
        }
        #endregion
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If no selection was captured, OK does nothing and the dialog stays open.
            if (this.m_selectRange == null)
            {
                return;
            }

            OutputFormulaInfo info = this.GetSelectFealFormulaInfo();
            if (info == null)
            {
                return;
            }


            try
            {
                // A legacy array formula goes to FormulaArray. A dynamic-array formula goes to
                // Formula2, and any other formula to Formula.
                if (!info.IsArray)
                {
                    if (!info.IsDynamicArray)
                    {
                        this.m_selectRange.Formula = info.Formula;
                    }
                    else
                    {
                        this.m_selectRange.Formula2 = info.Formula;
                    }
                }
                else
                {
                    this.m_selectRange.FormulaArray = info.Formula;
                }

                // GetSelectFealFormulaInfo always sets IsSetNumberFormat, so the format is applied
                // whenever one was resolved.
                if ((info.NumberFormatLocal != null) && info.IsSetNumberFormat)
                {
                    this.m_selectRange.NumberFormatLocal = info.NumberFormatLocal;
                }


            }
            catch (Exception ex)
            {
                // A failed assignment is logged, and the dialog still closes below.
                log.InfoFormat("赋（数组）公式: {0} 出错！", info.Formula);
                log.Error(ex);
            }
            this.Close();
        }

        void FrmFormulaHelper_Activated(object sender, EventArgs e)
        {
            // textBoxes is null until a formula has been selected, and empty for a template with
            // no arguments.
            if (this.textBoxes == null)
                return;
            if (textBoxes.Count > 0)
            {
                //set focus 
                this.textBoxes[0].Focus();
            }
        }

        #endregion

        private void FrmFormulaHelper_Load(object sender, EventArgs e)
        {
            SetHelpLink(Height, false);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbxCategory = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.chxFilter = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lstFormula = new System.Windows.Forms.ListBox();
            this.tableLayoutPanelArgs = new System.Windows.Forms.TableLayoutPanel();
            this.txtArgDetail = new System.Windows.Forms.TextBox();
            this.txtSample = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblFormulaDesc = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cbxCategory
            // 
            this.cbxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCategory.FormattingEnabled = true;
            this.cbxCategory.Location = new System.Drawing.Point(103, 14);
            this.cbxCategory.Margin = new System.Windows.Forms.Padding(4);
            this.cbxCategory.Name = "cbxCategory";
            this.cbxCategory.Size = new System.Drawing.Size(276, 23);
            this.cbxCategory.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(75, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "公式类别:";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(484, 14);
            this.txtFilter.Margin = new System.Windows.Forms.Padding(4);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.ReadOnly = true;
            this.txtFilter.Size = new System.Drawing.Size(215, 25);
            this.txtFilter.TabIndex = 15;
            this.txtFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyDown);
            // 
            // chxFilter
            // 
            this.chxFilter.AutoSize = true;
            this.chxFilter.Location = new System.Drawing.Point(404, 16);
            this.chxFilter.Margin = new System.Windows.Forms.Padding(4);
            this.chxFilter.Name = "chxFilter";
            this.chxFilter.Size = new System.Drawing.Size(67, 19);
            this.chxFilter.TabIndex = 14;
            this.chxFilter.Text = "搜索:";
            this.chxFilter.UseVisualStyleBackColor = true;
            this.chxFilter.CheckedChanged += new System.EventHandler(this.chxFilter_CheckedChanged);
            // 
            // lstFormula
            // 
            this.lstFormula.FormattingEnabled = true;
            this.lstFormula.ItemHeight = 15;
            this.lstFormula.Location = new System.Drawing.Point(16, 59);
            this.lstFormula.Margin = new System.Windows.Forms.Padding(4);
            this.lstFormula.Name = "lstFormula";
            this.lstFormula.ScrollAlwaysVisible = true;
            this.lstFormula.Size = new System.Drawing.Size(363, 514);
            this.lstFormula.TabIndex = 101;
            this.toolTip1.SetToolTip(this.lstFormula, "选择一个公式");
            // 
            // tableLayoutPanelArgs
            // 
            this.tableLayoutPanelArgs.ColumnCount = 2;
            this.tableLayoutPanelArgs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.11848F));
            this.tableLayoutPanelArgs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.88152F));
            this.tableLayoutPanelArgs.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanelArgs.Location = new System.Drawing.Point(404, 119);
            this.tableLayoutPanelArgs.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanelArgs.Name = "tableLayoutPanelArgs";
            this.tableLayoutPanelArgs.RowCount = 4;
            this.tableLayoutPanelArgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelArgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelArgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelArgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelArgs.Size = new System.Drawing.Size(563, 134);
            this.tableLayoutPanelArgs.TabIndex = 102;
            // 
            // txtArgDetail
            // 
            this.txtArgDetail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtArgDetail.Location = new System.Drawing.Point(441, 301);
            this.txtArgDetail.Margin = new System.Windows.Forms.Padding(4);
            this.txtArgDetail.Multiline = true;
            this.txtArgDetail.Name = "txtArgDetail";
            this.txtArgDetail.ReadOnly = true;
            this.txtArgDetail.Size = new System.Drawing.Size(525, 55);
            this.txtArgDetail.TabIndex = 103;
            // 
            // txtSample
            // 
            this.txtSample.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSample.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSample.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSample.Location = new System.Drawing.Point(441, 395);
            this.txtSample.Margin = new System.Windows.Forms.Padding(4);
            this.txtSample.Multiline = true;
            this.txtSample.Name = "txtSample";
            this.txtSample.ReadOnly = true;
            this.txtSample.Size = new System.Drawing.Size(525, 146);
            this.txtSample.TabIndex = 104;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(671, 559);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 29);
            this.btnCancel.TabIndex = 106;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(463, 559);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 29);
            this.btnOK.TabIndex = 105;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(404, 278);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 15);
            this.label2.TabIndex = 107;
            this.label2.Text = "参数说明:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(404, 376);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 15);
            this.label3.TabIndex = 108;
            this.label3.Text = "示例:";
            // 
            // lblFormulaDesc
            // 
            this.lblFormulaDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblFormulaDesc.Location = new System.Drawing.Point(404, 59);
            this.lblFormulaDesc.Margin = new System.Windows.Forms.Padding(4);
            this.lblFormulaDesc.Multiline = true;
            this.lblFormulaDesc.Name = "lblFormulaDesc";
            this.lblFormulaDesc.ReadOnly = true;
            this.lblFormulaDesc.Size = new System.Drawing.Size(563, 52);
            this.lblFormulaDesc.TabIndex = 109;
            // 
            // FrmFormulaHelper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(991, 602);
            this.Controls.Add(this.lblFormulaDesc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtSample);
            this.Controls.Add(this.txtArgDetail);
            this.Controls.Add(this.tableLayoutPanelArgs);
            this.Controls.Add(this.lstFormula);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.cbxCategory);
            this.Controls.Add(this.chxFilter);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "FrmFormulaHelper";
            this.Text = "公式模板";
            this.Activated += new System.EventHandler(this.FrmFormulaHelper_Activated);
            this.Load += new System.EventHandler(this.FrmFormulaHelper_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.chxFilter, 0);
            this.Controls.SetChildIndex(this.cbxCategory, 0);
            this.Controls.SetChildIndex(this.txtFilter, 0);
            this.Controls.SetChildIndex(this.lstFormula, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanelArgs, 0);
            this.Controls.SetChildIndex(this.txtArgDetail, 0);
            this.Controls.SetChildIndex(this.txtSample, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.lblFormulaDesc, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox cbxCategory;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.CheckBox chxFilter;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListBox lstFormula;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelArgs;
        /// <summary>
        /// Filled by CurrentTextBox_Enter with the focused argument's name and detail.
        /// </summary>
        private System.Windows.Forms.TextBox txtArgDetail;
        /// <summary>
        /// Shows the selected template's sample, one trimmed line per entry.
        /// </summary>
        private System.Windows.Forms.TextBox txtSample;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// A read-only multiline TextBox, filled with the selected template's detail description.
        /// </summary>
        private System.Windows.Forms.TextBox lblFormulaDesc;

        #endregion

    }
}
