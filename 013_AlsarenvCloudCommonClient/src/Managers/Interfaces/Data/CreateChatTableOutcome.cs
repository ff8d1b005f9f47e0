/*
 * Result of creating a chat table: it always holds a status and description, plus either the
 * created table or the ids of removed users, depending on which constructor is used.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class CreateChatTableOutcome
    {
        public CreateChatTableOutcome(CreateChatTableStatus createChatTableStatus, LocalChatTable chatTable, string description)
        {
            CreateChatTableStatus = createChatTableStatus;
            ChatTable = chatTable;
            Description = description;
        }

        /// <summary>
        /// This overload leaves ChatTable null, just as the first overload leaves RemovedUserIds
        /// null.
        /// </summary>
        public CreateChatTableOutcome(CreateChatTableStatus createChatTableStatus, IEnumerable<string> removedUserIds, string description)
        {
            CreateChatTableStatus = createChatTableStatus;
            RemovedUserIds = removedUserIds;
            Description = description;
        }

        /// <summary>
        /// Sets status and description only; both ChatTable and RemovedUserIds stay null, so
        /// readers must test for null.
        /// </summary>
        public CreateChatTableOutcome(CreateChatTableStatus createChatTableStatus, string description)
        {
            CreateChatTableStatus = createChatTableStatus;
            Description = description;
        }

        public LocalChatTable ChatTable { get;}

        public string Description { get;}

        public CreateChatTableStatus CreateChatTableStatus { get; }

        public IEnumerable<string> RemovedUserIds { get; }
    }
}
