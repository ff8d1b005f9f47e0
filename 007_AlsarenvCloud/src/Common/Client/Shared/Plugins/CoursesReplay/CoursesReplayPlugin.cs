/*
 * Registers the CoursesReplay plugin type, with no behaviour beyond its base class.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.CoursesReplay
{
    class CoursesReplayPlugin : ClientPlugin
    {
        public CoursesReplayPlugin() : base(PluginType.CoursesReplay)
        {
        }
    }
}
