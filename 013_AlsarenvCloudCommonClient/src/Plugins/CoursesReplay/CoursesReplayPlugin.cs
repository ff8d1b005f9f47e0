/*
 * Declares the courses replay plugin, passing only its plugin type to ClientPlugin.
 */
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.CoursesReplay
{
    public class CoursesReplayPlugin : ClientPlugin
    {
        public CoursesReplayPlugin() : base(PluginType.CoursesReplay)
        {
        }
    }
}
