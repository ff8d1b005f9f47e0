/*
 * Specialises the shared collection-change arguments for local chat tables, handing the removed
 * and added sets straight to the base.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ChatTableCollectionChangedArgs : CollectionChangedArgs<LocalChatTable>
    {
        public ChatTableCollectionChangedArgs(IEnumerable<LocalChatTable> removed, IEnumerable<LocalChatTable> added) : base(removed, added)
        {}
    }
}
