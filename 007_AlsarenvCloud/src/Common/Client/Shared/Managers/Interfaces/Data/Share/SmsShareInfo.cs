/*
 * Carries the status and numeric result code of one SMS send, both fixed when the object is built.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Share;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share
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
