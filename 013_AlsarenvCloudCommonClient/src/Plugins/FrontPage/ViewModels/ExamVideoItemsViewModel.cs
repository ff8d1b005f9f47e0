/*
 * Wraps each ExamVideoInfo in an AgentExamVideoItemViewModel once, at construction, keeping input
 * order. An empty list gives an empty collection and a null list throws in the loop. Later changes
 * to the source list are not reflected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public class ExamVideoItemsViewModel: BasePageViewModel, IExamVideoItemsViewModel
	{
		public ObservableCollection<AgentExamVideoItemViewModel> AgentExamVideoItemViewModels { get; set; }

		public ExamVideoItemsViewModel(IList<ExamVideoInfo> examVideoInfos)
		{
			this.AgentExamVideoItemViewModels = new ObservableCollection<AgentExamVideoItemViewModel>();
		
			foreach (var videoInfo in examVideoInfos)
			{
				AgentExamVideoItemViewModel examVideoItemViewModel = new AgentExamVideoItemViewModel(videoInfo);
				AgentExamVideoItemViewModels.Add(examVideoItemViewModel);
			}
		
		}
	}
}
