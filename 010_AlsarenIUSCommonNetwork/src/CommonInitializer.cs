/*
 * Stores the data folder before running SystemInitializer, so the path is already set during that
 * call.
 */
using Alsaren.IUS.Common.Network.Transfer;

namespace Alsaren.IUS.Common.Network
{
    public class CommonInitializer
    {
        public static void Initialize(string dataFolder)
        {
            CommonParameters.DataFolder = dataFolder;
            SystemInitializer.Initialize();
        }
    }
}
