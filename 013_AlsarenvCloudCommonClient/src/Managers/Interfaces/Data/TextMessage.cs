/*
 * Chat message that adds a Text field kept apart from Content; the live-talking subclass
 * classifies on Text and parses Content.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 文本消息
    /// </summary>
    public class TextMessage : ChatMessage
    {
        public string Text { get; }

        public TextMessage(string id,string tableId, string senderId, string content,string text, DateTime time, bool isFromSelf):base(id, tableId, senderId, content, time, isFromSelf)
        {
            Text = text;
        }
    }
}
