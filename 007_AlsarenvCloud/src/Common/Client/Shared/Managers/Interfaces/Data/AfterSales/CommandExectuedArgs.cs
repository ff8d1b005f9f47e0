/*
 * Event data naming an executed command together with its argument text, both kept as strings.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class CommandExectuedArgs : EventArgs
    {
        public string Command { get; }

        public string Args { get; }

        public CommandExectuedArgs(string command, string args)
        {
            Command = command;
            Args = args;
        }
    }
}
