/*
 * Task-pane controls that generate QR codes and bar codes from a range. CodeUserControlBase owns
 * the shared options (source range, pixel size) and the Create button. Clicking the button passes
 * the chosen range to CreateCodes, which converts the size to points and calls
 * CodePictures.InsertPictures with the subclass's MakeImage, placing each picture one column to
 * the right. QRCodeUserControl and BarCodeUserControl only add their own options and decide how a
 * cell's text becomes a bitmap; the bar code control also doubles the picture width through
 * WidthFactor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANLAVAN.CustomControls;
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode;
using ZXing;

namespace SymeLia.HomePageTab.Group.ExcelTaskPane
{
    /// <summary>
    /// 二维码窗格（btnQRCode）：把选定区域各单元格的内容生成二维码图片，放在右侧单元格上
    /// </summary>
    public class QRCodeUserControl : CodeUserControlBase
    {
        private readonly ComboBox cmbLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public QRCodeUserControl()
        {
            // QRCoder 的纠错等级 L、M、Q、H
            cmbLevel.Items.AddRange(new object[] { "L (7%)", "M (15%)", "Q (25%)", "H (30%)" });
            // Index 1 (M) is the default; CorrectionLevel hands the index itself to the generator,
            // so this list order must stay in step with what GenerateQR reads from it.
            cmbLevel.SelectedIndex = 1;
            AddOption("纠错等级:", cmbLevel);
        }

        public int CorrectionLevel
        {
            get { return cmbLevel.SelectedIndex; }
            set { cmbLevel.SelectedIndex = value; }
        }

        public override Bitmap MakeImage(string text, string cellAddress)
        {
            Bitmap bitmap = null;
            new GmamaladzeQRCoder().GenerateQR(text, 0, CodeSize, Color.White, Color.Black, null, CorrectionLevel, ref bitmap);
            return bitmap;
        }
    }

    /// <summary>
    /// 条形码窗格（btnBarCode）：把选定区域各单元格的内容按所选码制生成条形码图片，放在右侧单元格上；
    /// 内容不符合码制时按“校验”选项留空或红字提示
    /// </summary>
    public class BarCodeUserControl : CodeUserControlBase
    {
        private readonly ComboBox cmbFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkShowData = new CheckBox { Text = "显示内容", Checked = true };
        private readonly ComboBox cmbInvalid = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public BarCodeUserControl()
        {
            // The format list is filled from the keys of BarData.DemoData, and Format casts
            // SelectedItem back to BarcodeFormat, so those keys must be BarcodeFormat values.
            cmbFormat.Items.AddRange(BarData.DemoData.Keys.Cast<object>().ToArray());
            Format = BarcodeFormat.CODE_128;
            cmbInvalid.Items.AddRange(new object[] { "忽略", "留空", "红字提示" });
            // Index 2 (red-text hint) is the default; the index is passed to CreateBarCode as-is.
            cmbInvalid.SelectedIndex = 2;
            AddOption("码制:", cmbFormat);
            AddOption("", chkShowData);
            AddOption("内容不符合时:", cmbInvalid);
        }

        public BarcodeFormat Format
        {
            get { return (BarcodeFormat)cmbFormat.SelectedItem; }
            set { cmbFormat.SelectedItem = value; }
        }

        protected override float WidthFactor
        {
            // Pictures come out twice as wide as they are high, matching the 2:1 bitmap made in
            // MakeImage.
            get { return 2f; }
        }

        public override Bitmap MakeImage(string text, string cellAddress)
        {
            Bitmap bitmap = null;
            // At size 100 the bitmap is 200×100 pixels; the value passed next to the show-text
            // flag drops to 0 when the text is hidden.
            ZxingBarCode.CreateBarCode(text, null, CodeSize * 2, CodeSize, chkShowData.Checked, chkShowData.Checked ? 10 : 0,
                Format, cmbInvalid.SelectedIndex, 0, cellAddress, ref bitmap);
            return bitmap;
        }
    }

    /// <summary>
    /// 两个窗格共用的界面：内容区域、图片大小、“生成”按钮
    /// </summary>
    public abstract class CodeUserControlBase : BaseUserControl
    {
        private readonly KRefEdit refSource = new KRefEdit { Title = "选择内容区域", Width = 180 };
        private readonly NumericUpDown numSize = new NumericUpDown { Minimum = 20, Maximum = 1000, Value = 100 };
        private readonly FlowLayoutPanel m_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };

        protected CodeUserControlBase()
        {
            // Base options are added here, before the derived constructor adds its own. The Create
            // button is added only on Load, after every constructor has run, so it ends up below
            // all options.
            var btnCreate = new Button { Text = "生成" };
            btnCreate.Click += btnCreate_Click;
            AddOption("内容区域:", refSource);
            AddOption("大小(像素):", numSize);
            Controls.Add(m_panel);
            Load += (sender, e) => m_panel.Controls.Add(btnCreate);
        }

        public int CodeSize
        {
            get { return (int)numSize.Value; }
            set { numSize.Value = value; }
        }

        protected void AddOption(string caption, Control control)
        {
            // An empty caption adds no label, as with the check box that carries its own text.
            if (caption.Length > 0)
            {
                m_panel.Controls.Add(new Label { Text = caption, AutoSize = true });
            }
            m_panel.Controls.Add(control);
        }

        /// <summary>
        /// 单元格内容的图片（null 为不生成）
        /// </summary>
        public abstract Bitmap MakeImage(string text, string cellAddress);

        /// <summary>
        /// 为 source 各单元格生成图片放在右侧一列，返回个数
        /// </summary>
        public int CreateCodes(Range source)
        {
            // At 0.75 points per pixel, 100 pixels give 75 points, so a QR picture is 75×75 points
            // and a bar code is 150×75.
            float size = CodeSize * 0.75f; // 像素 → 磅
            return CodePictures.InsertPictures(source, MakeImage, 1, WidthFactor * size, size);
        }

        /// <summary>
        /// 图片宽与高之比
        /// </summary>
        protected virtual float WidthFactor
        {
            get { return 1f; }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            Range source = refSource.SelectRange;
            if (source == null)
            {
                MessageBoxExt.Show("请先选择内容区域！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            CreateCodes(source);
        }
    }
}
