/*
 * Event data carrying one key value string, set once in the constructor.
 */
using System;

namespace Alsaren.vCloud.DiagnosisTerm.Args
{
    public class TermKeyBoardArgs : EventArgs
    {
        public string KeyValue { get; }
        public TermKeyBoardArgs(string keyValue)
        {
            KeyValue = keyValue;
        }
    }
}
