/*
 * Declares an internal printer manager that finds installed and uninstalled printers, installs
 * drivers and prints test pages.
 */
using System;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface ICartSystemPrinterManager : IClientManager
    {
        event EventHandler<Data.AfterSales.PrinterInfo> UninstalledPrinterFound;

        event EventHandler UninstalledPrinterFoundCompleted;

        event EventHandler<Data.AfterSales.PrinterInfo> InstalledPrinterFound;

        event EventHandler InstalledPrinterFoundCompleted;

        bool PrintTestPage(string printerName);

        /// <summary>
        /// Returns void, so through this interface the printers found reach callers only via the
        /// found events.
        /// </summary>
        void GetAllInstalledPrinterInfos();

        void GetUninstalledPrinters(string ip = null);

        /// <summary>
        /// One overload installs from a zipped driver with a port and printer name. The other
        /// installs from a driver path for a named printer.
        /// </summary>
        bool InstallPrinterDriver(string driveZipFile, Data.AfterSales.PrinterDrive printerDrive, string port, string printName);

        bool InstallPrinterDriver(string printerName, string drivePath);
    }
}
