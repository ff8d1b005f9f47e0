/*
 * Binds a work function to its argument so that an executor can run it later. Run passes the
 * argument in and treats a missing function as success.
 */
using System;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    public class ExecuteWorker<T> where T : class
    {
        private readonly Func<T, bool> _executeMethod;

        public ExecuteWorker(Func<T, bool> executeMethod, T parameter)
        {
            this.Parameter = parameter;
            this._executeMethod = executeMethod;
        }

        public T Parameter { get; }

        public bool Run()
        {
            return this._executeMethod?.Invoke(this.Parameter) ?? true;
        }
    }
}
