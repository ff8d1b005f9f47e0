/*
 * Pairs one reply message with its Index within a run of Count sends; no relation between the two
 * is checked.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class SequenceSendResult
    {
        public Message Result { get; }
        public int Index { get; }
        public int Count { get; }

        public SequenceSendResult(Message result, int index, int count)
        {
            Result = result;
            Index = index;
            Count = count;
        }
    }

}
