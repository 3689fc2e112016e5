/*
 * Holds seven fields, each stored as a string, including sizes and the selected index.
 */
namespace SymeLia.Common.Units
{
    public struct ExplorerStruct
    {
        public string DockPosition;
        public string ShowExplorer;
        public string SelectIndex;
        public string FontSize;
        public string Width;
        public string Height;
        public string BookAndSheetSpt;
    }
}
