/*
 * Event data carrying one IChatMessage; with no access modifier, the class is internal to its
 * assembly.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    class ChatMessageArgs : EventArgs
    {
        public IChatMessage ChatMessage { get; }

        public ChatMessageArgs(IChatMessage chatMessage)
        {
            ChatMessage = chatMessage;
        }
    }
}
