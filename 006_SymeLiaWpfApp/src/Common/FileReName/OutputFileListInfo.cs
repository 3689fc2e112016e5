/*
 * Carries the options for listing files: folder, extension, whether subfolders and hidden files
 * are included, and output type.
 */
namespace SymeLia.WpfApp.Common.FileReName
{
    public class OutputFileListInfo
    {
        public string Path { get; set; }

        public string ExtName { get;  set; }

        public bool IsContainSubDir { get; set; }

        public bool IsContainHideFile { get; set; }

        public OutputType OutputType { get; set; }
    }
    
}
