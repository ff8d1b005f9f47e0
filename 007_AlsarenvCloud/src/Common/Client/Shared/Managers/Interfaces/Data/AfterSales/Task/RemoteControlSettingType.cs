/*
 * Names the operations a settings request can carry: reading and updating settings, exiting,
 * licenses and trials, DICOM server tests, printer actions and monitor RGB.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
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
    }
}
