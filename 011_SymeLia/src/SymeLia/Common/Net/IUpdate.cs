/*
 * Update operations shared by OnlineUpdate and OfflineUpdate, plus the tips-icon flag.
 */
namespace SymeLia.Common.Net
{
    public interface IUpdate
    {
        bool IsForceUpdate();

        bool OpenUpdateUrl();

        bool DoUpdate(bool manual = false);

        bool ShowUpdateTipsIcon
        {
            get;
            set;
        }
    }
}
