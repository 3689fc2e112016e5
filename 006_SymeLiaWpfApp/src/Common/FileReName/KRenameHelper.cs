/*
 * Defines the rename data: ReNameInfo holds a name pair, ReNameItemInfo copies that pair and adds
 * the outcome, and RenameInfoResult supplies column titles. GetTitles and GetValues return the
 * same four columns in the same order, so each item's values line up under their titles.
 */
using SymeLia.Common.CommResult2Worksheet;

namespace SymeLia.WpfApp.Common.FileReName
{
    public class RenameInfoResult : AbsArrayResult2Worksheeet
    {
        public override string[] GetTitles()
        {
            return new string[]
            {
                "源文件","目标文件","结果","备注"
            };
        }
    }

    public class ReNameItemInfo : ReNameInfo, IArrayItem2Worksheet
    {
        public bool Result { get; set; }
        public string FailNote { get; set; }

        public ReNameItemInfo(ReNameInfo reNameInfo)
        {
            OldName = reNameInfo.OldName;
            NewName = reNameInfo.NewName;
            Result = false;
        }
        public object[] GetValues()
        {
            return new object[]{
                OldName,NewName,Result,FailNote
            };
        }
    }

    public class ReNameInfo
    {
        public string OldName { get; set; }
        public string TempName { get; set; }
        public string NewName { get; set; }
    }
}
