/*
 * Lets the user pick folders of Excel workbooks, choose which files to convert and how, and then
 * hands them to FormatConvertCore. Adding a folder builds a checkbox tree whose node Tags each
 * hold a ConvertFormatDir. The list on the right shows the ConvertFormatFile entries of the
 * selected node, and its check marks are copied back into those objects. The conversion type
 * decides which file extensions are listed, so changing it rebuilds every folder's file list. On
 * OK, checked files in checked folders are gathered, validated and passed with the option settings
 * to the converter, and then the dialog closes.
 */
using Microsoft.Office.Core;

using SymeLia.ProfessionalTab.Group.TabPage;
using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.Units;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab.Group.Workbook
{
    public class FrmFormatConverter : LANLAVAN.Dlg.FrmBase
    {
        /// <summary>
        /// Maps the native handle returned by WinApiDefine.GetFocus to a WinForms control, or to
        /// null when the handle has no managed control. The check buttons use it to decide whether
        /// they act on the tree or on the list.
        /// </summary>
        public Control GetFocus()   // 获取当前焦点控件
        {
            IntPtr hwnd = WinApiDefine.GetFocus();
            return Control.FromHandle(hwnd);
        }

        #region 属性定义

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The order in which these three strings are added to cmbFormat fixes their SelectedIndex
        /// values (0, 1, 2), which SelectConvertType and AddFiles both switch on.
        /// </summary>
        public static readonly string Excel2003To2007 = "Excel 2003（.xls） =》 Excel2007或更高 (.xlsx; .xlsm)";

        public static readonly string Excel2007To2003 = "Excel2007或更高 (.xlsx; .xlsm) =》 Excel 2003（.xls）";

        public static readonly string Excel2Pdf = "Excel =》 PDF";

        /// <summary>
        /// Set while a button handler changes check states in bulk, so that treeDirs_AfterCheck,
        /// treeDirs_AfterSelect and lstFiles_ItemChecked return at once instead of cascading or
        /// syncing item by item.
        /// </summary>
        private bool m_runMethod;

        /// <summary>
        /// Re-entry guard for the tree handlers: it is set while a handler changes child nodes or
        /// rebuilds the list, so the events those changes raise are ignored.
        /// </summary>
        private bool m_triggerEvent;

        #endregion

        #region 方法

        /// <summary>
        /// InitializeComponent already wires cmbFormat.SelectedIndexChanged, so setting index 0 in
        /// InitFomratControl runs RefreshNode on the still empty tree, which has no effect.
        /// </summary>
        public FrmFormatConverter()
        {
            InitializeComponent();
            InitFomratControl();
            InitFilesControl();

            cmbFormat.Focus();
        }

        private void InitFomratControl()
        {
            cmbFormat.Items.Add(Excel2003To2007);
            cmbFormat.Items.Add(Excel2007To2003);
            cmbFormat.Items.Add(Excel2Pdf);
            cmbFormat.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the name and modified-time columns get fixed widths; the type and size columns keep
        /// their designer widths.
        /// </summary>
        private void InitFilesControl()
        {
            lstFiles.View = View.Details;
            lstFiles.GridLines = true;

            lstFiles.Columns[0].Width = 180;
            lstFiles.Columns[1].Width = 140;
        }

        #endregion

        #region 事件方法
        private void FrmFormatConverter_Load(object sender, EventArgs e)
        {
            cmbFormat.SelectedIndex = 0;
        }

        /// <summary>
        /// Uses keyboard focus to pick the target: the file list if it has focus, otherwise the
        /// whole tree if it has focus, otherwise nothing. m_runMethod is raised first so that the
        /// check events fired here are ignored.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            m_runMethod = true;

            Control currControl = GetFocus();
            if (currControl is ListView)
            {
                // Because m_runMethod blocks lstFiles_ItemChecked, each item's ConvertFormatFile
                // is updated directly in the loop.
                foreach (ListViewItem currItem in lstFiles.Items)
                {
                    currItem.Checked = true;
                    ((ConvertFormatFile)currItem.Tag).Checked = currItem.Checked;
                }
                m_runMethod = false;
                return;
            }

            // Checks every root and, through SetTreeNodeChecked, every descendant, and then
            // redraws the list for the selected node.
            if (currControl is TreeView)
            {
                foreach (TreeNode node in treeDirs.Nodes)
                {
                    node.Checked = true;
                    SetTreeNodeChecked(node, true);
                }
                UpdateListFile();
            }

            m_runMethod = false;
        }

        /// <summary>
        /// Inverts check marks. In the tree, each node flips its own state and does not copy its
        /// parent's. For example, a checked root with an unchecked child ends up as an unchecked
        /// root with a checked child.
        /// </summary>
        private void btnSelectPart_Click(object sender, EventArgs e)
        {
            m_runMethod = true;

            Control currControl = GetFocus();
            if (currControl is ListView)
            {
                foreach (ListViewItem currItem in lstFiles.Items)
                {
                    currItem.Checked = !currItem.Checked;
                    ((ConvertFormatFile)currItem.Tag).Checked = currItem.Checked;
                }

                m_runMethod = false;
                return;
            }

            if (currControl is TreeView)
            {
                foreach (TreeNode node in treeDirs.Nodes)
                {
                    node.Checked = !node.Checked;
                    SetTreeNodeChecked(node, null);
                }
                UpdateListFile();
            }

            m_runMethod = false;
        }

        /// <summary>
        /// A value forces every descendant to that state, and null toggles each descendant on its
        /// own. The node passed in is not changed, so callers set it themselves.
        /// </summary>
        private void SetTreeNodeChecked(TreeNode treeNode, bool? value)
        {
            if (treeNode == null)
            {
                return;
            }

            if (treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode node in treeNode.Nodes)
                {
                    if (value.HasValue)
                    {
                        node.Checked = value.Value;
                    }
                    else
                    {
                        node.Checked = !node.Checked;
                    }
                    SetTreeNodeChecked(node, value);
                }
            }
        }

        /// <summary>
        /// Removes the selected node together with its whole subtree, so none of those folders'
        /// files reach GetConvertFormatFiles afterwards.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (treeDirs.SelectedNode != null)
            {
                treeDirs.SelectedNode.Remove();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Checks for files before the output folder, so an empty selection reports first.
        /// Whitespace alone counts as an empty output folder.
        /// </summary>
        private bool VerifyValidity(List<ConvertFormatFile> convertFormatFiles)
        {
            if (convertFormatFiles.Count == 0)
            {
                MessageBoxExt.Show(@"没有要转化的文件！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(destDir.TextBox.Text.Trim()))
            {
                MessageBoxExt.Show(@"输出目录不能为空！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                destDir.TextBox.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each chosen file gets SrcRootpath from its folder's RootPath, which is the folder the
        /// user added, before it is handed to the converter. Subfolder nodes are read as well.
        /// </summary>
        private List<ConvertFormatFile> GetConvertFormatFiles(TreeNodeCollection nodes = null)
        {
            var convertFormatFiles = new List<ConvertFormatFile>();
            foreach (TreeNode node in nodes ?? treeDirs.Nodes)
            {
                if (node.Checked)
                {
                    var convertFormatDir = (ConvertFormatDir)node.Tag;
                    foreach (ConvertFormatFile currFile in convertFormatDir.Files)
                    {
                        if (currFile.Checked)
                        {
                            currFile.SrcRootpath = convertFormatDir.RootPath;
                            convertFormatFiles.Add(currFile);
                        }
                    }
                }
                // The recursion runs even when the node itself is unchecked, so checked subfolders
                // under an unchecked parent still contribute their files.
                convertFormatFiles.AddRange(GetConvertFormatFiles(node.Nodes));
            }

            return convertFormatFiles;
        }

        /// <summary>
        /// SelectConvertType and GetSameFileReplaceRule are evaluated while the option object is
        /// built, before the try block, so their exceptions are not caught here. Converter failures
        /// are logged, the form is shown again in finally, and it closes either way.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            List<ConvertFormatFile> convertFormatFiles = GetConvertFormatFiles();

            if (!VerifyValidity(convertFormatFiles))
            {
                return;
            }

            MessageBoxExt.Show("1、请确认要转换的文件处于关闭状态\n\n2、如果从xls转为xlsx或xlsm，最好 勾选 \"信任对 VBA 工程对象模型的访问\"，这样会优先将xls => xlsx\n\n3、如果选择转为pdf，则文档本身内容不能为空, 否则会弹出【空文档】提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            var core = new FormatConvertCore();
            var formatConvertOption = new FormatConvertOption
                {
                    ConvertFormatFiles = convertFormatFiles,
                    FormatConvertOutPut = new FormatConvertResult
                        {
                            ConvertType = SelectConvertType(),
                                DestDir = destDir.TextBox.Text.Trim(),
                                RecursionAddDir = chkAddChildDir.Checked,
                                DeleteScrFile = chkChangeAfterDeleteScrFile.Checked,
                                KeepScrFileModfiyDateime = chkRetainScrFileDatetimer.Checked,
                                KeepScrFile4DirStructure = chkChangeRetainFileDir.Checked,
                                SameFileReplaceRule = GetSameFileReplaceRule(),
                        },
                };

            try
            {
                // The dialog is hidden while the conversion runs.
                Visible = false;
                core.Invoke(formatConvertOption, true);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                Visible = true;
            }

            Close();
        }

        /// <summary>
        /// Checks the radio buttons in a fixed order. radForceReplace starts checked in the
        /// designer, so the exception is reached only if none of the three is checked.
        /// </summary>
        private SameFileReplaceRule GetSameFileReplaceRule()
        {
            if (radForceReplace.Checked)
            {
                return SameFileReplaceRule.ForceReplace;
            }

            if (radKeep.Checked)
            {
                return SameFileReplaceRule.ReplaceAndKeepDstFile;
            }

            if (radSkip.Checked)
            {
                return SameFileReplaceRule.Skip;
            }

            throw new Exception(@"不支持的替换文件类型！");
        }

        /// <summary>
        /// Index -1, with no selection, reaches the default branch and throws.
        /// </summary>
        private ConvertType SelectConvertType()
        {
            switch (cmbFormat.SelectedIndex)
            {
                case 0:
                    return ConvertType.Xls2XlsmOrXlsx;
                case 1:
                    return ConvertType.Xlsm2Xls;
                case 2:
                    return ConvertType.File2Pdf;
                default:
                    throw new Exception(@"不匹配的转化类型！");
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string selectDir = SelectDirs();
            if (selectDir == null)
            {
                MessageBoxExt.Show(@"未选中任何目录");
                return;
            }

            TreeNode newAddNode = AddDirRootPath(selectDir);
            if (newAddNode != null)
            {
                treeDirs.SelectedNode = newAddNode;
                newAddNode.Expand();
            }
        }

        /// <summary>
        /// Uses Excel's own folder picker through Connect.ExcelApp. Show returns -1 when the user
        /// confirms, and SelectedItems is 1-based, so Item(1) is the single chosen folder.
        /// Cancelling yields null.
        /// </summary>
        private string SelectDirs()
        {
            Microsoft.Office.Core.FileDialog fileDialog = Connect.ExcelApp.FileDialog[MsoFileDialogType.msoFileDialogFolderPicker];
            fileDialog.AllowMultiSelect = false;
            fileDialog.ButtonName = @"选择要转化的目录";
            fileDialog.Title = cmbFormat.SelectedText;
            if (fileDialog.Show() == -1)
                return fileDialog.SelectedItems.Item(1);

            return null;
        }

        /// <summary>
        /// Returns null without changes when a root node already has exactly this path text. The
        /// comparison is ordinal, so a path that differs only in letter case is added again. Only
        /// root nodes are compared, so a folder already shown as a subfolder can also be added as a
        /// root.
        /// </summary>
        private TreeNode AddDirRootPath(string addDir)
        {
            foreach (TreeNode currNode in treeDirs.Nodes)
            {
                if (currNode.Text.Equals(addDir))
                {
                    MessageBoxExt.Show(string.Format(@"已经添加了路径。 {0}", addDir), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }

            var directoryInfo = new DirectoryInfo(addDir);
            var rootConvertFormatDir = new ConvertFormatDir()
                {
                    DirName = directoryInfo.Name,
                        FullPath = directoryInfo.FullName,
                        RootPath = addDir,
                };

            AddFiles(rootConvertFormatDir);

            // Setting Checked here raises no cascade: the node is not yet in the tree, and
            // programmatic checks carry TreeViewAction.Unknown, which treeDirs_AfterCheck ignores.
            var rootTreeNode = new TreeNode(addDir)
                {
                    Tag = rootConvertFormatDir,
                    Text = addDir,
                    Checked = true,

                };
            treeDirs.Nodes.Add(rootTreeNode);

            // With the subfolder option off, the tree holds only this folder and its top-level
            // files.
            if (!chkAddChildDir.Checked)
            {
                return rootTreeNode;
            }

            // Direct subfolders are built here and deeper levels by GetNode. Every level keeps
            // RootPath = addDir. For example, adding C:\A with A\B\C gives the nodes "C:\A" > "B"
            // > "C", all with RootPath "C:\A".
            DirectoryInfo[] subDir = directoryInfo.GetDirectories();

            foreach (DirectoryInfo currDir in subDir)
            {
                TreeNode newNode = rootTreeNode.Nodes.Add(currDir.Name);
                newNode.Checked = true;
                var currFormatDir = new ConvertFormatDir
                {
                    DirName = currDir.Name,
                    FullPath = currDir.FullName,
                    RootPath = addDir,
                };


                AddFiles(currFormatDir);

                newNode.Tag = currFormatDir;
                GetNode(newNode, currDir.FullName, addDir);
            }

            return rootTreeNode;
        }

        /// <summary>
        /// Depth-first walk that adds a checked node and a ConvertFormatDir for each subfolder of
        /// currentPath. parentDir is passed down unchanged as the RootPath. The return value is
        /// always true.
        /// </summary>
        private bool GetNode(TreeNode treeNode, string currentPath, string parentDir)
        {
            var currDirInfo = new DirectoryInfo(currentPath);

            foreach (DirectoryInfo currDir in currDirInfo.GetDirectories())
            {
                TreeNode newNode = treeNode.Nodes.Add(currDir.Name);
                newNode.Checked = true;

                var currFormatDir = new ConvertFormatDir
                {
                    DirName = currDir.Name,
                    FullPath = currDir.FullName,
                    RootPath = parentDir,
                };

                AddFiles(currFormatDir);

                newNode.Tag = currFormatDir;
                GetNode(newNode, currDir.FullName, parentDir);
            }

            return true;
        }

        /// <summary>
        /// Fills the folder with files matching the current type: .xls for index 0, .xlsx and .xlsm
        /// for index 1, and all three for index 2. The search covers only the top directory because
        /// subfolders have their own nodes. Files are appended, so RefreshNode clears the list
        /// first.
        /// </summary>
        private void AddFiles(ConvertFormatDir convertFormatDir)
        {
            IEnumerable<string> file2Add;
            int index = cmbFormat.SelectedIndex;
            switch (index)
            {
                case 0:
                    file2Add = KIO.GetFiles(convertFormatDir.FullPath, new[] { ".xls" }, SearchOption.TopDirectoryOnly);
                    break;
                case 1:
                    file2Add = KIO.GetFiles(convertFormatDir.FullPath, new[] { ".xlsx", ".xlsm" }, SearchOption.TopDirectoryOnly);
                    break;
                case 2:
                    file2Add = KIO.GetFiles(convertFormatDir.FullPath, new[] { ".xls", ".xlsx", ".xlsm" }, SearchOption.TopDirectoryOnly);
                    break;
                default:
                    throw new Exception(@"不支持的类型。" + cmbFormat.SelectedText);
            }

            foreach (string file2AddPath in file2Add)
            {
                // Paths that KIO.IsTempOfficefile flags are left out of the list.
                if (KIO.IsTempOfficefile(file2AddPath))
                {
                    continue;
                }

                var fileInfo = new FileInfo(file2AddPath);
                var currFile = new ConvertFormatFile
                {
                    Name = fileInfo.Name,
                    FullName = fileInfo.FullName,
                    FileType = fileInfo.Extension,
                    ModifyDatetime = fileInfo.LastWriteTime,
                    FileSize = GetFileSize(fileInfo.Length),
                };

                convertFormatDir.Files.Add(currFile);
            }
        }

        /// <summary>
        /// Only user clicks and key presses cascade. Checking a node checks its whole subtree.
        /// Unchecking also unchecks the subtree and every ancestor up to the root, so a parent is
        /// never left checked above an unchecked child. Checking does not re-check ancestors. The
        /// list is then redrawn for the selected node, which may not be the node just checked.
        /// </summary>
        void treeDirs_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_triggerEvent || m_runMethod)
            {
                return;
            }

            m_triggerEvent = true;
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                if (e.Node.Checked)
                {
                    AllNodesChecked(e.Node, true);
                }
                else if (!e.Node.Checked)
                {
                    AllNodesChecked(e.Node, false);
                    if (e.Node.Parent != null)
                    {
                        ParentNodeNoChecked(e.Node, false);
                    }
                }

                UpdateListFile();
            }

            m_triggerEvent = false;
        }

        void AllNodesChecked(TreeNode currNode, bool state)
        {
            TreeNodeCollection nodes = currNode.Nodes;
            if (nodes.Count > 0)
            {
                foreach (TreeNode subNode in nodes)
                {
                    subNode.Checked = state;
                    AllNodesChecked(subNode, state);
                }
            }
        }

        /// <summary>
        /// Precondition: currNode.Parent is not null, which the caller ensures. Recurses upward
        /// until it reaches a root node.
        /// </summary>
        void ParentNodeNoChecked(TreeNode currNode, bool state)
        {
            currNode.Parent.Checked = state;
            if (currNode.Parent.Parent != null)
            {
                ParentNodeNoChecked(currNode.Parent, state);
            }
        }

        void treeDirs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_runMethod || m_triggerEvent)
            {
                return;
            }

            m_triggerEvent = true;
            UpdateListFile();
            m_triggerEvent = false;
        }

        /// <summary>
        /// Rebuilds the list from the selected node's ConvertFormatDir, so each item shares its Tag
        /// with that folder's file object. When called from the tree handlers or the check buttons,
        /// a guard flag is set, so lstFiles_ItemChecked returns early during the rebuild. Format
        /// "G" is the culture's short date plus long time.
        /// </summary>
        private void UpdateListFile()
        {
            TreeNode treeNode = treeDirs.SelectedNode;

            if (treeNode == null)
            {
                return;
            }

            var convertFormatDir = (ConvertFormatDir)treeNode.Tag;

            lstFiles.Items.Clear();
            foreach (var currFile in convertFormatDir.Files)
            {
                var newItem = new ListViewItem(new[] { currFile.Name, currFile.ModifyDatetime.ToString("G"), currFile.FileType, currFile.FileSize })
                    {
                        Tag = currFile,
                        Checked = currFile.Checked,
                    };

                lstFiles.Items.Add(newItem);
            }
        }

        /// <summary>
        /// Picks the largest unit the size reaches and shows two decimals. For example, 1536
        /// becomes 1536 / 1024 = "1.50 KB", 500 becomes "500.00 bytes", and a negative size becomes
        /// "0". An exception is logged and gives "".
        /// </summary>
        private static string GetFileSize(long filesize)
        {
            try
            {
                if (filesize < 0)
                {
                    return "0";
                }

                if (filesize >= 1024 * 1024 * 1024)
                {
                    return string.Format("{0:0.00} GB", (double)filesize / (1024 * 1024 * 1024));
                }

                if (filesize >= 1024 * 1024)
                {
                    return string.Format("{0:0.00} MB", (double)filesize / (1024 * 1024));
                }

                if (filesize >= 1024)
                {
                    return string.Format("{0:0.00} KB", (double)filesize / 1024);
                }

                return string.Format("{0:0.00} bytes", filesize);
            }
            catch (System.Exception ex)
            {
                log.Error(ex);
            }

            return "";
        }

        /// <summary>
        /// Copies every item's check mark into its ConvertFormatFile, not only e.Item, so the whole
        /// list is resynced after each single change.
        /// </summary>
        private void lstFiles_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (m_triggerEvent || m_runMethod)
            {
                return;
            }

            foreach (ListViewItem currItem in lstFiles.Items)
            {
                ((ConvertFormatFile)currItem.Tag).Checked = currItem.Checked;
            }
        }

        /// <summary>
        /// Each ConvertFormatFile is recreated by AddFiles, so earlier per-file unchecks are lost
        /// when the type changes.
        /// </summary>
        private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshNode(treeDirs.Nodes);
            UpdateListFile();
        }

        /// <summary>
        /// Walks the tree recursively and refills each folder with the new type's extensions. Null
        /// is accepted to end the recursion.
        /// </summary>
        private void RefreshNode(TreeNodeCollection treeNodeCollection)
        {
            if (treeNodeCollection == null)
            {
                return;
            }

            foreach (TreeNode node in treeNodeCollection)
            {
                var dir = (ConvertFormatDir)node.Tag;
                dir.Files.Clear();
                AddFiles(dir);
                RefreshNode(node.Nodes);
            }
        }

        #endregion

        #region 界面设计

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a toolbar above a split with the folder tree on the left and the file
        /// list on the right, the option panel below, and OK and Cancel at the bottom. Defaults:
        /// overwrite is the replace rule, subfolders are included, and directory structure is kept.
        /// The password button is hidden, and all event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FrmFormatConverter));
            panel1 = new Panel();
            splitContainer1 = new SplitContainer();
            toolStrip1 = new ToolStrip();
            btnAdd = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnAll = new ToolStripButton();
            btnSelectPart = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            btnClear = new ToolStripButton();
            splitContainer2 = new SplitContainer();
            treeDirs = new TreeView();
            lstFiles = new ListView();
            fileName = new ColumnHeader();
            modifyDatetime = new ColumnHeader();
            fileType = new ColumnHeader();
            fileSize = new ColumnHeader();
            panel2 = new Panel();
            radSkip = new RadioButton();
            radKeep = new RadioButton();
            label3 = new Label();
            radForceReplace = new RadioButton();
            verticalLine1 = new LANLAVAN.CustomControls.VerticalLine();
            destDir = new LANLAVAN.CustomControls.KSelectDir();
            chkAddChildDir = new CheckBox();
            chkChangeRetainFileDir = new CheckBox();
            chkRetainScrFileDatetimer = new CheckBox();
            chkChangeAfterDeleteScrFile = new CheckBox();
            label2 = new Label();
            kHorizontalLine1 = new LANLAVAN.CustomControls.KHorizontalLine();
            btnOK = new Button();
            btnCancel = new Button();
            btnPassword = new Button();
            toolTip1 = new ToolTip(components);
            cmbFormat = new ComboBox();
            label1 = new Label();
            panel1.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(splitContainer1);
            panel1.Location = new System.Drawing.Point(23, 44);
            panel1.Margin = new Padding(4);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(887, 408);
            panel1.TabIndex = 2;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Margin = new Padding(4);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(toolStrip1);
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new System.Drawing.Size(887, 408);
            splitContainer1.SplitterDistance = 25;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            toolStrip1.Items.AddRange(new ToolStripItem[] { btnAdd, toolStripSeparator1, btnAll, btnSelectPart, toolStripSeparator2, btnClear });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(887, 27);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            btnAdd.Image = (System.Drawing.Image)resources.GetObject("btnAdd.Image");
            btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(63, 24);
            btnAdd.Text = "添加";
            btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnAdd.Click += btnAdd_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // btnAll
            // 
            btnAll.Image = (System.Drawing.Image)resources.GetObject("btnAll.Image");
            btnAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnAll.Name = "btnAll";
            btnAll.Size = new System.Drawing.Size(63, 24);
            btnAll.Text = "全选";
            btnAll.Click += btnAll_Click;
            // 
            // btnSelectPart
            // 
            btnSelectPart.Image = (System.Drawing.Image)resources.GetObject("btnSelectPart.Image");
            btnSelectPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnSelectPart.Name = "btnSelectPart";
            btnSelectPart.Size = new System.Drawing.Size(63, 24);
            btnSelectPart.Text = "反选";
            btnSelectPart.Click += btnSelectPart_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // btnClear
            // 
            btnClear.Image = (System.Drawing.Image)resources.GetObject("btnClear.Image");
            btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnClear.Name = "btnClear";
            btnClear.Size = new System.Drawing.Size(123, 24);
            btnClear.Text = "删除选中目录";
            btnClear.Click += btnClear_Click;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Margin = new Padding(4);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(treeDirs);
            splitContainer2.Panel2.Controls.Add(lstFiles);
            splitContainer2.Size = new System.Drawing.Size(887, 378);
            splitContainer2.SplitterDistance = 294;
            splitContainer2.SplitterWidth = 5;
            splitContainer2.TabIndex = 0;
            // 
            // treeDirs
            // 
            treeDirs.CheckBoxes = true;
            treeDirs.Dock = DockStyle.Fill;
            treeDirs.Location = new System.Drawing.Point(0, 0);
            treeDirs.Margin = new Padding(4);
            treeDirs.Name = "treeDirs";
            treeDirs.Size = new System.Drawing.Size(294, 378);
            treeDirs.TabIndex = 3;
            treeDirs.AfterCheck += treeDirs_AfterCheck;
            treeDirs.AfterSelect += treeDirs_AfterSelect;
            // 
            // lstFiles
            // 
            lstFiles.CheckBoxes = true;
            lstFiles.Columns.AddRange(new ColumnHeader[] { fileName, modifyDatetime, fileType, fileSize });
            lstFiles.Dock = DockStyle.Fill;
            lstFiles.FullRowSelect = true;
            lstFiles.GridLines = true;
            lstFiles.HideSelection = false;
            lstFiles.Location = new System.Drawing.Point(0, 0);
            lstFiles.Margin = new Padding(4);
            lstFiles.Name = "lstFiles";
            lstFiles.Size = new System.Drawing.Size(588, 378);
            lstFiles.TabIndex = 4;
            lstFiles.UseCompatibleStateImageBehavior = false;
            lstFiles.ItemChecked += lstFiles_ItemChecked;
            // 
            // fileName
            // 
            fileName.Text = "名称";
            // 
            // modifyDatetime
            // 
            modifyDatetime.Text = "修改时间";
            // 
            // fileType
            // 
            fileType.Text = "类型";
            // 
            // fileSize
            // 
            fileSize.Text = "大小";
            // 
            // panel2
            // 
            panel2.Controls.Add(radSkip);
            panel2.Controls.Add(radKeep);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(radForceReplace);
            panel2.Controls.Add(verticalLine1);
            panel2.Controls.Add(destDir);
            panel2.Controls.Add(chkAddChildDir);
            panel2.Controls.Add(chkChangeRetainFileDir);
            panel2.Controls.Add(chkRetainScrFileDatetimer);
            panel2.Controls.Add(chkChangeAfterDeleteScrFile);
            panel2.Controls.Add(label2);
            panel2.Location = new System.Drawing.Point(23, 460);
            panel2.Margin = new Padding(4);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(888, 176);
            panel2.TabIndex = 3;
            // 
            // radSkip
            // 
            radSkip.AutoSize = true;
            radSkip.Location = new System.Drawing.Point(528, 141);
            radSkip.Margin = new Padding(4);
            radSkip.Name = "radSkip";
            radSkip.Size = new System.Drawing.Size(58, 19);
            radSkip.TabIndex = 22;
            radSkip.Text = "跳过";
            toolTip1.SetToolTip(radSkip, "遇到同名目标时不替换，直接跳过");
            radSkip.UseVisualStyleBackColor = true;
            // 
            // radKeep
            // 
            radKeep.AutoSize = true;
            radKeep.Location = new System.Drawing.Point(528, 113);
            radKeep.Margin = new Padding(4);
            radKeep.Name = "radKeep";
            radKeep.Size = new System.Drawing.Size(148, 19);
            radKeep.TabIndex = 21;
            radKeep.Text = "保留同名目标文件";
            toolTip1.SetToolTip(radKeep, "新的目标文件的生成规则是：在同名目标文件后加一个GUID");
            radKeep.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(491, 61);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(195, 15);
            label3.TabIndex = 18;
            label3.Text = "替换时同名文件的处理方式:";
            // 
            // radForceReplace
            // 
            radForceReplace.AutoSize = true;
            radForceReplace.Checked = true;
            radForceReplace.Location = new System.Drawing.Point(528, 85);
            radForceReplace.Margin = new Padding(4);
            radForceReplace.Name = "radForceReplace";
            radForceReplace.Size = new System.Drawing.Size(88, 19);
            radForceReplace.TabIndex = 20;
            radForceReplace.TabStop = true;
            radForceReplace.Text = "覆盖文件";
            toolTip1.SetToolTip(radForceReplace, "生成目标文件时，覆盖旧的目标文件");
            radForceReplace.UseVisualStyleBackColor = true;
            // 
            // verticalLine1
            // 
            verticalLine1.Location = new System.Drawing.Point(456, 44);
            verticalLine1.Margin = new Padding(5);
            verticalLine1.Name = "verticalLine1";
            verticalLine1.Size = new System.Drawing.Size(4, 125);
            verticalLine1.TabIndex = 16;
            // 
            // destDir
            // 
            destDir.AllowMultiSelect = false;
            destDir.ButtonName = "选择输出目录";
            destDir.InitialFileName = null;
            destDir.Location = new System.Drawing.Point(100, 10);
            destDir.Margin = new Padding(5);
            destDir.Name = "destDir";
            destDir.Size = new System.Drawing.Size(765, 25);
            destDir.TabIndex = 5;
            destDir.Title = "选择文件夹";
            // 
            // chkAddChildDir
            // 
            chkAddChildDir.AutoSize = true;
            chkAddChildDir.Checked = true;
            chkAddChildDir.CheckState = CheckState.Checked;
            chkAddChildDir.Location = new System.Drawing.Point(16, 61);
            chkAddChildDir.Margin = new Padding(4);
            chkAddChildDir.Name = "chkAddChildDir";
            chkAddChildDir.Size = new System.Drawing.Size(209, 19);
            chkAddChildDir.TabIndex = 10;
            chkAddChildDir.Text = "添加文件夹时包含子文件夹";
            chkAddChildDir.UseVisualStyleBackColor = true;
            // 
            // chkChangeRetainFileDir
            // 
            chkChangeRetainFileDir.AutoSize = true;
            chkChangeRetainFileDir.Checked = true;
            chkChangeRetainFileDir.CheckState = CheckState.Checked;
            chkChangeRetainFileDir.Location = new System.Drawing.Point(16, 141);
            chkChangeRetainFileDir.Margin = new Padding(4);
            chkChangeRetainFileDir.Name = "chkChangeRetainFileDir";
            chkChangeRetainFileDir.Size = new System.Drawing.Size(209, 19);
            chkChangeRetainFileDir.TabIndex = 13;
            chkChangeRetainFileDir.Text = "转换时保留文件的目录结构";
            chkChangeRetainFileDir.UseVisualStyleBackColor = true;
            // 
            // chkRetainScrFileDatetimer
            // 
            chkRetainScrFileDatetimer.AutoSize = true;
            chkRetainScrFileDatetimer.Location = new System.Drawing.Point(16, 113);
            chkRetainScrFileDatetimer.Margin = new Padding(4);
            chkRetainScrFileDatetimer.Name = "chkRetainScrFileDatetimer";
            chkRetainScrFileDatetimer.Size = new System.Drawing.Size(179, 19);
            chkRetainScrFileDatetimer.TabIndex = 12;
            chkRetainScrFileDatetimer.Text = "保留源文件的修改时间";
            chkRetainScrFileDatetimer.UseVisualStyleBackColor = true;
            // 
            // chkChangeAfterDeleteScrFile
            // 
            chkChangeAfterDeleteScrFile.AutoSize = true;
            chkChangeAfterDeleteScrFile.Location = new System.Drawing.Point(16, 85);
            chkChangeAfterDeleteScrFile.Margin = new Padding(4);
            chkChangeAfterDeleteScrFile.Name = "chkChangeAfterDeleteScrFile";
            chkChangeAfterDeleteScrFile.Size = new System.Drawing.Size(149, 19);
            chkChangeAfterDeleteScrFile.TabIndex = 11;
            chkChangeAfterDeleteScrFile.Text = "转换后删除源文件";
            chkChangeAfterDeleteScrFile.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 15);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(75, 15);
            label2.TabIndex = 9;
            label2.Text = "输出目录:";
            // 
            // kHorizontalLine1
            // 
            kHorizontalLine1.Location = new System.Drawing.Point(23, 642);
            kHorizontalLine1.Margin = new Padding(5);
            kHorizontalLine1.Name = "kHorizontalLine1";
            kHorizontalLine1.Size = new System.Drawing.Size(888, 4);
            kHorizontalLine1.TabIndex = 4;
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(665, 655);
            btnOK.Margin = new Padding(4);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(100, 29);
            btnOK.TabIndex = 31;
            btnOK.Text = "确定";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(808, 655);
            btnCancel.Margin = new Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(100, 29);
            btnCancel.TabIndex = 32;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnPassword
            // 
            btnPassword.Location = new System.Drawing.Point(217, 654);
            btnPassword.Margin = new Padding(4);
            btnPassword.Name = "btnPassword";
            btnPassword.Size = new System.Drawing.Size(100, 29);
            btnPassword.TabIndex = 7;
            btnPassword.Text = "密码...";
            btnPassword.UseVisualStyleBackColor = true;
            btnPassword.Visible = false;
            // 
            // cmbFormat
            // 
            cmbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFormat.FormattingEnabled = true;
            cmbFormat.Location = new System.Drawing.Point(113, 11);
            cmbFormat.Margin = new Padding(4);
            cmbFormat.Name = "cmbFormat";
            cmbFormat.Size = new System.Drawing.Size(795, 23);
            cmbFormat.TabIndex = 101;
            cmbFormat.SelectedIndexChanged += cmbFormat_SelectedIndexChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(20, 15);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(75, 15);
            label1.TabIndex = 102;
            label1.Text = "转换类型:";
            // 
            // FrmFormatConverter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(932, 695);
            Controls.Add(cmbFormat);
            Controls.Add(label1);
            Controls.Add(btnPassword);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(kHorizontalLine1);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Margin = new Padding(5);
            Name = "FrmFormatConverter";
            Text = "格式转化";
            Controls.SetChildIndex(panel1, 0);
            Controls.SetChildIndex(panel2, 0);
            Controls.SetChildIndex(kHorizontalLine1, 0);
            Controls.SetChildIndex(btnOK, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(btnPassword, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(cmbFormat, 0);
            panel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private Panel panel1;
        private SplitContainer splitContainer1;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnAll;
        private ToolStripButton btnSelectPart;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnClear;
        private SplitContainer splitContainer2;
        /// <summary>
        /// Each node's Tag must be a ConvertFormatDir, because several methods cast it without
        /// checking.
        /// </summary>
        private TreeView treeDirs;
        /// <summary>
        /// Each item's Tag is the ConvertFormatFile shown in that row.
        /// </summary>
        private ListView lstFiles;
        private ColumnHeader fileName;
        private ColumnHeader modifyDatetime;
        private ColumnHeader fileType;
        private ColumnHeader fileSize;
        private Panel panel2;
        private RadioButton radSkip;
        private RadioButton radKeep;
        private Label label3;
        private RadioButton radForceReplace;
        private LANLAVAN.CustomControls.VerticalLine verticalLine1;
        /// <summary>
        /// The output folder is read from its TextBox text, trimmed.
        /// </summary>
        private LANLAVAN.CustomControls.KSelectDir destDir;
        /// <summary>
        /// Read twice: when a folder is added, to decide whether to scan subfolders, and on OK as
        /// RecursionAddDir.
        /// </summary>
        private CheckBox chkAddChildDir;
        private CheckBox chkChangeRetainFileDir;
        private CheckBox chkRetainScrFileDatetimer;
        private CheckBox chkChangeAfterDeleteScrFile;
        private Label label2;
        private LANLAVAN.CustomControls.KHorizontalLine kHorizontalLine1;
        private Button btnOK;
        private Button btnCancel;
        private Button btnPassword;
        private ToolTip toolTip1;
        private ComboBox cmbFormat;
        private Label label1;

        #endregion
    }
}
