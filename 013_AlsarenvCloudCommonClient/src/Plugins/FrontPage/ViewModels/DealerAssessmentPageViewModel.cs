/*
 * Lists exams with their videos for the current account, loaded page by page from the front-page
 * manager. initialize runs at construction and on refresh, on a worker thread. It blocks on the
 * load, clears the list, sets IsExitExam, then appends items. OnShowMore appends the next page and
 * skips exams already listed. Every collection change and IsBusy change goes through the main
 * dispatcher, and _pageIndex, shared by both loads, picks the page of the next request.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public class DealerAssessmentPageViewModel : ModalPageViewModel, IDealerAssessmentPageViewModel
	{

		#region field
		private string _accountId;
		private IFrontPageManager _frontPageManager;
		private IPlatformManager _platFormManager;
		private int _pageIndex = 0;
		/// <summary>
		/// Also decides paging, because the index only advances after a full page.
		/// </summary>
		private const int PageSize = 20;
		private CancellationToken _cancellationToken;

		#endregion

		#region property
		public bool IsExitExam { get; set; }
		public ObservableCollection<ExaminationItemViewModel> ExaminationItemViewModels { get; set; }

		public ButtonCommand ShowMoreCommand { get; }

		public ButtonCommand RefreshTerminalsCommand { get; }
		#endregion

		public DealerAssessmentPageViewModel()
		{
			var accountManager = AppManager.Instance.GetManager<IAccountManager>();
			// Throws if there is no current account detail, since Id is read directly.
			this._accountId = accountManager.CurrentAccountDetail.Id;
			this._platFormManager = AppManager.Instance.GetManager<IPlatformManager>();
			this._frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
			ExaminationItemViewModels = new ObservableCollection<ExaminationItemViewModel>();
			ShowMoreCommand = new ButtonCommand(OnShowMore);
			RefreshTerminalsCommand = new ButtonCommand(OnExecuteRefreshTerminalsCommand);
			this.Description = "DealerAssessment";
			initialize();
		}

		/// <summary>
		/// Resets to the first page and reloads. initialize returns at its first await, so the
		/// finally here clears IsBusy before the load ends, and initialize then sets and clears
		/// IsBusy on its own.
		/// </summary>
		protected void OnExecuteRefreshTerminalsCommand(object obj)
		{
			try
			{
				this._platFormManager.MainDispatcher.Invoke(() =>
				{
					this.IsBusy = true;
				});
				_pageIndex = 0;
				initialize();
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"OnExecuteRefreshTerminalsCommand ex:{ex}");
			}
			finally
			{
				this._platFormManager.MainDispatcher.Invoke(() =>
				{
					this.IsBusy = false;
				});
			}
		}

		private async void OnShowMore(object obj)
		{
			// Ignores the command while a running load has IsBusy set.
			if (this.IsBusy)
				return;
			await Task.Run(() =>
			{
				this._platFormManager.MainDispatcher.Invoke(() =>
				{
					this.IsBusy = true;
				});
				try
				{
					var examAndVideoInfo = this._frontPageManager.LoadAgentExamsVideoAsync(_accountId, _pageIndex, PageSize, null).Result;
					// Advances only on a nonzero multiple of 20. A result of 20 items moves to the
					// next page, while 13 items keep the index, so the next request reads the same
					// page again.
					if (examAndVideoInfo.Count % PageSize == 0 && examAndVideoInfo.Count != 0)
					{
						_pageIndex++;
					}
					foreach (var detail in examAndVideoInfo)
					{
						// Skips exams already listed by id, which matters when a partial page is
						// fetched again.
						if (ExaminationItemViewModels.Any(f => f.AgentExamItemViewModel.ExamInfo.Id == detail.ExamInfo.Id))
						{
							continue;
						}
						UpdateExaminationItem(detail);
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLineError($"DealerAssessmentPageViewModel OnShowMore ex:{ex}");
				}
				finally
				{
					this._platFormManager.MainDispatcher?.Invoke(() => { this.IsBusy = false; });
				}
			});
		}
		/// <summary>
		/// Public and async void, so callers cannot await it, and its exceptions are caught and
		/// logged inside.
		/// </summary>
		public async void initialize()
		{
			await Task.Run(() =>
			{
				Logger.WriteLineError($"ExaminationItemViewModels start Load!!!");
				this._platFormManager.MainDispatcher.Invoke(() =>
				{
					this.IsBusy = true;
				});
				try
				{
					var examAndVideoInfo = this._frontPageManager.LoadAgentExamsVideoAsync(_accountId, _pageIndex, PageSize, null).Result;
					this._platFormManager.MainDispatcher.Invoke(() => 
					{
						ExaminationItemViewModels.Clear();
						if (examAndVideoInfo.Count == 0)
						{
							// IsExitExam is an auto-property, so the notification is raised by
							// hand below.
							IsExitExam = true;
						}
						else
						{
							IsExitExam = false;
						}
						this.OnPropertyChanged(() => IsExitExam);
						Logger.WriteLineInfo($"ExaminationItemViewModels.Count {ExaminationItemViewModels.Count} , IsExitExam{IsExitExam}");
					});
					if (examAndVideoInfo.Count % PageSize == 0 && examAndVideoInfo.Count != 0)
					{
						_pageIndex++;
					}
					foreach (var detail in examAndVideoInfo)
					{
						UpdateExaminationItem(detail);
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLineInfo($"DealerAssessmentPageViewModel initialize error:{ex}");
				}
				finally
				{
					this._platFormManager.MainDispatcher.Invoke(() => 
					{
						this.IsBusy = false;
					});
				}
			});
		}

		/// <summary>
		/// Builds one list row from an exam and its optional video and adds it on the UI thread. A
		/// failure is logged and skips only that item.
		/// </summary>
		private void UpdateExaminationItem(ExamAndVideosInfo examAndVideosInfo)
		{
			try
			{
				var agentExamItemViewModel = new AgentExamItemViewModel(examAndVideosInfo.ExamInfo);
				var agentExamVideoItemViewModel = new AgentExamVideoItemViewModel(examAndVideosInfo.ExamVideoInfo);
				// Without video info the row keeps its video view model but hides the enter-video
				// command.
				if (examAndVideosInfo.ExamVideoInfo == null)
				{
					agentExamVideoItemViewModel.EnterVideoCommand.IsVisible = false;
				}

				ExaminationItemViewModel examinationItemViewModel = new ExaminationItemViewModel(examAndVideosInfo.ExamInfo.Id, agentExamItemViewModel, agentExamVideoItemViewModel)
				{
					ExamTitle = examAndVideosInfo.ExamInfo.Title,
					StartDate = $"{TranslateHelper.Translate("StartDate")}: " + examAndVideosInfo.ExamInfo.StartTime.ToString("yyyy-MM-dd HH:mm"),
					EndDate = $"{TranslateHelper.Translate("EndDate")}: " + examAndVideosInfo.ExamInfo.EndTime.ToString("yyyy-MM-dd HH:mm"),
				};
				this._platFormManager.MainDispatcher.Invoke(() =>
				{
					ExaminationItemViewModels.Add(examinationItemViewModel);
				});
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(typeof(DealerAssessmentPageViewModel).Name + " error:" + ex.Message);
			}
		}

		/// <summary>
		/// Empties the list before base disposal.
		/// </summary>
		protected override void DoDispose()
		{
			this.ExaminationItemViewModels.Clear();
			base.DoDispose();
		}

	}

}
