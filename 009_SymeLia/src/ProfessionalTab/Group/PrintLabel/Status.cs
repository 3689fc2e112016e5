/*
 * A two-value state with the members Add and Change.
 */
namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    public enum Status
    {
        Add,
        Change
    }
}
