/*
 * Names one teaching-terminal data record to revoke by its Id.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// Id uses the generic Id tag, whereas TeachingTerminalDataInfoMessage carries its id under
    /// TerminalDataId.
    /// </summary>
    [MessageClass(TeachingTagId.RevokeTeachingTerminalDataRequest)]
    public class RevokeTeachingTerminalDataRequest : ClientRequestMessage
    {
        /// <summary>
        /// 教學終端数据Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }


        /// <summary>
        /// Typed Convert that hides any inherited one.
        /// </summary>
        public static new RevokeTeachingTerminalDataRequest Convert(Message message)
        {
            return ConvertToMessage<RevokeTeachingTerminalDataRequest>(message);
        }
    }
}
