/*
 * Update checker contract: force query, latest-version check, opening update page.
 */
namespace SymeLia.Update
{
    public interface IUpdate
    {
        bool IsForceUpdate();
        bool IsLastVersion(bool manual=false);
        bool OpenUpdateUrl();
    }
}
