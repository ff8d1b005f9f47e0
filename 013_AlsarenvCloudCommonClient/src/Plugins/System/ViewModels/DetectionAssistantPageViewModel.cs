/*
 * Step-by-step guide page over the test items of a DetectionAssistantViewModel built in guide
 * mode. _currentTestIndex selects the running item. Previous and Next stop the current test, start
 * the new one and update which buttons show. Skip and Finish stop the current test and close the
 * page.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class DetectionAssistantPageViewModel : BasePageViewModel, IDetectionAssistantPageViewModel, IPageViewModel, IViewModel, IDisposable
	{
		private int _currentTestIndex;

		private ITestItem _currentTestItem;

		public DetectionAssistantViewModel DetectionAssistant { get; }

		public ITestItem CurrentTestItem
		{
			get => _currentTestItem;
			set
			{
				if (_currentTestItem != value)
				{
					_currentTestItem = value;
					OnPropertyChanged(() => CurrentTestItem);
				}
			}
		}

		public ButtonCommand SkipCommand { get; }

		public ButtonCommand PreviousCommand { get; }

		public ButtonCommand NextCommand { get; }

		public ButtonCommand FinishCommand { get; }

		public DetectionAssistantPageViewModel()
		{
			DetectionAssistant = new DetectionAssistantViewModel(true, true);
			SkipCommand = new ButtonCommand((OnSkip), "Skip");
			PreviousCommand = new ButtonCommand(OnPrevious, "Previous");
			NextCommand = new ButtonCommand(OnNext, "Next");
			FinishCommand = new ButtonCommand((OnFinish), "Finish");
			CurrentTestItem = DetectionAssistant.TestItems.FirstOrDefault();
			UpdateCommandState();
			CurrentTestItem.StartTest();
		}

		/// <summary>
		/// Sets which buttons show by position. The first item shows Skip and Next, middle items
		/// show Previous and Next, and the last item shows Previous and Finish; with four items,
		/// index 3 takes the last branch.
		/// </summary>
		private void UpdateCommandState()
		{
			if (_currentTestIndex == 0)
			{
				SkipCommand.IsVisible = true;
				PreviousCommand.IsVisible = false;
				NextCommand.IsVisible = true;
				FinishCommand.IsVisible = false;
			}
			else if (_currentTestIndex < DetectionAssistant.TestItems.Count - 1)
			{
				SkipCommand.IsVisible = false;
				PreviousCommand.IsVisible = true;
				NextCommand.IsVisible = true;
				FinishCommand.IsVisible = false;
			}
			else
			{
				SkipCommand.IsVisible = false;
				PreviousCommand.IsVisible = true;
				NextCommand.IsVisible = false;
				FinishCommand.IsVisible = true;
			}
		}

		private void OnSkip(object obj)
		{
			OnClosedRequest();
		}

		private void OnPrevious(object obj)
		{
			// The bounds checks here and in OnNext keep the index inside TestItems, so a press at
			// either end does nothing.
			if (_currentTestIndex - 1 >= 0)
			{
				_currentTestIndex--;
				StartTest();
			}
		}

		private void OnNext(object obj)
		{
			if (_currentTestIndex + 1 < DetectionAssistant.TestItems.Count)
			{
				_currentTestIndex++;
				StartTest();
			}
		}

		/// <summary>
		/// Stops the old item before starting the one at the new index; an exception is logged, not
		/// passed back to the command.
		/// </summary>
		private void StartTest()
		{
			try
			{
				CurrentTestItem?.StopTest();
				CurrentTestItem = DetectionAssistant.TestItems[_currentTestIndex];
				CurrentTestItem.StartTest();
				UpdateCommandState();
			}
			catch (Exception ex)
			{
				Logger.WriteLineError(string.Format("Start Test Error:{0}", ex));
			}
		}

		private void OnFinish(object obj)
		{
			OnClosedRequest();
		}

		/// <summary>
		/// Both Skip and Finish come through here, so the running test is always stopped before the
		/// page closes.
		/// </summary>
		protected override void OnClosedRequest()
		{
			CurrentTestItem?.StopTest();
			base.OnClosedRequest();
		}
	}
}
