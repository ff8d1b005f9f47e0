/*
 * Page bound to a page view model that can be shown either synchronously or awaited.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IPage
    {
        IPageViewModel ViewModel { get; set; }

        Task ShowPageAsync();

        void ShowPage();
    }
}
