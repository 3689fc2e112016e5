/*
 * Dialog that exports the current Excel selection as an image file. Btn_Ok_Click checks the folder
 * and file name, takes the application's Selection, picks an extension from the radio set that
 * matches the area mode, and hands these to SaveToPicture. SaveToPicture copies the selection to
 * the clipboard as a picture and writes the clipboard bitmap to director\name+extension. The
 * CheckedChanged handlers switch the format radios on and off: the Excel-range mode disables the
 * groupBox2 radios, the picture mode re-enables them, and any change to the JPG radio disables
 * them and their group by looking up the names in controlList.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmExportPicture : FrmBase
    {
        public FrmExportPicture()
        {
            InitializeComponent();
        }

        private void Rad_Picture_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when the radio is unchecked, so only the newly checked
            // radio acts.
            if (this.Rad_Picture.Checked)
            {
                // The group too, since a JPG change disables it.
                this.groupBox2.Enabled = true;
                foreach (RadioButton Control in this.groupBox2.Controls)
                {
                    Control.Enabled = true;
                }
            }
        }

        private void Rad_XlCute_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Rad_XlCute.Checked)
            {
                // Only the radios are disabled and the group stays enabled; in this mode
                // Btn_Ok_Click reads the panel1 format radios instead.
                foreach (RadioButton Control in this.groupBox2.Controls)
                {
                    Control.Enabled = false;
                }
            }
        }

        private void Btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        public void SaveToPicture(object objTarget, string director, string nume, string format)
        {
            // Sets how Excel handles a user interrupt during the copy that follows.
            g_xlApp.EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;
            ((dynamic)objTarget).CopyPicture(1, 2); // xlScreen, xlBitmap
            // The image is read back from the clipboard, so an empty clipboard leaves nothing to
            // save.
            if (Clipboard.GetDataObject() != null)
            {
                System.Windows.Forms.IDataObject dataObject = Clipboard.GetDataObject();
                if (dataObject.GetDataPresent(DataFormats.Bitmap))
                {
                    // Example: director D:\img, nume 单元格区域 and format .png give D:\img\单元格区域.png.
                    string path = Path.Combine(director, nume + format);
                    // An existing file is not overwritten; the user is told and nothing is saved.
                    if (File.Exists(path))
                    {
                        string value = CommonHelper.GetValue("文件{0} 已存在，请选择新的路径或名称", path);
                        MessageBoxExt.Show(value, this);
                        return;
                    }
                    Image image = (Image)dataObject.GetData(DataFormats.Bitmap, true);
                    // Any other format string saves nothing and shows no message; Btn_Ok_Click
                    // only produces .jpg, .emf, .gif, .bmp or .png, so .tif and .wmf can come only
                    // from another caller.
                    switch (format)
                    {
                        case ".jpg":
                            image.Save(path, ImageFormat.Jpeg);
                            break;
                        case ".bmp":
                            image.Save(path, ImageFormat.Bmp);
                            break;
                        case ".gif":
                            image.Save(path, ImageFormat.Gif);
                            break;
                        case ".png":
                            image.Save(path, ImageFormat.Png);
                            break;
                        case ".tif":
                            image.Save(path, ImageFormat.Tiff);
                            break;
                        case ".emf":
                            image.Save(path, ImageFormat.Exif);
                            break;
                        case ".wmf":
                            image.Save(path, ImageFormat.Wmf);
                            break;
                    }
                }
                else
                {
                    MessageBoxExt.Show("剪切板数据类型不是图像类型。可能你要导出的图片对象是是一个复合图片，不能直接粘贴到剪切板导出。", this);
                }
            }
            else
            {
                MessageBoxExt.Show("请重新导出，剪切板没有数据。请先全部取消单元格选择并且不能和图表、图片、形状等对象一起明导出。", this);
            }
        }

        private void Rad_Jpg_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both checking and unchecking Rad_Jpg, so any change of that radio
            // disables every name in controlList, wherever GetControl finds it in the form's
            // control tree.
            foreach (var item in controlList)
            {
                // Reset to null for each name, because GetControl assigns only on a match and
                // relies on null to know the search is still open.
                Control control = null;
                this.GetControl(this.Controls, item, ref control);
                if (control != null)
                {
                    control.Enabled = false;
                }
            }
            this.groupBox2.Enabled = false;
        }

        /// <summary>
        /// 导出：Excel 选择的区域（或选中的粘贴图片）按所选格式存为“导出位置\导出文件名.格式”
        /// </summary>
        private void Btn_Ok_Click(object sender, EventArgs e)
        {
            // Both inputs are trimmed, so text made only of spaces counts as empty.
            string director = this.ksd.TextBox.Text.Trim();
            string nume = this.Txt_exportName.Text.Trim();
            if (director.Length == 0 || !Directory.Exists(director))
            {
                MessageBoxExt.Show("请选择存在的导出位置。", this);
                return;
            }
            if (nume.Length == 0 || nume.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBoxExt.Show("请输入有效的导出文件名。", this);
                return;
            }
            // In Excel-range mode only a Range is accepted; in picture mode any selected object
            // passes and is handed to CopyPicture as it is.
            object target = g_xlApp.Selection;
            if (target == null || (this.Rad_XlCute.Checked && !(target is Excel.Range)))
            {
                MessageBoxExt.Show("请先选中要导出的单元格区域或图片。", this);
                return;
            }

            string format;
            if (this.Rad_Picture.Checked)
            {
                // Picture mode reads the groupBox2 radios: either JPG radio gives .jpg, Emf gives
                // .emf, and anything else gives .png.
                format = this.Rad_Jpg.Checked || this.Rad_MemJpg.Checked ? ".jpg" : this.Rad_XlEmf.Checked ? ".emf" : ".png";
            }
            else
            {
                // Excel-range mode reads the panel1 radios; PNG, transparent PNG and no match all
                // fall through to .png. Example: with Rad_MemBmp checked the file gets .bmp.
                format = this.Rad_MemGif.Checked ? ".gif" : this.Rad_MemEmf.Checked ? ".emf" : this.Rad_MemBmp.Checked ? ".bmp" : ".png";
            }
            this.SaveToPicture(target, director, nume, format);
        }

        /// <summary>
        /// 在 controls 及其子控件中按名称找控件，找到时放入 currentControl
        /// </summary>
        private void GetControl(Control.ControlCollection controls, string name, ref Control currentControl)
        {
            // The search is depth-first: each control's name is checked before its children, and
            // the first match wins.
            foreach (Control control in controls)
            {
                if (control.Name == name)
                {
                    currentControl = control;
                    return;
                }
                // After a child subtree is searched, a non-null result means the match was found
                // there, so the loop stops; this works only if the caller starts with null.
                this.GetControl(control.Controls, name, ref currentControl);
                if (currentControl != null)
                {
                    return;
                }
            }
        }

        private void FrmExportPicture_Load(object sender, EventArgs e)
        {
            // Checking Rad_XlCute unchecks the designer's default Rad_Picture and fires
            // Rad_XlCute_CheckedChanged, so the dialog opens with the groupBox2 radios disabled.
            this.Rad_XlCute.Checked = true;
            this.Rod_XlPng.Checked = true;
            this.Rad_MemGif.Checked = true;
        }

        /// <summary>
        /// Names of the four groupBox2 format radios that Rad_Jpg_CheckedChanged disables.
        /// </summary>
        private static List<string> controlList = new List<string>
        {
            {"Rod_XlPng"},
            {"Rad_Jpg"},
            {"Rad_XlEmf"},
            {"Rad_MemJpg"}
        };
        private static List<string> controlLists = new List<string>
        {
            {"Rad_MemGif"},
            {"Rad_MemEmf"},
            {"Rad_PngTrans"},
            {"Rad_MemPng"},
            {"Rad_MemBmp"}
        };
        private static List<string> formatList = new List<string>
        {
            {".jpg"},
            {".gif"},
            {".png"},
            {".tif"},
            {".bmp"}
        };
    }
}
