/*
 * Toggle command for the spotlight. A press starts highlighting through an ISpotLightSetLogic and
 * returns its result; a release closes the highlight and always reports success.
 */
using LANLAVAN.Model;
using SymeLia.Common.IKActions;
using SymeLia.MainTab.Logic;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 聚光灯开关（切换按钮）：按下时高亮活动单元格所在的行和列并随选区移动，弹起时关闭。
    /// 按钮状态由 Ribbon.getPressed 读 SpotLightInfo.IsOpen。
    /// </summary>
    [KActionUI(Ids = "spbSpotlight_btn")]
    public class SpotLightAction : KActionBase, IKAction
    {
        /// <summary>
        /// Fixed to SpotLightSetLogicV1 when the action is created. KSpotLightModule implements the
        /// same ISpotLightSetLogic interface.
        /// </summary>
        private readonly ISpotLightSetLogic m_spotLightSetLogic = new SpotLightSetLogicV1();

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            if (actionContext.IsPress)
            {
                return m_spotLightSetLogic.StartLighten();
            }
            m_spotLightSetLogic.CloseLighten();
            return true;
        }
    }
}
