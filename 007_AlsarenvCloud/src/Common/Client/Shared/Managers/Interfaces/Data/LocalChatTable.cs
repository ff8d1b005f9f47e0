/*
 * Stores a chat conversation, group or not, with its name, master id, last update time and course
 * flag. It also keeps its members in memory.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalChatTable : LocalDbModelBase, IFileStorage
    {
        public string Name { get; set; }

        public string MasterId
        {
            get;
            set;
        }

        public bool IsGroup { get; set; }
        public DateTime LastUpdateTime { get; set; }

        public bool IsCourse { get; set; }

        [CustomIgnore]
        public IEnumerable<LocalTableMember> TableMembers { get; set; }

        /// <summary>
        /// Copies the given members into a new list, so later changes to the caller's collection do
        /// not reach this table. A null sequence makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        public LocalChatTable(IEnumerable<LocalTableMember> tableMembers)
        {
            TableMembers = new List<LocalTableMember>(tableMembers);
        }

        /// <summary>
        /// Starts with an empty list, so TableMembers is not null after construction.
        /// </summary>
        public LocalChatTable()
        {
            TableMembers = new List<LocalTableMember>();
        }
    }
}
