using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces
{
    /// <summary>
    /// Contract of the view model ChoosePrinterDrivePageViewModel.
    /// </summary>
    public interface IChoosePrinterDrivePageViewModel : IPageViewModel
    {
    }
}
