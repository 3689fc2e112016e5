/*
 * Groups four handlers for finding cell attributes, matching content, replacing content and
 * replacing cell attributes, as settable properties.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public class FindReplaceHanlder
    {
        public FindCellAttributeHandler FindCellAttributeHandler { get; set; }

        public MatchContentHandler MatchContentHandler { get; set; }

        public ReplaceContentHandler ReplaceContentHandler { get; set; }

        public ReplaceCellAttributeHandler ReplaceCellAttributeHandler { get; set; }
    }
}
