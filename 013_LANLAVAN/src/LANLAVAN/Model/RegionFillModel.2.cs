namespace LANLAVAN.Model
{
    public partial class RegionFillModel : DataModelBase, IDataModelBase
    {
    }
}
