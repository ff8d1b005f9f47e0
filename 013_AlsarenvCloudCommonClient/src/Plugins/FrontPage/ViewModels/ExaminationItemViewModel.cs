/*
 * A plain data holder for one exam row that raises no change notifications. The id and both item
 * view models are fixed at construction. The title and date strings are settable, so callers fill
 * them in before the row is shown.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public class ExaminationItemViewModel
	{
		#region property
		public string ExaminationId { get; }
		public AgentExamItemViewModel AgentExamItemViewModel { get; }
		public AgentExamVideoItemViewModel AgentExamVideoItemViewModel { get; }
		public Command EnterExamVideosCommand { get; }

		public string ExamTitle { get; set; }
		public string StartDate { get; set; }

		public string EndDate { get; set; }
		#endregion

		public ExaminationItemViewModel(string examinationId, AgentExamItemViewModel agentExamItemViewModel, AgentExamVideoItemViewModel agentExamVideoItemViewModel)
		{
			ExaminationId = examinationId;
			AgentExamItemViewModel = agentExamItemViewModel;
			AgentExamVideoItemViewModel = agentExamVideoItemViewModel;
		}
	}
}
