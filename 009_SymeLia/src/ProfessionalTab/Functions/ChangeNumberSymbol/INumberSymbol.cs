/*
 * Declares the choices for changing the sign of numbers and the single call, DoOk, that applies
 * one choice to an Excel range.
 */
namespace SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol
{
    public enum CovnertType
    {
        Unkown,
        NegativeNumber_PositiveNumber,
        PositiveNumber_NegativeNumber,
        Flip_positive_negative_number,
        Correct_the_final_negative_number,
    }

    public interface INumberSymbol
    {
        void DoOk(Microsoft.Office.Interop.Excel.Range range, CovnertType type);
    }
}
