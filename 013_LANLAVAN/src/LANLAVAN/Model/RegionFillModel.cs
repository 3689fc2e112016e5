/*
 * Partial data model holding a Windows Forms label, a selection type and a string.
 */
using System.Windows.Forms;

namespace LANLAVAN.Model
{
    public partial class RegionFillModel:DataModelBase,IDataModelBase
    {
        public Label ToolTip;
        public SelectType SelectType;
        public string SpecCharacter;
    }
}
