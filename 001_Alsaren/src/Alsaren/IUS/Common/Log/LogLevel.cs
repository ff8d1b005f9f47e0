/*
 * Log entry levels, each with a fixed integer value.
 */
namespace Alsaren.IUS.Common.Log
{
    public enum LogLevel
    {
        Info = 0,
        Warn = 1,
        Error = 2,
        Verbose = 3,
        Debug = 4,
        UserOperation = 5
    }
}
