/*
 * Internal event arguments carrying a single chat message to handlers inside this assembly.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    internal class ChatMessageArgs : EventArgs
    {
        public IChatMessage ChatMessage { get; }


        public ChatMessageArgs(IChatMessage chatMessage)
        {
            this.ChatMessage = chatMessage;
        }
    }
}
