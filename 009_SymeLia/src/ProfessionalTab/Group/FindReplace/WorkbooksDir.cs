/*
 * Plain holder for a directory path and an array of extension names.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    [UIFunction("指定工作簿目录")]
    public class WorkbooksDir
    {
        [UIFunction("选中工作簿目录")]
        public string Path { get; set; }
        [UIFunction("要操作的后缀名")]
        public string[] ExtNames { get; set; }
       
    }
}
