namespace SymeLia.MainTab.KActions.SpotLightV2
{
    partial class KFrmSpotLightLocalize
    {
    }
}
