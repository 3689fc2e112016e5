/*
 * Delegate types for find/replace: reading and writing a cell's text, matching content, producing
 * replacement text, and closing.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public delegate void CloseDelegate();

    public delegate string FindCellAttributeHandler(object cell);

    public delegate void ReplaceCellAttributeHandler(object cell, string newContent);

    public delegate FindResultContext MatchContentHandler(string sourceContent, string findContent);

    public delegate string ReplaceContentHandler(string sourceContent, string findContent, string replaceContent);
}
