/*
 * Sends a terminal's UniqueCode and an AccountId, together with a free-form AdditionalInformation
 * string, as one client request for a scan-based login.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 扫描二维码登录教学账户的请求
    /// </summary>
    [MessageClass(TeachingTagId.ScanLoginTeachingAccountRequest)]
    public class ScanLoginTeachingAccountRequest : ClientRequestMessage
    {
        /// <summary>
        /// 终端ID
        /// </summary>
        [MessageMember(TeachingTagId.UniqueCode)]
        public string UniqueCode { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        [MessageMember(TeachingTagId.AccountId)]
        public string AccountId { get; set; }

        /// <summary>
        /// 额外补充的信息(【绑定时】IP|MAC)
        /// </summary>
        [MessageMember(TeachingTagId.AdditionalInformation)]
        public string AdditionalInformation { get; set; }

        /// <summary>
        /// Hides any inherited static Convert. The class does not split AdditionalInformation, so
        /// any parsing of its parts happens where the string is read.
        /// </summary>
        public static new ScanLoginTeachingAccountRequest Convert(Message message)
        {
            return ConvertToMessage<ScanLoginTeachingAccountRequest>(message);
        }
    }
}
