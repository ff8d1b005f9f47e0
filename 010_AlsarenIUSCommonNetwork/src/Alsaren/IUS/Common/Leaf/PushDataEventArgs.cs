/*
 * Event arguments carrying one PushData instance, set once by the constructor and read-only
 * afterwards.
 */
using System;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.IUS.Common.Leaf
{
    public class PushDataEventArgs : EventArgs
    {
        public PushData PushData { get; }

        public PushDataEventArgs(PushData pushData)
        {
            PushData = pushData;
        }
    }
}
