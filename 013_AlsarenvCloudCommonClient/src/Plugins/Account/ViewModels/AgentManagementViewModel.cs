using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    /// The trainee (agent) management page the main page opens from its menu:
    /// it shows the agent's assessment, the exams and videos of DealerAssessmentPageViewModel.
    /// </summary>
    public class AgentManagementViewModel : BasePageViewModel, IAgentManagementViewModel
    {
        public DealerAssessmentPageViewModel Assessment { get; }

        public AgentManagementViewModel()
        {
            Description = "AgentManagement";
            Assessment = new DealerAssessmentPageViewModel();
        }

        /// <summary>Loads the assessment again (each time the page is shown).</summary>
        public void Initialize()
        {
            Assessment.initialize();
        }

        protected override void DoDispose()
        {
            Assessment.Dispose();
            base.DoDispose();
        }
    }
}
