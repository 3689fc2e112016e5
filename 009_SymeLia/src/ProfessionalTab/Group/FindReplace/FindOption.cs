/*
 * Empty class whose only content is its UIFunction attribute.
 */
namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    [UIFunction("查找(&D)")]
    public class FindOption
    {
        public FindOption()
        {
        }
    }
}
