/*
 * Hook for managers that load their data before the main page is shown. IGroupManager and
 * ILocalDataManager both extend it.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILoadDataBeforeShowMainPageManager
    {
        void LoadDataBeforeShowMainPage();
    }
}
