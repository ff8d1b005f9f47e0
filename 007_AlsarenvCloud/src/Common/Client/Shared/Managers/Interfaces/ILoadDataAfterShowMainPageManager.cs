/*
 * Hook for managers that load their data after the main page is shown, through a single call with
 * no parameters.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILoadDataAfterShowMainPageManager
    {
        void LoadDataAfterShowMainPage();
    }
}
