/*
 * Marks a function as community or commercial, with explicit numeric values.
 */
namespace SymeLia.Common.Authority
{
    /// <summary>
    /// 功能类型：社区版（免费）功能或商业版功能。
    /// </summary>
    public enum FunctionType
    {
        CommunityEdition = 0,
        CommercialEdition = 1,
    }
}
