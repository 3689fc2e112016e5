
/*
 * Option enums for the find/replace feature, with each type and member tagged by a Chinese
 * UIFunction label. SearchDirection, LookInOption, LookAtOption and SearchOrderOption use the
 * numeric values of the Excel interop constants with the same names. A value can therefore be cast
 * to the matching Excel enum.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    [UIFunction("查找/替换")]
    public enum FindOrReplace            // 查找 替换
    {
        [UIFunction("查找")]
        Find,
        [UIFunction("替换")]
        Replace
    }

    [UIFunction("搜索区域")]
    public enum SearchDirection
    {
        [UIFunction("向后搜索")]
        xlNext = 1,
        [UIFunction("向前搜索")]
        xlPrevious = 2
    }

    [UIFunction("查找范围(&L):")]
    public enum LookInOption
    {
        [UIFunction("公式")]
        xlFormulas = -4123,
        [UIFunction("值")]
        xlValues = -4163,
        [UIFunction("批注")]
        xlComments = -4144
    }

    [UIFunction("单元格匹配(&O):")]
    public enum LookAtOption
    {
        [UIFunction("单元格匹配(&O):")]
        xlWhole = 1,
        [UIFunction("部分匹配(&O):")]
        xlPart = 2
    }

    [UIFunction("搜索(&S):")]
    public enum SearchOrderOption
    {
        [UIFunction("按行")]
        xlByRows = 1,
        [UIFunction("按列")]
        xlByColumns = 2
    }

    [UIFunction("处理范围(&H):")]
    public enum FindReplaceRange
    {
        [UIFunction("所有打开的工作簿")]
        OpenWorkbooks,
        [UIFunction("指定工作簿目录")]
        WorkbooksDir
    }

    [UIFunction("工作簿目录查找&替换方式")]
    public enum WorkbookFindModel
    {
        /// <summary>
        /// Chooses the engine used when searching workbooks in a folder. The labels weigh speed
        /// against format support.
        /// </summary>
        [UIFunction("COM（优点：MS官方库，支持全格式；缺点：速度慢）")]
        COM, 
        [UIFunction("POI（优点：速度快，支持全格式；缺点：非官方库）")]
        POI, 
        [UIFunction("OOXML_DOM（优点：速度快，官方库；缺点：仅支持xlsx/xlsxm格式的查找/替换, 大文件会显示内存不足）")]
        OOXML_DOM,
    }
}
