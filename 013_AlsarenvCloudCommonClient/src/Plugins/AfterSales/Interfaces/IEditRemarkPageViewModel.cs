using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces
{
    /// <summary>
    /// Contract of the view model EditRemarkPageViewModel.
    /// </summary>
    public interface IEditRemarkPageViewModel : IPageViewModel
    {
    }
}
