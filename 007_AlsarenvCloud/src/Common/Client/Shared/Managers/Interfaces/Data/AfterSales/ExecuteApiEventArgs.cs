/*
 * Event data for running an API: its path, an untyped argument object and a loop count.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ExecuteApiEventArgs : EventArgs
    {
        public string Path { get; }

        public object Obj { get; }

        public int Loops { get; }

        public ExecuteApiEventArgs(string path, object obj, int loops)
        {
            Path = path;
            Obj = obj;
            Loops = loops;
        }
    }
}
