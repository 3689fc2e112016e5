/*
 * Holds the settings of a find-and-replace run, each tagged with a UIFunction attribute: the find
 * and replacement texts, the mode, the scope, the files to process and the matching flags. KEPPlus
 * reads FindWhat, ReplacementWhat, FindOrReplaceType and IsMultithreading from it, and the result
 * classes keep a reference and re-read IsMultithreading. The search order, look-in, case,
 * cell-match and width options are static, so every instance shares them.
 */
using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    [UIFunction("高级查找和替换")]
    public class FindReplaceOption
    {
        /// <summary>
        /// Runs once before the type is first used, so these defaults apply to all instances, and a
        /// later assignment changes them for every instance.
        /// </summary>
        static FindReplaceOption()
        {
			//全/半角
			MatchByte = true;
			//区分大小写
			MatchCase = true;
			//允许单元格匹配哪些类型
            LookAt = LookAtOption.xlPart;
        }

        public FindReplaceOption()
        {
            // Both text holders are created here, so FindWhat.What can be read at once, though
            // What itself stays null until it is set.
            this.FindWhat = new FindReplaceWhat();
            this.ReplacementWhat = new FindReplaceWhat();
        }
       
        [UIFunction("查找内容(&N):")]
        public FindReplaceWhat FindWhat { get; set; }
        [UIFunction("替换为(&E):")]
        public FindReplaceWhat ReplacementWhat { get; set; }
        [UIFunction("开启多线程（仅在poi查找模式时才有用）")]
        public bool IsMultithreading { get; set; }

        [UIFunction("查找 or 替换/窗体")]
        public FindOrReplace FindOrReplaceUI { get; set; }
        [UIFunction("查找 or 替换/窗体")]
        public FindOrReplace FindOrReplaceType { get; set; }
        
        [UIFunction("偏好设置")]
        public WorkbookFindModel WorkbookFindMode { get; set; }
        
        [UIFunction("范围(&H):")]
        public FindReplaceRange FindReplaceRange { get; set; }
        /// <summary>
        /// Stays null until assigned, because the constructor does not create it.
        /// </summary>
        [UIFunction("要处理的文件集合")]
        public List<string> ProcessFiles { get; set; }

        [UIFunction("搜索(&S):")]
        public static SearchOrderOption SearchOrder { get; set; }
        [UIFunction("查找类型(&L):")]
        public static LookInOption LookIn { get; set; }
        [UIFunction("区分大小写(&C):")]
        public static bool MatchCase { get; set; }
        [UIFunction("单元格匹配(&O):")]
        public static LookAtOption LookAt { get; set; }
        [UIFunction("区分全/半角(&B):")]
        public static bool MatchByte { get; set; }
        [UIFunction("页眉(&C):")]
        public bool Header { get; set; }
        [UIFunction("页脚(&U):")]
        public bool Footer { get; set; }

        [UIFunction("使用正则表达式")]
        public bool IsRegularExpression { get; set; }
       
        //是否查找值为布尔值
        [UIFunction("查找的值是否是布尔值")]
        public bool IsFindBoolValue { get; set; }
        //是否替换为布尔值
        [UIFunction("是否替换为布尔值")]
        public bool IsReplaceBoolValue { get; set; }
    }
}
