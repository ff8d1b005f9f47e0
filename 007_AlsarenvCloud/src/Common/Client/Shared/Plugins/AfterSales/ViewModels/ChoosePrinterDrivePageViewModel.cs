/*
 * Page for picking a printer driver from one manufacturer. The constructor sets up the hint
 * command, relabels the submit button as OK and starts loading the drives for that manufacturer.
 * Submitting checks the selection, then raises PrinterDriveSelected before handing over to the
 * base submit handling.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ChoosePrinterDrivePageViewModel : AbstractPrinterDrivesPageViewModel, IChoosePrinterDrivePageViewModel
    {
        public event EventHandler<PrinterDrive> PrinterDriveSelected;
        public IUS.Common.Client.ViewModels.ButtonCommand ShowNoPrinterDriverHintCommand { get; }

        public ChoosePrinterDrivePageViewModel(string manufacturer)
        {
            ShowNoPrinterDriverHintCommand = new IUS.Common.Client.ViewModels.ButtonCommand(OnShowNoPrinterDriverHint, "NoPrinterDriverFound");
            SubmitCommand.Description = "OK";
            RefreshDataAsync(manufacturer);
        }

        private void OnShowNoPrinterDriverHint(object obj)
        {
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
            uiManager.ShowMessageBox("Warning", "NoPrinterDriverFoundHint", MessageBoxButtonEnum.Ok);
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // An empty list leaves nothing to choose, so submit goes straight to the base handling
            // without raising the event.
            if (!PrinterDrives.Any())
            {
                base.OnExecuteSubmitCommand(o);
            }
            else if (SelectPrinterDrive == null)
            {
                UiManager.ShowHintMessage("SelectPrinterDrive");
            }
            else if (string.IsNullOrEmpty(SelectPrinterDrive.FileToken))
            {
                // A selected drive with an empty file token is refused with a hint, and the event
                // is not raised.
                UiManager.ShowHintMessage("PrinterDriveIsEmpty");
            }
            else
            {
                // Subscribers receive the chosen drive before the base submit handling runs.
                PrinterDriveSelected?.Invoke(this, SelectPrinterDrive);
                base.OnExecuteSubmitCommand(o);
            }
        }
    }
}
