/*
 * Stores label-printing image options in two static classes whose values last only for the running
 * process, and provides a dialog to edit them. The dialog builds a two-column table of caption and
 * control rows in code. On construction it copies the current static values into the controls, and
 * it writes them back only when OK is clicked; closing any other way discards the edits. Several
 * integers are codes: the QR correction level is an index into L/M/Q/H, the barcode validation
 * mode is an index into three choices, and the direction is a number of degrees matched against
 * list text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab.Group.PrintLabel.PrintLabelOption
{
    /// <summary>
    /// 标签打印时生成二维码的选项（本次运行内有效）
    /// </summary>
    public static class QrCodeOutputOption
    {
        /// <summary>
        /// Defaults, set once before the first access to any of these properties.
        /// </summary>
        static QrCodeOutputOption()
        {
            EdgeTransparentSize = 0;
            Size = 200;
            BackgroundColor = Color.White;
            ForegroundColor = Color.Black;
            // 1 selects "M (15%)", the second entry in the dialog's level list.
            CorrectionLever = 1;
        }

        /// <summary>四周透明的像素宽度</summary>
        public static int EdgeTransparentSize { get; set; }

        /// <summary>图片边长（像素）</summary>
        public static int Size { get; set; }

        public static Color BackgroundColor { get; set; }

        public static Color ForegroundColor { get; set; }

        /// <summary>纠错等级 0-L 1-M 2-Q 3-H</summary>
        public static int CorrectionLever { get; set; }
    }

    /// <summary>
    /// 标签打印时生成条形码的选项（本次运行内有效）
    /// </summary>
    public static class BarCodeOutputOption
    {
        /// <summary>
        /// Defaults, set once before the first access to any of these properties.
        /// </summary>
        static BarCodeOutputOption()
        {
            ShowData = true;
            FontSize = 10;
            // 2 is the third entry in the dialog's validation list, the red-text prompt; 0 is
            // ignore and 1 is leave blank.
            CheckValidation = 2;
            Direction = 0;
            // Measured in points, matching the "条码边距(磅)" caption.
            EdgeShrinkSize = 2;
        }

        /// <summary>条码下显示内容</summary>
        public static bool ShowData { get; set; }

        public static int FontSize { get; set; }

        /// <summary>内容不合法时 0-忽略 1-留空 2-红字提示</summary>
        public static int CheckValidation { get; set; }

        /// <summary>方向 0/90/180/270</summary>
        public static int Direction { get; set; }

        /// <summary>图片离单元格左、上边的距离（磅）</summary>
        public static int EdgeShrinkSize { get; set; }
    }
}

namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    using PrintLabelOption;

    /// <summary>
    /// 标签打印选项（btn_print_label_option）：二维码、条形码图片的生成选项
    /// </summary>
    public class FrmSetPrintLabel : LANLAVAN.Dlg.FrmBase
    {
        /// <summary>
        /// These ranges limit what SaveOptions can store. If a static value lies outside them, for
        /// example Size 10 against Minimum 20, the Value assignment in LoadOptions throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private readonly NumericUpDown numQrSize = new NumericUpDown { Minimum = 20, Maximum = 2000 };
        private readonly NumericUpDown numQrEdge = new NumericUpDown { Minimum = 0, Maximum = 100 };
        private readonly ComboBox cmbQrLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkBarShowData = new CheckBox { Text = "条码下显示内容", AutoSize = true };
        private readonly NumericUpDown numBarFontSize = new NumericUpDown { Minimum = 0, Maximum = 72 };
        private readonly ComboBox cmbBarValidation = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cmbBarDirection = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown numBarEdge = new NumericUpDown { Minimum = 0, Maximum = 50 };

        public FrmSetPrintLabel()
        {
            Text = "标签打印选项";
            // Item order must match the stored codes, because SelectedIndex 0..3 is saved as
            // CorrectionLever 0..3. The same holds for the validation list and its 0..2 codes.
            cmbQrLevel.Items.AddRange(new object[] { "L (7%)", "M (15%)", "Q (25%)", "H (30%)" });
            cmbBarValidation.Items.AddRange(new object[] { "忽略", "留空", "红字提示" });
            cmbBarDirection.Items.AddRange(new object[] { "0", "90", "180", "270" });
            // With two columns, each AddRow call fills one row: first the label, then its control.
            // Further rows are added as controls arrive.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            AddRow(table, "二维码大小(像素):", numQrSize);
            AddRow(table, "二维码透明边(像素):", numQrEdge);
            AddRow(table, "二维码纠错等级:", cmbQrLevel);
            AddRow(table, "", chkBarShowData);
            AddRow(table, "条码字号:", numBarFontSize);
            AddRow(table, "条码内容不符合时:", cmbBarValidation);
            AddRow(table, "条码方向(度):", cmbBarDirection);
            AddRow(table, "条码边距(磅):", numBarEdge);
            var btnOK = new Button { Text = "确定" };
            // The only path that saves. Closing the window any other way leaves the static options
            // as they were.
            btnOK.Click += (sender, e) => { SaveOptions(); Close(); };
            AddRow(table, "", btnOK);
            AcceptButton = btnOK;
            Controls.Add(table);
            ClientSize = new Size(320, 300);
            // Runs after the lists are filled, because selecting by index or by item needs the
            // items to be present.
            LoadOptions();
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            table.Controls.Add(new Label { Text = caption, AutoSize = true });
            table.Controls.Add(control);
        }

        private void LoadOptions()
        {
            numQrSize.Value = QrCodeOutputOption.Size;
            numQrEdge.Value = QrCodeOutputOption.EdgeTransparentSize;
            cmbQrLevel.SelectedIndex = QrCodeOutputOption.CorrectionLever;
            chkBarShowData.Checked = BarCodeOutputOption.ShowData;
            numBarFontSize.Value = BarCodeOutputOption.FontSize;
            cmbBarValidation.SelectedIndex = BarCodeOutputOption.CheckValidation;
            // Direction is matched as text. A stored value such as 45 matches no item and leaves
            // nothing selected; Convert.ToInt32 on a null SelectedItem then saves 0 on OK.
            cmbBarDirection.SelectedItem = BarCodeOutputOption.Direction.ToString();
            numBarEdge.Value = BarCodeOutputOption.EdgeShrinkSize;
        }

        private void SaveOptions()
        {
            QrCodeOutputOption.Size = (int)numQrSize.Value;
            QrCodeOutputOption.EdgeTransparentSize = (int)numQrEdge.Value;
            // SelectedIndex is -1 when nothing is selected, and -1 would then be stored as the
            // level code.
            QrCodeOutputOption.CorrectionLever = cmbQrLevel.SelectedIndex;
            BarCodeOutputOption.ShowData = chkBarShowData.Checked;
            BarCodeOutputOption.FontSize = (int)numBarFontSize.Value;
            BarCodeOutputOption.CheckValidation = cmbBarValidation.SelectedIndex;
            BarCodeOutputOption.Direction = Convert.ToInt32(cmbBarDirection.SelectedItem);
            BarCodeOutputOption.EdgeShrinkSize = (int)numBarEdge.Value;
        }
    }
}
