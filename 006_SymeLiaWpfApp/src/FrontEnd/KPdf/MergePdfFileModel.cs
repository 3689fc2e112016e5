/*
 * Holds an initially empty list of per-file entries, which is never null after construction, plus
 * the path for the merged output file.
 */
using SymeLia.Common;
using System.Collections.Generic;

namespace SymeLia.WpfApp.FrontEnd.KPdf
{
    class MergePdfFileModel
    {
        public MergePdfFileModel()
        {
            this.Infos = new List<MergePdfFileInfo>();
        }
        public List<MergePdfFileInfo> Infos { get; set; }

        public string OutputFile { get; set; }
    }
}
