using System.Windows.Forms;

namespace LANLAVAN.Dlg
{
    /// <summary>
    /// 聚光灯设置窗口（非模态）。工作簿关闭或切换时由 SpotLightSetLogic 关闭。
    /// </summary>
    public class FrmSpotLightSetModel : Form
    {
    }
}
