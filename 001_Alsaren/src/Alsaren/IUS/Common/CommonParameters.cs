/*
 * Static settings shared inside this assembly, assigned by CommonInitializer.Initialize.
 */
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common
{
    internal class CommonParameters
    {
        public static string DataFolder { get; set; }

        public static LogEngine LogEngine { get; set; }
    }
}
