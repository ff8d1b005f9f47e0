/*
 * Holds one printer's view model together with a description made of the translated word "Printer"
 * and the printer name. The constructor takes an existing PrinterViewModel, while Update wraps a
 * PrinterInfo in a new one and rebuilds the description the same way.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PrinterConfigurationViewModel : ViewModel
    {
        private PrinterViewModel _printer;

        public PrinterViewModel Printer
        {
            get => _printer;
            private set
            {
                if (_printer != value)
                {
                    _printer = value;
                    OnPropertyChanged(() => Printer);
                }
            }
        }

        public PrinterConfigurationViewModel(PrinterViewModel printerViewModel)
        {
            Printer = printerViewModel;

            // For a printer named "Lab-2", Description becomes the translation of "Printer"
            // followed by " Lab-2".
            Description = TranslateHelper.Translate("Printer") + " " + printerViewModel.Name;
        }

        public void Update(PrinterInfo printerInfo)
        {
            var printerViewModel = new PrinterViewModel(printerInfo);

            Printer = printerViewModel;

            Description = TranslateHelper.Translate("Printer") + " " + printerViewModel.Name;
        }
    }
}
