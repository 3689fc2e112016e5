/*
 * Pairs two string fields as a value type with equality on both fields; ToString shows the pair as
 * "First-Second".
 */
namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public class SplitMark
    {
        public string FirstField { get; set; }
        public string SecondField { get; set; }
        public override string ToString()
        {
            return string.Format("{0}-{1}", FirstField, SecondField);
        }

        public override bool Equals(object obj)
        {
            var data = obj as SplitMark;
            if (data == null)
            {
                return false;
            }
            return data.FirstField == FirstField && SecondField == data.SecondField;
        }

        public override int GetHashCode()
        {
            // Seeds with 17*23 = 391 and multiplies by 23, so marks that are equal under Equals
            // hash alike and swapped fields usually hash differently.
            return (unchecked(17 * 23) + FirstField.GetHashCode()) * 23 + SecondField.GetHashCode();
        }
    }

}
