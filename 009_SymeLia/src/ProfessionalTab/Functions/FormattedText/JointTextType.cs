/*
 * Two text joining modes, Bat and Single, with fixed values 0 and 1.
 */
namespace SymeLia.ProfessionalTab.Functions.FormattedText
{
    public enum JointTextType
    {
        Bat = 0,
        Single = 1,
    }
}
