/*
 * Kinds of logging service; Normal is the only one defined.
 */
namespace Alsaren.IUS.Common.Log
{
    public enum LogServiceType
    {
        Normal,
    }
}
