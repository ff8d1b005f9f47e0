/*
 * Makes a client plugin of the data statistics type whose view model carries that type's name as
 * its description.
 */
using Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels;

using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics
{
    public class DataStatisticsPlugin : ClientPlugin
    {
        public DataStatisticsPlugin()
            : base(PluginType.DataStatistics)
        {
            ViewModel = new DataStatisticsViewModel { Description = Type.ToString() };
        }
    }
}
