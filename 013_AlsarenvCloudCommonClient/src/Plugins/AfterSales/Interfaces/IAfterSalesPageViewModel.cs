using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces
{
    /// <summary>
    /// Contract of the view model AfterSalesPageViewModel.
    /// </summary>
    public interface IAfterSalesPageViewModel : IPageViewModel
    {
    }
}
