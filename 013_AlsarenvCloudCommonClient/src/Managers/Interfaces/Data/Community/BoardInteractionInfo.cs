using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    /// <summary>
    /// A change of the interactive whiteboard of a call, sent to the given members of the chat.
    /// </summary>
    public abstract class BoardInteractionInfo
    {
        public List<string> UserIds { get; set; } = new List<string>();
        public string ChatSubscriberId { get; set; }
    }
}
