/*
 * Page contract with a settable view model, sync and async show calls, and an owner page.
 */
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.Client.Interfaces
{
    public interface IPage
    {
        IPageViewModel ViewModel { get; set; }
        Task ShowPageAsync();
        void ShowPage();
        void SetOnwer(IPage onwerPage);
    }
}
