/*
 * Lets the user pick folders, lists the Excel files in them that match the chosen conversion, and
 * hands that selection to FormatConvertCore. Adding a folder fills m_currentKConvertFormatTree,
 * whose Dirs map full paths to ConvertFormatDir entries that each hold a Files map. The folders
 * are mirrored as tree nodes whose Tag is the same entry, and the file list shows only the Files
 * of the selected node, with each item's Tag being its ConvertFormatFile. Check boxes in the tree
 * and list write IsSelected back into that model, and m_runMethod and m_triggerEvent stop check
 * events raised by code from being handled again. Changing the conversion type rescans every
 * folder, and OK validates the model before running the conversion with options read from the
 * form.
 */
using SymeLia.ProfessionalTab.Group.TabPage;

using Microsoft.Office.Core;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab.Group.Workbook
{
	public partial class FrmFormatConverter : LANLAVAN.Dlg.FrmBase
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The three entries are added to cmbFormat in this order, and SelectConvertType and
		/// AddFiles rely on their index positions 0, 1 and 2.
		/// </summary>
		private static readonly string Excel2003To2007 = "Excel 2003（.xls） =》 Excel2007或更高 (.xlsx; .xlsm)";

		private static readonly string Excel2007To2003 = "Excel2007或更高 (.xlsx; .xlsm) =》 Excel 2003（.xls）";

		private static readonly string Excel2Pdf = "Excel =》 PDF";

		/// <summary>
		/// Shared model of the added folders; tree node tags point into it, and btnClear removes
		/// entries so the same path can be added again.
		/// </summary>
		private ConvertFormatTree m_currentKConvertFormatTree;

		/// <summary>
		/// Set while the bulk select buttons change check boxes, so treeDirs_AfterCheck,
		/// treeDirs_AfterSelect and lstFiles_ItemChecked return without acting.
		/// </summary>
		private bool m_runMethod;

		/// <summary>
		/// Re-entrancy guard, set while a tree handler runs, because setting Checked on other nodes
		/// or rebuilding the list raises the check events again.
		/// </summary>
		private bool m_triggerEvent;

		/// <summary>
		/// Reads the window that has keyboard focus and maps it to its managed control, or null
		/// when it is not a control of this process; btnAll and btnSelectPart use it to decide
		/// whether to act on the file list or the folder tree.
		/// </summary>
		public Control GetFocus()
		{
			IntPtr hwnd = WinapiDefine.GetFocus();
			Control control = Control.FromHandle(hwnd);
			return control;
		}

		public FrmFormatConverter()
		{
			InitializeComponent();

			this.m_currentKConvertFormatTree = new ConvertFormatTree();

			// Setting SelectedIndex in InitFomratControl raises cmbFormat_SelectedIndexChanged,
			// which has no effect here because the tree is still empty and nothing is selected.
			this.InitFomratControl();

			this.InitFilesControl();

			this.cmbFormat.Focus();
		}

		private void InitFomratControl()
		{
			this.cmbFormat.Items.Add(Excel2003To2007);
			this.cmbFormat.Items.Add(Excel2007To2003);
			this.cmbFormat.Items.Add(Excel2Pdf);

			this.cmbFormat.SelectedIndex = 0;
		}

		private void InitFilesControl()
		{
			this.lstFiles.View = View.Details;

			this.lstFiles.GridLines = true;

			this.lstFiles.Columns[0].Width = 180;

			this.lstFiles.Columns[1].Width = 140;
		}

		private void FrmFormatConverter_Load(object sender, EventArgs e)
		{
			this.cmbFormat.SelectedIndex = 0;
		}

		private void btnAll_Click(object sender, EventArgs e)
		{
			this.m_runMethod = true;

			// Neither branch runs when focus is on some other control, so the click does nothing
			// then.
			Control focusObj = GetFocus();
			if (focusObj is ListView)
			{
				foreach (ListViewItem item in this.lstFiles.Items)
				{
					item.Checked = true;
					if (item.Tag != null)
					{
						((ConvertFormatFile)item.Tag).IsSelected = item.Checked;
					}
				}
				this.m_runMethod = false;
			}
			else if (focusObj is TreeView)
			{
				// Only root nodes are iterated here; SetTreeNodeChecked pushes the value down to
				// every descendant, updating each node's ConvertFormatDir as it goes.
				foreach (TreeNode node in this.treeDirs.Nodes)
				{
					node.Checked = true;
					if (node.Tag != null)
					{
						((ConvertFormatDir)node.Tag).IsSelected = node.Checked;
					}
					SetTreeNodeChecked(node, true);
				}

				// Refreshes the file list for the selected node while m_runMethod still suppresses
				// the check events.
				this.UpdateListFile();
			}

			this.m_runMethod = false;
		}

		private void btnSelectPart_Click(object sender, EventArgs e)
		{
			this.m_runMethod = true;
			Control focusObj = GetFocus();
			if (focusObj is ListView)
			{
				foreach (ListViewItem item in this.lstFiles.Items)
				{
					item.Checked = !item.Checked;
					if (item.Tag != null)
					{
						((ConvertFormatFile)item.Tag).IsSelected = item.Checked;
					}
				}

				this.m_runMethod = false;
			}
			else if (focusObj is TreeView)
			{
				foreach (TreeNode node in this.treeDirs.Nodes)
				{
					// Each node's own state is flipped independently, so a checked folder with an
					// unchecked subfolder becomes an unchecked folder with a checked subfolder.
					node.Checked = !node.Checked;
					if (node.Tag != null)
					{
						((ConvertFormatDir)node.Tag).IsSelected = node.Checked;
					}

					SetTreeNodeChecked(node, null);
				}

				this.UpdateListFile();
			}

			this.m_runMethod = false;
		}

		/// <summary>
		/// Recursively sets every descendant of treeNode, not the node itself, to value, or toggles
		/// each one when value is null, and copies the result into the node's ConvertFormatDir.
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
						node.Checked = value.Value;
					else
						node.Checked = !node.Checked;

					if (node.Tag != null)
					{
						((ConvertFormatDir)node.Tag).IsSelected = node.Checked;
					}
					SetTreeNodeChecked(node, value);
				}
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			if (this.treeDirs.SelectedNode != null)
			{
				// Model entries for the node and its whole subtree are dropped first, while the
				// selected node is still in the tree.
				this.RemoveDirs(this.treeDirs.SelectedNode);
				this.treeDirs.SelectedNode.Remove();
			}
		}

		/// <summary>
		/// Assumes every node Tag is a ConvertFormatDir; removing by FullPath lets the folder be
		/// added again later.
		/// </summary>
		private void RemoveDirs(TreeNode treeNode)
		{
			this.m_currentKConvertFormatTree.Dirs.Remove(((ConvertFormatDir)treeNode.Tag).FullPath);
			foreach (TreeNode node in treeNode.Nodes)
			{
				this.RemoveDirs(node);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region 判断条件

		/// <summary>
		/// A file only counts when both it and its folder are selected, so a checked file inside an
		/// unchecked folder does not.
		/// </summary>
		private bool HasConvertFile()
		{
			foreach (var item in this.m_currentKConvertFormatTree.Dirs)
			{
				if (item.Value.IsSelected)
				{
					foreach (var file in item.Value.Files)
					{
						if (file.Value.IsSelected)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure with an error box; an empty or
		/// whitespace-only output folder also moves focus to its box.
		/// </summary>
		private bool VerifyValidity()
		{
			if (this.m_currentKConvertFormatTree.Dirs.Count == 0)
			{
				Common.MessageBoxExt.Show("没有要转化的目录！", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			if (!this.HasConvertFile())
			{
				Common.MessageBoxExt.Show("没有要转化的文件！", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			if (string.IsNullOrEmpty(this.destDir.TextBox.Text.Trim()))
			{
				Common.MessageBoxExt.Show("输出目录不能为空！", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.destDir.TextBox.Focus();
				return false;

			}

			return true;
		}

		#endregion 判断条件

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!this.VerifyValidity())
			{
				return;
			}

			Common.MessageBoxExt.Show("1、请确认要转换的文件处于关闭状态" + "\n\n" + "2、如果从xls转为xlsx或xlsm，最好 勾选 \"信任对 VBA 工程对象模型的访问\"，这样会优先将xls => xlsx" + "\n\n" + "3、如果选择转为pdf，则文档本身内容不能为空, 否则会弹出【空文档】提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

			// The options reference the live model, so the IsSelected flags set in this form
			// decide what gets converted.
			FormatConvertCore formatConvert = new FormatConvertCore();

			// SelectConvertType and GetSameFileReplaceRule run while these options are built,
			// before the try block below.
			FormatConvertOption formatConvertOption = new FormatConvertOption()
			{
				ConvertFormatTree = this.m_currentKConvertFormatTree,
				FormatConvertOutPut = new FormatConvertResult()
				{
					ConvertType = this.SelectConvertType(),
					DestDir = this.destDir.TextBox.Text.Trim(),
					RecursionAddDir = this.chkAddChildDir.Checked,
					DeleteScrFile = this.chkChangeAfterDeleteScrFile.Checked,
					KeepScrFileModfiyDateime = this.chkRetainScrFileDatetimer.Checked,
					KeepScrFile4DirStructure = this.chkChangeRetainFileDir.Checked,
					SameFileReplaceRule = GetSameFileReplaceRule()
				}
			};

			try
			{
				// The form is hidden while the conversion runs and shown again in finally; an
				// exception from Invoke is only logged, and the form closes either way.
				this.Visible = false;

				formatConvert.Invoke(formatConvertOption, true);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			finally
			{
				this.Visible = true;
			}

			this.Close();
		}

		/// <summary>
		/// Maps the checked radio button to a rule; the designer starts with radForceReplace
		/// checked, and the exception is raised only if none of the three is checked.
		/// </summary>
		private SameFileReplaceRule GetSameFileReplaceRule()
		{
			if (this.radForceReplace.Checked)
			{
				return SameFileReplaceRule.ForceReplace;
			}
			else if (this.radKeep.Checked)
			{
				return SameFileReplaceRule.ReplaceAndKeepDstFile;
			}
			else if (this.radSkip.Checked)
			{
				return SameFileReplaceRule.Skip;
			}

			throw new Exception("不支持的替换文件类型！");
		}

		/// <summary>
		/// Index order must match the items added in InitFomratControl.
		/// </summary>
		private ConvertType SelectConvertType()
		{
			switch (this.cmbFormat.SelectedIndex)
			{
				case 0:
					return ConvertType.Xls2XlsmOrXlsx;
				case 1:
					return ConvertType.Xlsm2Xls;
				case 2:
					return ConvertType.File2Pdf;
				default:
					throw new Exception("不匹配的转化类型！");
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Null means the folder dialog was cancelled.
			string addDir = SelectDirs();

			if (addDir == null)
			{
				Common.MessageBoxExt.Show("未选中任何目录");
				return;
			}

			// Null comes back when the folder was already added, and nothing is selected then.
			TreeNode treeNode = this.AddDirRootPath(addDir);

			if (treeNode != null)
			{
				this.treeDirs.SelectedNode = treeNode;
				treeNode.Expand();
			}
		}

		private string SelectDirs()
		{
			// Uses the host Excel application's folder picker rather than a WinForms dialog.
			Microsoft.Office.Core.FileDialog fileDialog = SymeLia.Common.Connect.ExcelApp.get_FileDialog(MsoFileDialogType.msoFileDialogFolderPicker);
			fileDialog.AllowMultiSelect = false;
			fileDialog.ButtonName = "选择要转化的目录";
			fileDialog.Title = this.cmbFormat.SelectedText;
			// Show returns -1 when the user confirms; SelectedItems is 1-based, so Item(1) is the
			// single chosen folder.
			if (fileDialog.Show() == -1)
			{
				return fileDialog.SelectedItems.Item(1);
			}

			return null;
		}

		private TreeNode AddDirRootPath(string addDir)
		{
			DirectoryInfo root = new DirectoryInfo(addDir);

			ConvertFormatDir rootDir = new ConvertFormatDir()
			{
				DirName = root.Name,
				FullPath = root.FullName,
				RootPath = addDir,
			};
			// Dirs is keyed by full path, so adding the same root twice is refused here.
			// Subfolders that are already registered, for example as a folder added earlier,
			// are skipped below.
			if (this.m_currentKConvertFormatTree.Dirs.ContainsKey(rootDir.FullPath))
			{
				Common.MessageBoxExt.Show(string.Format("已经添加了路径。 {0}", addDir), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			// Files are scanned right after the entry is added, using the filter for the current
			// conversion type.
			this.m_currentKConvertFormatTree.Dirs.Add(root.FullName, rootDir);

			this.AddFiles(this.m_currentKConvertFormatTree.Dirs[root.FullName]);

			TreeNode rootNode = new TreeNode(addDir)
			{
				Tag = rootDir,
				Text = addDir,
				Checked = true,
			};

			this.treeDirs.Nodes.Add(rootNode);

			// Without the include-subfolders option only the chosen folder itself is added.
			if (chkAddChildDir.Checked == false)
			{
				return rootNode;
			}

			DirectoryInfo[] dirInfos = root.GetDirectories();

			foreach (DirectoryInfo dirInfo in dirInfos)
			{
				// A skipped subfolder also skips everything beneath it, since GetNode is not
				// called for it.
				if (this.m_currentKConvertFormatTree.Dirs.ContainsKey(dirInfo.FullName))
				{
					continue;
				}

				TreeNode treeNode = rootNode.Nodes.Add(dirInfo.Name);
				treeNode.Checked = true;

				ConvertFormatDir convertFormatDir = new ConvertFormatDir()
				{
					DirName = dirInfo.Name,
					FullPath = dirInfo.FullName,
					RootPath = addDir,
				};

				this.m_currentKConvertFormatTree.Dirs.Add(dirInfo.FullName, convertFormatDir);

				this.AddFiles(this.m_currentKConvertFormatTree.Dirs[dirInfo.FullName]);

				treeNode.Tag = convertFormatDir;

				// GetNode continues the walk depth-first, passing addDir so every descendant
				// records the same RootPath.
				this.GetNode(treeNode, dirInfo.FullName, addDir);
			}
			return rootNode;
		}

		/// <summary>
		/// Adds each unregistered subfolder of currentPath as a checked child node with its own
		/// entry and file scan, then recurses; parentDir is passed through unchanged and the result
		/// is always true.
		/// </summary>
		private bool GetNode(TreeNode treeNode, string currentPath, string parentDir)
		{
			DirectoryInfo root = new DirectoryInfo(currentPath);
			DirectoryInfo[] dirInfos = root.GetDirectories();

			foreach (DirectoryInfo dirInfo in dirInfos)
			{
				if (this.m_currentKConvertFormatTree.Dirs.ContainsKey(dirInfo.FullName))
				{
					continue;
				}

				TreeNode node = treeNode.Nodes.Add(dirInfo.Name);
				node.Checked = true;

				ConvertFormatDir convertFormatDir = new ConvertFormatDir()
				{
					DirName = dirInfo.Name,
					FullPath = dirInfo.FullName,
					RootPath = parentDir,
				};

				this.m_currentKConvertFormatTree.Dirs.Add(dirInfo.FullName, convertFormatDir);

				this.AddFiles(this.m_currentKConvertFormatTree.Dirs[dirInfo.FullName]);

				node.Tag = convertFormatDir;

				GetNode(node, dirInfo.FullName, parentDir);
			}
			return true;
		}

		private void AddFiles(ConvertFormatDir convertFormatDir)
		{

			IEnumerable<string> filePaths;
			// The extension filter follows the source format of the conversion type; each folder
			// is scanned only at its top level because every subfolder gets its own entry and
			// call.
			int selectIndex = this.cmbFormat.SelectedIndex;
			switch (selectIndex)
			{
				case 0://Excel 2003（.xls） =》 Excel2007或更高 (.xlsx; .xlsm)
					{
						filePaths = SymeLia.Common.Units.KIO.GetFiles(convertFormatDir.FullPath, new string[] { ".xls" }, SearchOption.TopDirectoryOnly);
						break;
					}

				case 1://	Excel2007或更高 (.xlsx; .xlsm) =》 Excel 2003（.xls）
					{
						filePaths = SymeLia.Common.Units.KIO.GetFiles(convertFormatDir.FullPath, new string[] { ".xlsx", ".xlsm" }, SearchOption.TopDirectoryOnly);
						break;
					}
				case 2://to pdf文件
					{
						filePaths = SymeLia.Common.Units.KIO.GetFiles(convertFormatDir.FullPath, new string[] { ".xls", ".xlsx", ".xlsm" }, SearchOption.TopDirectoryOnly);
						break;
					}
				default:
					{
						throw new Exception("不支持的类型。" + this.cmbFormat.SelectedText);
					}
			}
			foreach (var item in filePaths)
			{
				// Office temporary files are left out of the list.
				if (!SymeLia.Common.Units.KIO.IsTempOfficefile(item))
				{
					FileInfo fileInfo = new FileInfo(item);
					ConvertFormatFile convertFormatFile = new ConvertFormatFile()
					{
						IsSelected = true,
						Name = fileInfo.Name,
						FullName = fileInfo.FullName,
						FileType = fileInfo.Extension,
						ModifyDatetime = fileInfo.LastWriteTime,
						FileSize = GetFileSize(fileInfo.Length),
					};

					// Files is keyed by path and Add fails on a duplicate key, so a folder being
					// refreshed must have its Files cleared first, as RefreshNode does.
					convertFormatDir.Files.Add(item, convertFormatFile);
				}
			}
		}

		/// <summary>
		/// Handles only user checks: checking a folder checks its whole subtree, while unchecking
		/// clears its subtree and every ancestor. Checking a child never re-checks its parent.
		/// </summary>
		private void treeDirs_AfterCheck(object sender, TreeViewEventArgs e)
		{
			//instead a prevent flag to stop infinity loop
			if (this.m_triggerEvent || this.m_runMethod)
			{
				return;
			}
			// Setting Checked on other nodes below raises AfterCheck again, and this flag makes
			// those nested calls return at once.
			this.m_triggerEvent = true;

			if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
			{
				((ConvertFormatDir)e.Node.Tag).IsSelected = e.Node.Checked;

				if (e.Node.Checked)
				{
					AllNodesChecked(e.Node, true);
				}
				else if (e.Node.Checked == false)
				{
					AllNodesChecked(e.Node, false);
					if (e.Node.Parent != null)
					{
						ParentNodeNoChecked(e.Node, false);
					}
				}
			}
			// The list shows the selected node, which may differ from the node just checked.
			UpdateListFile();

			this.m_triggerEvent = false;
		}

		private void AllNodesChecked(TreeNode currNode, bool state)
		{
			TreeNodeCollection currentNodeCollection = currNode.Nodes;
			if (currentNodeCollection.Count > 0)
			{
				foreach (TreeNode tnChild in currentNodeCollection)
				{
					((ConvertFormatDir)tnChild.Tag).IsSelected = state;
					tnChild.Checked = state;
					AllNodesChecked(tnChild, state);
				}
			}
		}

		/// <summary>
		/// Walks up from currNode to the root; for example, unchecking C in A &gt; B &gt; C clears
		/// B, then A.
		/// </summary>
		private void ParentNodeNoChecked(TreeNode currNode, bool state)
		{
			((ConvertFormatDir)currNode.Parent.Tag).IsSelected = state;
			currNode.Parent.Checked = state;
			if (currNode.Parent.Parent != null)
			{
				ParentNodeNoChecked(currNode.Parent, state);
			}
		}

		private void treeDirs_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.m_runMethod || this.m_triggerEvent)
			{
				return;
			}

			this.m_triggerEvent = true;
			this.UpdateListFile();
			this.m_triggerEvent = false;
		}

		/// <summary>
		/// Does nothing when no node is selected; otherwise it rebuilds the list from that folder's
		/// Files, copying each file's IsSelected into the item's check box.
		/// </summary>
		private void UpdateListFile()
		{
			TreeNode treeNode = this.treeDirs.SelectedNode;
			if (treeNode == null)
			{
				return;
			}

			ConvertFormatDir dir = (ConvertFormatDir)treeNode.Tag;

			this.lstFiles.Items.Clear();

			foreach (var item in dir.Files.Values)
			{
				// Sub-items follow the column order name, modified time, type, size; "G" is the
				// general date with long time in the current culture.
				ListViewItem viewItem = new ListViewItem(new string[] { item.Name, item.ModifyDatetime.ToString("G"), item.FileType, item.FileSize })
				{
					Tag = item,
					Checked = item.IsSelected
				};

				this.lstFiles.Items.Add(viewItem);
			}
		}

		/// <summary>
		/// Formats a byte count with two decimals in 1024-based units: 1536 gives 1536 / 1024.0 =
		/// "1.50 KB", 500 gives "500.00 bytes", and a negative size gives "0". An exception is
		/// logged and yields an empty string.
		/// </summary>
		private static string GetFileSize(long filesize)
		{
			try
			{
				string sizeText;

				if (filesize < 0)
				{
					return "0";
				}
				else if (filesize >= 1024 * 1024 * 1024)     // File size is greater than or equal to 1 GB
				{
					sizeText = string.Format("{0:0.00} GB", filesize / (1024.0 * 1024 * 1024));
				}
				else if (filesize >= 1024 * 1024)            // File size is greater than or equal to 1 MB
				{
					sizeText = string.Format("{0:0.00} MB", filesize / (1024.0 * 1024));
				}
				else if (filesize >= 1024)                   // File size is greater than or equal to 1 KB
				{
					sizeText = string.Format("{0:0.00} KB", filesize / 1024.0);
				}
				else                                        // File size is less than 1 KB
				{
					sizeText = string.Format("{0:0.00} bytes", filesize);
				}

				return sizeText;
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}

			return "";
		}

		/// <summary>
		/// Writes the user's choice into the file model; ignored while bulk selection or a tree
		/// handler is running.
		/// </summary>
		private void lstFiles_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (m_triggerEvent || m_runMethod)
			{
				return;
			}

			((ConvertFormatFile)e.Item.Tag).IsSelected = e.Item.Checked;
		}

		/// <summary>
		/// The file filter depends on the conversion type, so every folder is rescanned; all files
		/// come back selected, while folder selection is kept.
		/// </summary>
		private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.RefreshNode(this.treeDirs.Nodes);

			this.UpdateListFile();
		}

		/// <summary>
		/// Recurses through every node; each Tag must be a ConvertFormatDir.
		/// </summary>
		private void RefreshNode(TreeNodeCollection treeNodeCollection)
		{
			if (treeNodeCollection == null)
			{
				return;
			}

			foreach (TreeNode item in treeNodeCollection)
			{
				ConvertFormatDir dir = (ConvertFormatDir)item.Tag;
				dir.Files.Clear();
				this.AddFiles(dir);
				this.RefreshNode(item.Nodes);
			}
		}
	}
}
