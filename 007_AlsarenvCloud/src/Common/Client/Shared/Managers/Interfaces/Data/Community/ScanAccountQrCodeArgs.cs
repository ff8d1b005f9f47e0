/*
 * Holds the account id and name read from a scanned account QR code.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class ScanAccountQrCodeArgs
    {
        public string AccountId { get; }

        public string AccountName { get; }

        public ScanAccountQrCodeArgs(string accountId, string accountName)
        {
            AccountId = accountId;
            AccountName = accountName;
        }
    }
}
