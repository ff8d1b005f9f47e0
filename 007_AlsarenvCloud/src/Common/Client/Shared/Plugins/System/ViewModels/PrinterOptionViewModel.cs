/*
 * Setting option with no stored value of its own. It only opens the printer settings page through
 * the UI manager, and its save, restore, update and dispose members do nothing.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class PrinterOptionViewModel : ISettingOptionViewModel
    {
        public string Description { get; set; }

        public bool IsVisible { get; set; }

        public bool IsEnabled { get; set; }

        public bool AutoSave { get; set; }

        public ICommand ShowPrinterCommand { get; }

        public PrinterOptionViewModel()
        {
            Description = "PrinterSetting";
            ShowPrinterCommand = new Alsaren.IUS.Common.Client.ViewModels.ButtonCommand(OnShowPrinterExecute, "PrinterSetting");
        }

        /// <summary>
        /// Each click builds a new CartSystemPrinterPageViewModel and awaits the page shown for the
        /// IPrinterSettingPageViewModel interface.
        /// </summary>
        private async void OnShowPrinterExecute(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            await uiManager.ShowPageAsync<IPrinterSettingPageViewModel>(new CartSystemPrinterPageViewModel(), false, false);
        }

        /// <summary>
        /// Empty because the option holds no value to save, reset or refresh.
        /// </summary>
        public void SaveValue()
        {
        }

        public void SetToSavedValue()
        {
        }

        public void UpdateSavedValue()
        {
        }

        public void Dispose()
        {
        }
    }
}
