/*
 * Holds one reply Message from a sequence of sends, together with its position Index and the total
 * Count of the sequence.
 */
using Alsaren.IUS.Common.Network.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class SequenceSendResult
    {
        public SequenceSendResult(Message result, int index, int count)
        {
            Result = result;
            Index = index;
            Count = count;
        }
        public Message Result { get; }

        public int Index { get; }

        public int Count { get; }
    }
}
