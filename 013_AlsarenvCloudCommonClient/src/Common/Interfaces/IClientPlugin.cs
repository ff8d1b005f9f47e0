#region using

using Alsaren.IUS.Common.Client.ViewModels;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// A client plugin with an activation state and a view model.
    /// </summary>
    public interface IClientPlugin
    {
        /// <summary>
        /// Gets a value indicating whether this plugin is reserved.
        /// </summary>
        /// <value>
        /// <c>true</c> if reserved; otherwise, <c>false</c>.
        /// </value>
        bool Reserved { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this plugin is active.
        /// </summary>
        /// <value>
        /// <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        bool Active { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        Managers.PluginType Type { get; }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        ViewModel ViewModel { get; }

        void Dispose();
    }
}
