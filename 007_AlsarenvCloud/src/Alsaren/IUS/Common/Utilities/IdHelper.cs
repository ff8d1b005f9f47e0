/*
 * Creates a new random identifier from a Guid, either as a 32-character uppercase hex string
 * without hyphens or as its 16-byte array; any other T throws InvalidOperationException.
 */
using System;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    ///     ID辅助类。
    /// </summary>
    public static class IdHelper
    {
        /// <summary>
        ///     生成ID。
        /// </summary>
        /// <typeparam name="T">ID数据类型。</typeparam>
        /// <returns>ID。</returns>
        public static T Generate<T>()
        {
            var guid = Guid.NewGuid();
            var type = typeof(T);

            if (typeof(T) == typeof(string))
            {
                return (T) (object) guid.ToString("N").ToUpper();
            }
            else if (typeof(T) == typeof(byte[]))
            {
                var bytes = guid.ToByteArray();
                // The value is already a byte[], so ChangeType returns the same array.
                return (T) Convert.ChangeType(bytes, type);
            }
            else
            {
                throw new InvalidOperationException($"Operation [Generate<{type.Name}>] is not supported.");
            }
        }
    }
}
