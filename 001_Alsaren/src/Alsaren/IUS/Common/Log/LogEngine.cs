/*
 * Base for log back ends: subclasses implement Write, and Dispose does nothing unless overridden.
 */
using System;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Log
{
    /// <summary>
    /// 日志引擎，负责实际的日志记录
    /// </summary>
    public abstract class LogEngine : IDisposable
    {
        public abstract void Write(LogLevel level,string msg);


        public virtual void Dispose()
        {
        }
    }
}
