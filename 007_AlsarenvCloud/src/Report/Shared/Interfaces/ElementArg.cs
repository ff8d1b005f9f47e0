/*
 * Event arguments pairing an element's index with a maximum index, both plain settable integers.
 */
using System;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    public class ElementArg : EventArgs
    {
        public int Index { get; set; }

        public int MaxIndex { get; set; }

        public ElementArg(int index, int maxIndex)
        {
            Index = index;
            MaxIndex = maxIndex;
        }
    }
}
