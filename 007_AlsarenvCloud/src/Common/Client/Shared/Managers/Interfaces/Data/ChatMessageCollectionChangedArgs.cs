/*
 * Specialises the shared collection-change arguments for local messages, passing the removed and
 * added sets unchanged to the base.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ChatMessageCollectionChangedArgs : CollectionChangedArgs<LocalMessage>
    {
        public ChatMessageCollectionChangedArgs(IEnumerable<LocalMessage> removed, IEnumerable<LocalMessage> added) : base(removed, added)
        {}
    }
}
