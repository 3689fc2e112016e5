/*
 * Deletes shapes from the active Excel workbook by category, with chkSelectedSheet choosing the
 * sheets. The eight category boxes are gathered into checkBoxList on Load so that the "all
 * objects" box and the category boxes keep each other in step. On OK, isExtDeleteAll handles every
 * sheet that KSheet.IsKSheet accepts, while DeleteActiveSheetObjects handles only the active
 * sheet, optionally limited to the selection. Both paths save the workbook through
 * m_UndoUtilities, have QueryParameters collect matching shape names into deleteNames, delete each
 * distinct name, and then attach the undo entry. Errors are logged and the dialog closes, except
 * when the user declines the many-objects prompt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;
using SymeLia.Common;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 删除对象
    /// </summary>
    public partial class FrmDeleteObject : FrmBase
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// 记录要删除的对象名称
        /// </summary>
        private List<string> deleteNames;

        /// <summary>
        /// Holds the eight category boxes, filled in Load; chkAllDelete is kept out so that it
        /// drives the list rather than being part of it.
        /// </summary>
        private List<CheckBox> checkBoxList = new List<CheckBox>();

        public FrmDeleteObject()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmDeleteObject_Load(object sender, EventArgs e)
        {
            this.checkBoxList.Add(chkDeleteDrawingObject);
            this.checkBoxList.Add(chkDeleteChart);
            this.checkBoxList.Add(chkDeleteAX);
            this.checkBoxList.Add(chkDeleteGraphic);
            this.checkBoxList.Add(chkDeleteSmartArt);
            this.checkBoxList.Add(chkDeleteComment);
            this.checkBoxList.Add(chkDeleteForm);
            this.checkBoxList.Add(chkDeleteOthers);

            // Each delete path replaces this list again before collecting, so this instance only
            // guards against a null list.
            deleteNames = new List<string>();
        }

        /// <summary>
        /// Returns false only when the user answers No to a prompt, and nothing has been saved or
        /// deleted at that point; otherwise it deletes and returns true.
        /// </summary>
        private bool isExtDeleteAll()
        {
            foreach (dynamic sht in g_xlApp.ActiveWorkbook.Sheets)
            {
                if (!KSheet.IsKSheet(sht))
                {
                    continue;
                }
                // A prompt is shown for each heavy sheet, for example 250 shapes prompts and 199
                // does not, so three heavy sheets can mean three prompts, and any No aborts.
                if (sht.Shapes != null && sht.Shapes.Count >= 200)
                {
                    if (MessageBoxExt.Show("工作表中对象过多，删除过程可能会比较慢，是否删除？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }

            // Called only after every prompt has been passed, so that declining leaves no saved
            // state behind.
            m_UndoUtilities.SaveCurrentWorkbook();

            foreach (dynamic sht in g_xlApp.ActiveWorkbook.Sheets)
            {
                if (!KSheet.IsKSheet(sht))
                {
                    continue;
                }
                // Reset for each sheet because the collected names are looked up in this same
                // sheet's Shapes.
                deleteNames = new List<string>();

                // Without hidden sheets, only sheets whose Visible equals xlSheetVisible are
                // processed, so both hidden and very hidden sheets are skipped.
                if (chkSelectedSheet.IsContainHideSheets)
                {
                    if (KSheet.IsKSheet(sht))
                    {
                        if (chkDeleteAX.Checked || chkAllDelete.Checked)
                        {
                            // Removes the whole OLEObjects collection in one call, before
                            // QueryParameters enumerates Shapes; the ActiveX box is consulted only
                            // here, not in QueryParameters.
                            sht.OLEObjects.Delete();
                        }
                    }

                    QueryParameters(sht);
                }
                else
                {
                    if ((int)sht.Visible == (int)XlSheetVisibility.xlSheetVisible)
                    {
                        if (KSheet.IsKSheet(sht))
                        {
                            if (chkDeleteAX.Checked || chkAllDelete.Checked)
                            {
                                sht.OLEObjects.Delete();
                            }
                        }

                        QueryParameters(sht);
                    }
                }

                // Names are collected first and deleted afterwards because removing shapes while
                // QueryParameters enumerates sht.Shapes would change the collection mid-loop. A
                // shape matching two checked categories is added twice, so names are made unique
                // before deletion.
                foreach (string deleteName in new HashSet<string>(deleteNames))
                {
                    sht.Shapes.Item(deleteName).Delete();
                }
            }

            // Attached once, after all sheets are done, which pairs it with the single
            // SaveCurrentWorkbook above.
            m_UndoUtilities.AttachUndoCurrentWorkbook(UndoAction.Undo_DeleteObjects);

            return true;
        }

        /// <summary>
        /// 确定：范围为所有工作表时删除工作簿各表中所选种类的对象，否则只删除当前工作表（选定区域时为左上角在选区内）的对象；
        /// 整个删除为一步撤销
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Any choice other than all sheets works on the active sheet, and only if
                // KSheet.IsKSheet accepts it; otherwise nothing is deleted and the dialog just
                // closes.
                if (chkSelectedSheet.IsAllSheets)
                {
                    if (!isExtDeleteAll())
                    {
                        // Returning here skips Close, so after a declined prompt the dialog stays
                        // open for the user to change the choices.
                        return;
                    }
                }
                else if (KSheet.IsKSheet(g_xlApp.ActiveSheet))
                {
                    DeleteActiveSheetObjects();
                }
            }
            catch (Exception ex)
            {
                // Any exception from either path is logged and the dialog still closes below.
                m_Log.Error(ex);
            }
            this.Close();
        }

        private void DeleteActiveSheetObjects()
        {
            _Worksheet sht = g_xlApp.ActiveSheet;
            // In selection mode, a selection that is not a Range (for example a selected shape)
            // yields null.
            Range selection = chkSelectedSheet.IsSelectRange ? g_xlApp.Selection as Range : null;
            if (chkSelectedSheet.IsSelectRange && selection == null)
            {
                // Leaves before SaveCurrentWorkbook, so no undo state is recorded and nothing is
                // deleted.
                return;
            }
            m_UndoUtilities.SaveCurrentWorkbook();
            // Skipped in selection mode because the collection-wide Delete is not limited to the
            // selected cells.
            if (selection == null && (chkDeleteAX.Checked || chkAllDelete.Checked))
            {
                ((dynamic)sht).OLEObjects.Delete();
            }
            deleteNames = new List<string>();
            QueryParameters(sht);
            foreach (string deleteName in new HashSet<string>(deleteNames))
            {
                dynamic shape = sht.Shapes.Item(deleteName);
                // Only the top-left cell is tested: with B2:D5 selected, a shape anchored at C3 is
                // deleted, while one anchored at A1 that stretches into B2:D5 is kept.
                if (selection == null || g_xlApp.Intersect(selection, shape.TopLeftCell) != null)
                {
                    shape.Delete();
                }
            }
            m_UndoUtilities.AttachUndoCurrentWorkbook(UndoAction.Undo_DeleteObjects);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 设置全选按钮的状态
        /// </summary>
        private void SetChkAllDeleteCheckState()
        {
            // Becomes false at the first unchecked box; for example, unchecking Chart clears the
            // all box, and checking it again sets the all box only if the other seven are checked.
            bool allChecked = true;

            foreach (CheckBox ck in this.checkBoxList)
            {
                if (!ck.Checked)
                {
                    allChecked = false;
                    break;
                }
            }

            chkAllDelete.Checked = allChecked;
        }

        private void chkDeleteDrawingObject_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        private void chkDeleteChart_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        private void chkDeleteSmartArt_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        private void chkDeleteOthers_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        private void chkDeleteComment_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        private void chkDeleteForm_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        /// <summary>
        /// Wired to chkDeleteAX in the designer.
        /// </summary>
        private void checkBox1_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        private void chkDeleteGraphic_Click(object sender, EventArgs e)
        {
            SetChkAllDeleteCheckState();
        }

        /// <summary>
        /// Setting Checked from code raises CheckedChanged but not Click, so the category handlers
        /// do not run again and call SetChkAllDeleteCheckState.
        /// </summary>
        private void chkAllDelete_Click(object sender, EventArgs e)
        {
            foreach (CheckBox ck in this.checkBoxList)
            {
                ck.Checked = chkAllDelete.Checked;
            }
        }

        /// <summary>
        /// Only collects names and deletes nothing; a shape matching several checked lists is added
        /// once for each list, and a type found in no list, such as msoEmbeddedOLEObject, is
        /// collected only when chkAllDelete is checked.
        /// </summary>
        private void QueryParameters(_Worksheet sht)
        {
            try
            {
                foreach (Shape shp in sht.Shapes)
                {
                    //删除所有
                    if (chkAllDelete.Checked)
                    {
                        // With all objects chosen, the category tests are skipped, so each shape
                        // is added exactly once.
                        this.deleteNames.Add(shp.Name);
                        continue;
                    }

                    //删除图片
                    if (chkDeleteDrawingObject.Checked && shp.Type == MsoShapeType.msoPicture)
                    {
                        this.deleteNames.Add(shp.Name);
                    }

                    //删除图标
                    if (chkDeleteChart.Checked && shp.Type == MsoShapeType.msoChart)
                    {
                        this.deleteNames.Add(shp.Name);
                    }

                    //删除图形(自选图形、任意多变形、直线、艺术字）
                    if (chkDeleteGraphic.Checked)
                    {
                        switch (shp.Type)
                        {
                            case MsoShapeType.msoAutoShape:
                            case MsoShapeType.msoFreeform:
                            case MsoShapeType.msoLine:
                            case MsoShapeType.msoTextEffect:
                                this.deleteNames.Add(shp.Name);
                                break;
                        }
                    }

                    //删除SmartArt
                    if (chkDeleteSmartArt.Checked && shp.Type == MsoShapeType.msoSmartArt)
                    {
                        this.deleteNames.Add(shp.Name);
                    }

                    //删除批注（文本框、OLE对象）
                    if (chkDeleteComment.Checked)
                    {
                        switch (shp.Type)
                        {
                            // Form controls and OLE controls are also listed under chkDeleteForm
                            // below, so with both boxes checked they are added twice.
                            case MsoShapeType.msoFormControl:
                            case MsoShapeType.msoOLEControlObject:
                            case MsoShapeType.msoTextBox:
                                this.deleteNames.Add(shp.Name);
                                break;
                        }
                    }

                    //删除窗体
                    if (chkDeleteForm.Checked)
                    {
                        if (shp.Type == MsoShapeType.msoFormControl || shp.Type == MsoShapeType.msoOLEControlObject)
                        {
                            this.deleteNames.Add(shp.Name);
                        }
                    }

                    //删除其他
                    if (chkDeleteOthers.Checked)
                    {
                        switch (shp.Type)
                        {
                            case MsoShapeType.msoShapeTypeMixed:
                            case MsoShapeType.msoCallout:
                            case MsoShapeType.msoGroup:
                            case MsoShapeType.msoLinkedPicture:
                            case MsoShapeType.msoPlaceholder:
                            case MsoShapeType.msoMedia:
                            case MsoShapeType.msoScriptAnchor:
                            case MsoShapeType.msoTable:
                            case MsoShapeType.msoCanvas:
                            case MsoShapeType.msoDiagram:
                                this.deleteNames.Add(shp.Name);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The names gathered before the failure stay in deleteNames, and the caller still
                // deletes them.
                m_Log.Error(ex);
            }
        }
    }
}
