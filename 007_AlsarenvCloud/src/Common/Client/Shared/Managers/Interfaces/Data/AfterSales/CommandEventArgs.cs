/*
 * Event data that wraps a raw byte payload for a command.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class CommandEventArgs : EventArgs
    {
        public byte[] Value { get; }

        public CommandEventArgs(byte[] value)
        {
            Value = value;
        }
    }
}
