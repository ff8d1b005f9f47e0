/*
 * Shows a system notice in a chat. Text holds the parsed content and stays null when the content
 * does not parse.
 */
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages
{
    using global::System;

    public class SystemMessageViewModel : ChatMessageBaseViewModel
    {
        public string Text { get; }

        public SystemMessageViewModel(string tableId, string messageId, DateTime time, string content) :
            base(tableId, messageId, time)
        {
            if (Managers.vCloudClient.SystemMessageParameter.TryParseContent(content, out string text))
            {
                Text = text;
            }
        }
    }
}
