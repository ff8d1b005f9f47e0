/*
 * Displays a system notice in a chat. Its Text is parsed from the raw content in the constructor
 * and stays null when parsing fails. The message has no sender, no avatar and no touch handling.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages
{
    internal class SystemMessageViewModel : ChatMessageBaseViewModel
    {
        public string Text { get; }
        public SystemMessageViewModel(
            string tableId,
            string messageId,
            DateTime time,
            string content) : base(tableId, messageId, time)
        {
            if (SystemMessageParameter.TryParseContent(content, out var systemMessageContent))
            {
                Text = systemMessageContent;
            }
        }
    }
}
