/*
 * Declares a client plugin registered under the AgentExamination plugin type; its constructor
 * passes that type to the base and does nothing more.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.Agent
{
    public class AgentManagementPlugins : ClientPlugin
    {
        #region Public Constructors
        public AgentManagementPlugins() : base(PluginType.AgentExamination)
        {
            
        }
        #endregion Public Constructors
    }
}
