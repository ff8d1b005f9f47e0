using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Sending a chat message failed because the chat table no longer exists on the server (CCR.TableNotExits);
    /// MessageManager marks the message ChatTableNotExisting.
    /// </summary>
    public class ChatTableNotExistingException : Exception
    {
        public ChatTableNotExistingException() : base("The chat table does not exist.")
        {
        }
    }

    /// <summary>
    /// Sending a chat message failed because the sender is muted in the table (CCR.NoSpeaking); MessageManager marks
    /// the message NoPermissionSpeaking.
    /// </summary>
    public class NoPermissionSpeakingException : Exception
    {
        public NoPermissionSpeakingException() : base("Speaking is not permitted in this chat table.")
        {
        }
    }
}
