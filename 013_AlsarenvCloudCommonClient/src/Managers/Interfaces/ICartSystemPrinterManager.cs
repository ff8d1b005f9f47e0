using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the Cart system Printer Manager Interface
    /// </summary>
    public interface ICartSystemPrinterManager : IClientManager
    {

        /// <summary>
        /// Raised once for each uninstalled printer found by GetUninstalledPrinters.
        /// </summary>
        event EventHandler<PrinterInfo> UninstalledPrinterFound;

        /// <summary>
        /// Raised when the uninstalled-printer search ends; results arrive only through these
        /// events.
        /// </summary>
        event EventHandler UninstalledPrinterFoundCompleted;

        /// <summary>
        /// Raised once for each installed printer found by GetAllInstalledPrinterInfos.
        /// </summary>
        event EventHandler<PrinterInfo> InstalledPrinterFound;

        /// <summary>
        /// Raised when the installed-printer search ends.
        /// </summary>
        event EventHandler InstalledPrinterFoundCompleted;

        #region 安装/卸载打印机

        /// <summary>
        /// 打印测试页
        /// </summary>
        /// <param name="printerName">打印机名字</param>
        bool PrintTestPage(string printerName);



        #endregion



        #region 遍历打印机


        /// <summary>
        /// 搜索已安装开启的打印机
        /// </summary>
        void GetAllInstalledPrinterInfos();

        /// <summary>
        /// 搜索未安装打印机
        /// </summary>
        /// <param name="ip">ip</param>
        void GetUninstalledPrinters(string ip = null);

        #endregion

        /// <summary>
        /// 安装驱动
        /// </summary>
        bool InstallPrinterDriver(string driveZipFile,PrinterDrive printerDrive, string port, string printName);

        /// <summary>
        /// 安装驱动
        /// </summary>
        bool InstallPrinterDriver(string printerName, string drivePath);

    }

}
