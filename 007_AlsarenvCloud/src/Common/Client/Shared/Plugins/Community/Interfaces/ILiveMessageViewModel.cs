/*
 * A chat message pointing at a terminal's live video; its PlayLive event carries a string.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    public interface ILiveMessageViewModel
    {
        string TerminalId { get; }

        event EventHandler<string> PlayLive;

        string TerminalDisplayName { get; }
    }
}
