/*
 * Text message subtype for system notices that adds nothing and passes every argument straight to
 * TextMessage.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 系统消息
    /// 
    ///  暂时使用文本消息代替
    /// </summary>
    public class SytemMessage : TextMessage
    {
        public SytemMessage(string id, string tableId, string senderId, string content, string text, DateTime time, bool isFromSelf) : base(id, tableId, senderId, content, text, time, isFromSelf)
        {
        }
    }
}
