/*
 * Two named closings of CollectionChangedArgs, one for LocalMessage and one for LocalChatTable.
 * Each passes its removed and added sequences to the base in that order and adds nothing else.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ChatMessageCollectionChangedArgs : CollectionChangedArgs<LocalMessage>
    {
        public ChatMessageCollectionChangedArgs(IEnumerable<LocalMessage> removed, IEnumerable<LocalMessage> added) : base(removed, added)
        {
        }
    }

    public class ChatTableCollectionChangedArgs : CollectionChangedArgs<LocalChatTable>
    {
        public ChatTableCollectionChangedArgs(IEnumerable<LocalChatTable> removed, IEnumerable<LocalChatTable> added) : base(removed, added)
        {
        }
    }
}
