/*
 * Lists the printer drivers for one manufacturer, loaded through RefreshDataAsync from the
 * constructor, and lets the user confirm one. Submitting checks the choice and raises
 * PrinterDriveSelected before the base submit handling runs.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ChoosePrinterDrivePageViewModel : AbstractPrinterDrivesPageViewModel, IChoosePrinterDrivePageViewModel
    {
        #region Events
        public event EventHandler<PrinterDrive> PrinterDriveSelected;
        #endregion

        #region Public Commands
        public ButtonCommand ShowNoPrinterDriverHintCommand { get; }
        #endregion

        #region Constructors
        public ChoosePrinterDrivePageViewModel(string manufacturer)
        {
            ShowNoPrinterDriverHintCommand = new ButtonCommand(OnShowNoPrinterDriverHint, "NoPrinterDriverFound");

            // Relabels the inherited submit command.
            SubmitCommand.Description = "OK";

            RefreshDataAsync(manufacturer);
        }
        #endregion

        #region Private Methods
        private void OnShowNoPrinterDriverHint(object obj)
        {
            AppManager.Instance.GetManager<IUIManager>().ShowMessageBox("Warning", "NoPrinterDriverFoundHint", MessageBoxButtonEnum.OK);
        }
        #endregion

        #region Protected Methods
        protected override void OnExecuteSubmitCommand(object o)
        {
            // With no drivers listed, submit goes straight to the base handling without raising
            // PrinterDriveSelected.
            if (!PrinterDrives.Any())
            {
                base.OnExecuteSubmitCommand(o);
                return;
            }

            // A missing selection, or a driver without a file token, shows a hint and returns
            // without calling the base handler.
            if (SelectPrinterDrive == null)
            {
                UiManager.ShowHintMessage("SelectPrinterDrive");
                return;
            }

            if (string.IsNullOrEmpty(SelectPrinterDrive.FileToken))
            {
                UiManager.ShowHintMessage("PrinterDriveIsEmpty");
                return;
            }

            // Listeners receive the chosen driver before the base submit runs.
            PrinterDriveSelected?.Invoke(this, SelectPrinterDrive);

            base.OnExecuteSubmitCommand(o);
        }
        #endregion
    }
}
