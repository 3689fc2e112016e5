/*
 * Records a rename rule together with its success flag and note.
 */
namespace SymeLia.WpfApp.Common.FileReName
{
    public class ReNameRuleResult
    {
        public ReNameRule ReNameRule { get; set; }

        public bool Result { get; set; }

        public string Note { get; set; }
    }
}
