namespace LANLAVAN.Dlg.CellAndRange
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using LANLAVAN.CustomControls;

    public partial class FrmRegionFill : FrmBase
    {
        private IContainer components = null;
        private Label lblSelectRange;
        private KRefEdit xRefSelectRange;
        private Button btnDoIt;
        private Button btnClose;
        private KLabel klblFillType;
        private RadioButton Radio2;
        private RadioButton Radio1;
        private RadioButton radioCondition;
        private TextBox txtTag;
        private Label toolTip;
        private Label lblTag;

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
