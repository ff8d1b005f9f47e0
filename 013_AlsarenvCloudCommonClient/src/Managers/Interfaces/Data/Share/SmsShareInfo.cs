/*
 * Pairs the status of an SMS share send with its numeric result code; both values are fixed at
 * construction.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Share;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Share
{
    public class SmsShareInfo
    {
        public SendMessageStatus Status { get; }

        public int ResultCode { get; }

        public SmsShareInfo(SendMessageStatus status, int resultCode)
        {
            Status = status;
            ResultCode = resultCode;
        }
    }
}
