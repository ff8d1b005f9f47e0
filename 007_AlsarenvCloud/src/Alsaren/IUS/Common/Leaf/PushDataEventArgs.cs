/*
 * Event argument that carries one PushData value, fixed at construction and read-only afterwards.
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
