/*
 * Names one answer sheet by its Id in a request to send its score.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// The sheet id travels under the generic Id tag.
    /// </summary>
    [MessageClass(TeachingTagId.SendScoreRequest)]
    public class SendScoreRequest : ClientRequestMessage
    {
        /// <summary>
        /// 答题卡Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }


        /// <summary>
        /// Typed Convert that hides any inherited one.
        /// </summary>
        public static new SendScoreRequest Convert(Message message)
        {
            return ConvertToMessage<SendScoreRequest>(message);
        }
    }
}
