using System;
using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Group.Workbook
{
    /// <summary>
    /// One folder of files chosen for format conversion.
    /// </summary>
    public class ConvertFormatDir
    {
        /// <summary>
        /// 根目录
        /// </summary>
        public string RootPath { set; get; }

        /// <summary>
        /// 子文件夹
        /// </summary>
        public string FullPath { set; get; }

        /// <summary>
        /// 子文件夹名
        /// </summary>
        public String DirName { get; set; }

        /// <summary>
        /// 文件列表
        /// </summary>
        public List<ConvertFormatFile> Files;

        /// <summary>
        /// Files is a public field created here, so it is non-null after construction unless
        /// reassigned.
        /// </summary>
        public ConvertFormatDir()
        {
            Files = new List<ConvertFormatFile>();
        }
    }

    public class ConvertFormatFile
    {
        /// <summary>
        /// New entries start selected.
        /// </summary>
        public ConvertFormatFile()
        {
            Checked = true;
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// 源根目录
        /// </summary>
        public string SrcRootpath { get; set; }

        /// <summary>
        /// 完全路径
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyDatetime { get; set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize { get; set; }
    }
}
