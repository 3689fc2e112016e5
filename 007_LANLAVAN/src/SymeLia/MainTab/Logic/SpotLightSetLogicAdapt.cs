/*
 * Holds a single shared spotlight logic object, chosen by version. Changing the version first
 * closes the current object; only V2 creates a new one. GetInstance falls back to V2 when no
 * object exists.
 */
using SymeLia.MainTab.KActions.SpotLightV2;

namespace SymeLia.MainTab.Logic
{
    /// <summary>
    /// 根据聚光灯版本提供聚光灯逻辑
    /// </summary>
    public class SpotLightSetLogicAdapt
    {
        private static SpotLightVersion s_spotLightVersion;

        private static ISpotLightSetLogic s_spotLightSetLogic;

        public static SpotLightVersion CurrentSpotLightVersion
        {
            get
            {
                return s_spotLightVersion;
            }
            // Assigning any version, even the current one, closes and drops the existing instance;
            // a version other than V2 leaves the instance null.
            set
            {
                s_spotLightVersion = value;
                if (s_spotLightSetLogic != null)
                {
                    s_spotLightSetLogic.CloseLighten();
                    s_spotLightSetLogic = null;
                }
                if (s_spotLightVersion == SpotLightVersion.V2)
                {
                    s_spotLightSetLogic = new KSpotLightModule();
                }
            }
        }

        public static ISpotLightSetLogic GetInstance()
        {
            // On first use, or after a non-V2 version was assigned, this switches to V2, so the
            // call returns a KSpotLightModule.
            if (s_spotLightSetLogic == null)
            {
                CurrentSpotLightVersion = SpotLightVersion.V2;
            }
            return s_spotLightSetLogic;
        }
    }
}
