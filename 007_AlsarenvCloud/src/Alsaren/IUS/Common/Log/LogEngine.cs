/*
 * Abstract sink for log lines: subclasses implement Write, and Dispose does nothing unless they
 * override it.
 */
using System;

namespace Alsaren.IUS.Common.Log
{
    // This class is used to implement log function.
    public abstract class LogEngine : IDisposable
    {
        public abstract void Write(LogLevel level, string msg);

        public virtual void Dispose()
        {
        }
    }
}
