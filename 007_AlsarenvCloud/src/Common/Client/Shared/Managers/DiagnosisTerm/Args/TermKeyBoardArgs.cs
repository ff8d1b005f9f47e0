/*
 * Event data holding one key value string, set once by the constructor.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args
{
    public class TermKeyBoardArgs : EventArgs
    {
        public string KeyValue { get; }
        public TermKeyBoardArgs(string keyValue)
        {
            this.KeyValue = keyValue;
        }
    }
}
