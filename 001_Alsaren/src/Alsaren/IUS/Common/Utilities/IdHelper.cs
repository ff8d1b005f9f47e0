/*
 * Creates a new random GUID on every call and returns it either as a 32-character uppercase hex
 * string without hyphens or as its 16-byte array; any other type argument throws
 * InvalidOperationException.
 */
using System;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// GUID生成helper
    /// </summary>
    public static class IdHelper
    {
        /// <summary>
        /// 生成UUID
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Generate<T>()
        {
            Guid uuid = Guid.NewGuid();
            var tgtType = typeof(T);
            if (typeof(T) == typeof(string))
            {
                return (T)(object)uuid.ToString("N").ToUpper();
            }

            if (typeof(T) == typeof(byte[]))
            {
                return (T)Convert.ChangeType(uuid.ToByteArray(), tgtType);
            }
            throw new InvalidOperationException("Operation [Generate<" + tgtType.Name + ">] is not supported.");
        }
    }
}
