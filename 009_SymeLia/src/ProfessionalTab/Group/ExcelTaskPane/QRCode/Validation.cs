using Cursors = System.Windows.Forms.Cursors;
using Keys = System.Windows.Forms.Keys;
using Label = System.Windows.Forms.Label;
using Control = System.Windows.Forms.Control;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode
{
    /// <summary>
    /// 取值验证规则
    /// </summary>
    internal enum Validation
    {
        /// <summary>不验证(文本类型不需要验证)</summary>
        None,
        /// <summary>验证数值合法性(不合法时修正)</summary>
        InvalidRepair,
        /// <summary>验证数值合法性(不合法时留空)</summary>
        InvalidBlank
    }
}
