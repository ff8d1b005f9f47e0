/*
 * Immutable result of creating a chat table, always carrying a status and a description. Each
 * constructor fills a different payload: the created table on one path, the removed user ids on
 * another, and neither on the status-only path. Whatever a constructor does not set stays null, so
 * readers should check CreateChatTableStatus before touching ChatTable or RemovedUserIds.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class CreateChatTableOutcome
    {
        public CreateChatTableOutcome(CreateChatTableStatus createChatTableStatus, LocalChatTable chatTable, string description)
        {
            CreateChatTableStatus = createChatTableStatus;
            ChatTable = chatTable;
            Description = description;
        }

        public CreateChatTableOutcome(CreateChatTableStatus createChatTableStatus, IEnumerable<string> removedUserIds, string description)
        {
            CreateChatTableStatus = createChatTableStatus;
            RemovedUserIds = removedUserIds;
            Description = description;
        }

        public CreateChatTableOutcome(CreateChatTableStatus createChatTableStatus, string description)
        {
            CreateChatTableStatus = createChatTableStatus;
            Description = description;
        }

        public LocalChatTable ChatTable { get; }

        public string Description { get; }

        public CreateChatTableStatus CreateChatTableStatus { get; }

        public IEnumerable<string> RemovedUserIds { get; }
    }
}
