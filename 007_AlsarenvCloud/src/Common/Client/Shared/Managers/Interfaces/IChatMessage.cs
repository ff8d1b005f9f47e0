/*
 * Declares a read-only chat message model: ids, sender, content, time and whether the local user
 * sent it.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IChatMessage : IClientModel
    {
        string Id { get; }

        string TableId { get; }

        string SenderId { get; }

        string Content { get; }

        DateTime Time { get; }

        bool IsFromSelf { get; }
    }
}
