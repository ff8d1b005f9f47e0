/*
 * Carries an expert's id and name. The id is bound to the UserId tag rather than Id, unlike
 * AdminNameMessage, which otherwise has the same two properties.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 专家信息
    /// </summary>
    [MessageClass(AdminTagId.ExpertUserInfo)]
    class ExpertUserMessage : DictionaryMessage
    {

        /// <summary>
        /// 专家标识
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public string Id { get; set; }

        /// <summary>
        /// 专家名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Typed conversion of a received Message into this expert node.
        /// </summary>
        public static ExpertUserMessage Convert(Message message)
        {
            return ConvertToMessage<ExpertUserMessage>(message);
        }
    }
}
