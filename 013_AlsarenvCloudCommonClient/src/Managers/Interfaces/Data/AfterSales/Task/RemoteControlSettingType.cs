/*
 * Operations a remote control settings request can name: reading or updating settings, exiting,
 * licensing, DICOM server tests, trials, printers, monitor RGB and probe settings.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    /// <summary>
    /// 远程控制设置类型
    /// </summary>
    public enum RemoteControlSettingType
    {
        Get,
        Update,
        UpdateAndExit,
        Exit,
        ApplyLicense,
        TestDicomServer,
        StartTrialAllOption,
        GetInstalledPrinters,
        PrintTestPage,
        UpdatePrinterConfiguration,
        GetUninstalledPrinters,
        InstallPrinterDrive,
        DeletePrinter,
        GetMonitorRGB,
        UpdateMonitorRGB,
        GetProbeApplicationSetting,
    }
}
