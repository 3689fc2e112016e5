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
        /// <summary>忽略(不合法时不生成图片)</summary>
        No,
        /// <summary>不合法时留空</summary>
        InvalidBlank,
        /// <summary>不合法时红字错误提示</summary>
        InvalidTip
    }
}
