/*
 * Describes a read-only chat message: its id, owning table, sender, content, timestamp and whether
 * the current user sent it.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IChatMessage: IClientModel
    {
        string Id { get; }
     
        string TableId { get; }

        string SenderId { get; }

        string Content { get; }
 
        DateTime Time { get; }

        bool IsFromSelf { get; }
    }
}
