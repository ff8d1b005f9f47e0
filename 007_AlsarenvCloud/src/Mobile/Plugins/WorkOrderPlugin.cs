using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder
{
    /// <summary>
    /// The work order plugin: its view model is the work order system.
    /// </summary>
    public class WorkOrderPlugin : ClientPlugin
    {
        public WorkOrderPlugin() : base(PluginType.WorkOrder)
        {
            ViewModel = new WorkOrderSystemViewModel();
        }
    }
}
