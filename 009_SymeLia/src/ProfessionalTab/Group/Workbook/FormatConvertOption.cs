/*
 * Bundles the files chosen for a format conversion with that conversion's settings and per-file
 * results.
 */
using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Group.Workbook
{
    public class FormatConvertOption
    {

        /// <summary>
        /// 输入
        /// </summary>
        public List<ConvertFormatFile> ConvertFormatFiles { get; set; }

        /// <summary>
        /// 输出
        /// </summary>
        public FormatConvertResult FormatConvertOutPut { set; get; }
    }
}
