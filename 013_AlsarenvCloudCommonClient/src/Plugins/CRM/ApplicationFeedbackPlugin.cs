/*
 * Defines the application-feedback plugin. It registers under its plugin type and gets a feedback
 * view model whose Description is that type's text.
 */
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.CRM
{
    public class ApplicationFeedbackPlugin : ClientPlugin
    {
        public ApplicationFeedbackPlugin() : base(PluginType.ApplicationFeedback)
        {
            ViewModel = new ApplicationFeedbackViewModel()
            {
                Description = Type.ToString()
            };
        }
    }
}
