/*
 * Records the data folder and a log engine, falling back to DefaultLogEngine when none is given,
 * then runs SystemInitializer.Initialize.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common
{
    public class CommonInitializer
    {
        public static void Initialize(string dataFolder, LogEngine logEngine = null)
        {
            CommonParameters.DataFolder = dataFolder;
            CommonParameters.LogEngine = logEngine ?? new DefaultLogEngine();

            SystemInitializer.Initialize();
        }
    }
}
