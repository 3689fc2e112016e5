using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Group.Workbook
{
    public class FormatConvertResult
    {
        public FormatConvertResult()
        {
            // The list is created up front so results can be added without a null check.
            OutputDetail = new List<OutputDetail>();
        }

        /// <summary>
        /// 转换类型
        /// </summary>
        public ConvertType ConvertType { get; set; }

        /// <summary>
        /// 原文件修改方式
        /// </summary>
        public string ScrFileSatute { get; set; }

        /// <summary>
        /// 目标目录
        /// </summary>
        public string DestDir { get; set; }

        /// <summary>
        /// 同名文件替换规则
        /// </summary>
        public SameFileReplaceRule SameFileReplaceRule { get; set; }

        /// <summary>
        /// 包含子目录
        /// </summary>
        public bool RecursionAddDir { get; set; }

        /// <summary>
        /// 删除原文件选项
        /// </summary>
        public bool DeleteScrFile { get; set; }

        /// <summary>
        /// 保留原文件修改时间
        /// </summary>
        public bool KeepScrFileModfiyDateime { get; set; }

        /// <summary>
        /// 顺延原目录结构
        /// </summary>
        public bool KeepScrFile4DirStructure { get; set; }

        /// <summary>
        /// 输出详情
        /// </summary>
        public List<OutputDetail> OutputDetail { get; set; }
    }

    public class OutputDetail
    {
        public OutputDetail()
        {
            // Result stays Unkown until an outcome is recorded for this file.
            Result = OutputResultType.Unkown;
        }
        /// <summary>
        /// 原文件
        /// </summary>
        public string SrcFullName { get; set; }
        /// <summary>
        /// 目标文件
        /// </summary>
        public string DestFullName { get; set; }
        /// <summary>
        /// 输出结果
        /// </summary>
        public OutputResultType Result { get; set; }
    }
}
