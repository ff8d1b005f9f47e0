/*
 * Pairs an upload result with its PrinterDrive; the constructor sets both, and neither can be
 * changed afterwards.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class UploadPrinterDriveResultInfo
    {
        public UploadPrinterDriveResult Result { get; }
        public PrinterDrive PrinterDrive { get; }
        public UploadPrinterDriveResultInfo(UploadPrinterDriveResult result,PrinterDrive printerDrive)
        {
            Result = result;
            PrinterDrive = printerDrive;
        }
    }
}
