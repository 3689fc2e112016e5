/*
 * Holds plain rename data: a directory entry with two inclusion flags, a set of old, temporary and
 * new names, and a result item that copies a name pair and turns it into a worksheet row through
 * GetValues.
 */
using SymeLia.Common.CommResult2Worksheet;
using System;

namespace SymeLia.WpfApp.Common.FileReName
{
   public class OutputDirListInfo
    {
        public string Path { get; set; }
        public Boolean IsContainSubDir { get; set; }
        public Boolean IsContainHideDir { get; set; }
    }
    public class KReNameItemInfo : KReNameInfo, IArrayItem2Worksheet
    {

        /// <summary>
        /// Only OldName and NewName are copied, so TempName stays null on the item.
        /// </summary>
        public KReNameItemInfo(KReNameInfo reNameInfo)
        {

            this.OldName = reNameInfo.OldName;
            this.NewName = reNameInfo.NewName;
            this.Result = false;
        }

        public object[] GetValues()
        {
            // The row's column order is old name, new name, result, then failure note.
            return new object[] { this.OldName, this.NewName, this.Result, this.FailNote };
        }
        public Boolean Result { get; set; }
        public String FailNote { get; set; }


    }
    public class KReNameInfo
    {
        public String OldName { get; set; }

        public String TempName { get; set; }
        public String NewName { get; set; }
    }
}
