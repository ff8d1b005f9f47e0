using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.CoursesReplay.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.CoursesReplay
{
    public class CoursesReplayPlugin : ClientPlugin
    {
        public CoursesReplayPlugin() : base(PluginType.CoursesReplay)
        {
        }
    }
}
