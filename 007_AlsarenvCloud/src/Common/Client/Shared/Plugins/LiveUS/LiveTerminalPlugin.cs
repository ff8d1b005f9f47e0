/*
 * Defines a client plugin of type Live whose view model is a terminals page, described by the
 * plugin type's string form.
 */
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS

{
    using global::Alsaren.vCloud.Common.Client.Managers;

    internal class LiveTerminalPlugin : ClientPlugin
    {
        public LiveTerminalPlugin() :
            base(PluginType.Live)
        {
            ViewModel = new TerminalsPageViewModel { Description = Type.ToString() };
        }
    }
}
