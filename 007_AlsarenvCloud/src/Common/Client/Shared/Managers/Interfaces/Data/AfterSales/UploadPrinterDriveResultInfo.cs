/*
 * Immutable pairing of an upload result with the PrinterDrive it concerns; the constructor sets
 * both once.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public class UploadPrinterDriveResultInfo
    {
        public UploadPrinterDriveResult Result { get; }
        public PrinterDrive PrinterDrive { get; }

        public UploadPrinterDriveResultInfo(UploadPrinterDriveResult result, PrinterDrive printerDrive)
        {
            Result = result;
            PrinterDrive = printerDrive;
        }
    }
}
