/*
 * Wraps one Network.Leaf.PushData in an EventArgs so that an event can carry it to handlers.
 */
using System;

namespace Alsaren.IUS.Common.Leaf
{
    public class PushDataEventArgs : EventArgs
    {
        public Network.Leaf.PushData PushData { get; }
        public PushDataEventArgs(Network.Leaf.PushData pushData)
        {
            PushData = pushData;
        }
    }
}
