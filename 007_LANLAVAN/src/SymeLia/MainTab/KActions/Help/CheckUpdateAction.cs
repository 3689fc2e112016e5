/*
 * Ribbon command for btnCheckUpdate: it picks an online or offline IUpdate from
 * LocalMachine.IsConnected, runs DoUpdate(true), and stores Do first so the repeat command can
 * check again.
 */
using LANLAVAN.Melretro.EncryptionDecryption;
using LANLAVAN.Net;
using SymeLia.CConnect;
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.Common.Net;
using SymeLia.Common.Net.Offline;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 检查更新：联网时向服务器取最新版本，否则按离线方式处理
    /// </summary>
    [KActionUI(Ids = "btnCheckUpdate")]
    public class CheckUpdateAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        private bool Do()
        {
            // The cast to IUpdate gives both branches of the conditional one type, and from here
            // on the update is used only through that interface.
            IUpdate update = LocalMachine.IsConnected() ? (IUpdate)new OnlineUpdate() : new OfflineUpdate();
            update.DoUpdate(true);
            // 手动检查后不再需要提示：清除更新标记，功能区重新取按钮图标
            if (!update.ShowUpdateTipsIcon)
            {
                ComConnectBase.ClearEnv4Update();
                Connect.Ribbon?.InvalidateControl("btnCheckUpdate");
            }
            // The result does not depend on the update outcome.
            return true;
        }
    }
}
