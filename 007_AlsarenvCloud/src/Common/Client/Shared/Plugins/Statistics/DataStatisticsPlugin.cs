/*
 * Defines the client plugin of the DataStatistics type, giving it a DataStatisticsViewModel whose
 * Description is that type's name.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics
{
    internal class DataStatisticsPlugin:ClientPlugin
    {
        public DataStatisticsPlugin():base(PluginType.DataStatistics)
        {
            ViewModel = new DataStatisticsViewModel()
            {
                Description = Type.ToString()
            };
        }
    }
}
