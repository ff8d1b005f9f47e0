using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins
{
    /// <summary>
    /// Base of the client plugins: a plugin type and the view model its tab shows.
    /// </summary>
    public abstract class ClientPlugin : IClientPlugin
    {
        public bool Reserved { get; protected set; }

        public bool Active { get; set; }

        public PluginType Type { get; }

        public ViewModel ViewModel { get; protected set; }

        protected ClientPlugin(PluginType type)
        {
            Type = type;
        }

        public virtual void Dispose()
        {
            (ViewModel as IDisposable)?.Dispose();
        }
    }
}
