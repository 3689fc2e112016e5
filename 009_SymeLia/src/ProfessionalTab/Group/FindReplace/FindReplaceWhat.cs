/*
 * Holds one text value and two replace flags. FindReplaceOption uses it for both the find text and
 * the replacement text.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    [UIFunction("查找内容(&N):")]
    public class FindReplaceWhat
    {
		private string what;

        [UIFunction("查找内容(&N):")]
        public string What
		{
			get{ return what;}
			set{what =value;}
		}
        [UIFunction("是否单元格替换（替换单元格匹配）")]
        public bool IsReplaceWholeCell { get; set; }
        [UIFunction("快速替换（即不显示替换了多少）")]
        public bool IsQuickReplace { get; set; }
	}
}
