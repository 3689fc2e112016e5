/*
 * Pairs a replacement text with an Excel interop FillFormat, each property tagged with a
 * UIFunction label.
 */
using Microsoft.Office.Interop.Excel;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    [UIFunction("替换为(&E):")]
    public class ReplaceContentOption
    {
        [UIFunction("查找内容(&N):")]
        public string ReplaceContent { get; set; }

        [UIFunction("格式(&M)...")]
        public FillFormat ReplaceFormat { get; set; }
    }
}
