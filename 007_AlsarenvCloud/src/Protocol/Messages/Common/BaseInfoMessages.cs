/*
 * Declares two dictionary messages that describe an organization and a terminal. Each is bound to
 * its own class tag, and its properties are mapped to CommonTagId member tags. Both carry
 * OrganizationId and IsShared under the same tags, so a terminal record names its organization by
 * the same key the organization record uses. Each Convert hides the inherited static one and
 * returns a typed instance through ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Common
{
    /// <summary>
    /// 组织信息
    /// </summary>
    [MessageClass(CommonTagId.OrganizationInfo)]
    public class OrganBaseInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 组织Id
        /// </summary>
        [MessageMember(CommonTagId.OrganizationId)]
        public string OrganizationId
        {
            get;
            set;
        }

        /// <summary>
        /// 组织名称
        /// </summary>
        [MessageMember(CommonTagId.OrganizationName)]
        public string Name
        {
            // Tagged OrganizationName, while TerminalBaseInfoMessage.Name uses TerminalName, so
            // the two Name properties travel under different keys despite the shared property
            // name.
            get;
            set;
        }

        /// <summary>
        /// 组织描述
        /// </summary>
        [MessageMember(CommonTagId.OrganizationDescription)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 是否CMS端共享
        /// </summary>
        [MessageMember(CommonTagId.IsShared)]
        public bool IsShared
        {
            get;
            set;
        }
        /// <summary>
        /// 将Message转换为OrganBaseInfoMessage。
        /// </summary>
        /// <param name="message">消息实例。</param>
        /// <returns>OrganBaseInfoMessage实例，转换失败则返回null。</returns>
        public new static OrganBaseInfoMessage Convert(Message message)
        {
            // Passing the subtype to ConvertToMessage lets callers read the tagged properties
            // directly instead of going through a base Message.
            return ConvertToMessage<OrganBaseInfoMessage>(message);
        }
    }

    /// <summary>
    /// 终端信息
    /// </summary>
    [MessageClass(CommonTagId.TerminalInfo)]
    public class TerminalBaseInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(CommonTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        /// <summary>
        /// 终端名称
        /// </summary>
        [MessageMember(CommonTagId.TerminalName)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 终端描述
        /// </summary>
        [MessageMember(CommonTagId.TerminalDescription)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 组织Id
        /// </summary>
        [MessageMember(CommonTagId.OrganizationId)]
        public string OrganizationId
        {
            // Same OrganizationId tag as OrganBaseInfoMessage.OrganizationId, which is how a
            // terminal record points at its organization.
            get;
            set;
        }
        /// <summary>
        /// 是否CMS端共享
        /// </summary>
        [MessageMember(CommonTagId.IsShared)]
        public bool IsShared
        {
            // IsShared also reuses the organization message's tag, so the flag is read the same
            // way on both types.
            get;
            set;
        }
        /// <summary>
        /// 将Message转换为TerminalBaseInfoMessage。
        /// </summary>
        /// <param name="message">消息实例。</param>
        /// <returns>TerminalBaseInfoMessage实例，转换失败则返回null。</returns>
        public new static TerminalBaseInfoMessage Convert(Message message)
        {
            return ConvertToMessage<TerminalBaseInfoMessage>(message);
        }
    }
}
