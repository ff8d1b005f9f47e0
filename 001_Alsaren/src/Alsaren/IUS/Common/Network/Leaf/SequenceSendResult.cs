/*
 * Result for a callback send: the reply message plus an index and a count, all set only by the
 * constructor.
 */
using System;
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
