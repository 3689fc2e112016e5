// ReSharper disable MethodOverloadWithOptionalParameter
// ReSharper disable RedundantThisQualifier


namespace LANLAVAN.Dlg.CellAndRange
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using LANLAVAN.CustomControls;

    public partial class FrmBlankRowOrCol : FrmBase
    {
        private IContainer components = null;
        private Label lblSelectRange;
        private KRefEdit xRefSelectRange;
        private KLabel klblObject;
        private RadioButton radIsBlankRow;
        private RadioButton RadIsBlankColumn;
        private KLabel klblSetting;
        private Label lblInvert;
        private Label lblTag;
        private NumericUpDown numInvert;
        private NumericUpDown numRowCount;
        private Button btnDoIt;
        private Button btnClose;
        private PictureBox pBoxBlankVertical;
        private PictureBox pBoxBlankHorizonta;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
