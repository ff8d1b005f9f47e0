/*
 * Holds the state of a contest result screen: score and count texts, the pass result and two
 * ranking collections. Callers push data in through UpdateRankInfoes, UpdateScore and
 * UpdateCorrectCount, and each of them applies its change on the main dispatcher of the platform
 * manager. ContinueExamCommand only raises StartExamExecute, and setting IsPassExam updates Result
 * and the command's visibility.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public class ContinueContestViewModel: ViewModel
	{
		#region field
		private readonly IPlatformManager _platformManager;
		private readonly IAccountManager _accountManager;
		private int _currentRanking;
		private string _leaveSubmitCount;
		private string _name;
		private string _displayScore;
		private string _examResult;
		private string _displayScoreCount;
		/// <summary>
		/// Score info and the remaining-submission count start visible, while other-rank info and
		/// the exam result start hidden.
		/// </summary>
		private bool _showScoreInfo = true;
		private bool _showLeaveCount = true;
		private bool _showOtherRankInfo;
		private bool _showExamResult;
		private bool _isPassExam;
		private string _result;
		private bool _isLimCount;

		#endregion

		#region property
		public bool ShowLeaveCount
		{
			get { return _showLeaveCount; }
			set
			{
				if (_showLeaveCount == value)
					return;

				_showLeaveCount = value;
				this.OnPropertyChanged(() => ShowLeaveCount);
			}
		}

		/// <summary>
		/// Has no equality guard, so every assignment rewrites Result and raises notifications. It
		/// relies on ContinueExamCommand, which the constructor creates.
		/// </summary>
		public bool IsPassExam
		{
			get { return _isPassExam; }
			set
			{
				_isPassExam = value;

				if (_isPassExam)
				{
					// A pass hides the continue command, but a fail leaves its visibility as it
					// was.
					Result = TranslateHelper.Translate("PassExam");
					this.ContinueExamCommand.IsVisible = false;
				}
				else
				{
					Result = TranslateHelper.Translate("FailedEexam");
				}
				this.OnPropertyChanged(() => IsPassExam);
			}
		}


		public string Result
		{
			get { return _result; }
			set
			{
				_result = value;
				this.OnPropertyChanged(() => Result);
			}
		}

		public string ExamResult
		{
			get { return _examResult; }
			set
			{
				if (_examResult == value)
					return;

				_examResult = value;
				this.OnPropertyChanged(() => ExamResult);
			}
		}

		public bool ShowScoreInfo
		{
			get { return _showScoreInfo; }
			set
			{
				if (_showScoreInfo == value)
					return;

				_showScoreInfo = value;
				this.OnPropertyChanged(() => ShowScoreInfo);
			}
		}

		public bool ShowExamResult
		{
			get { return _showExamResult; }
			set
			{
				if (_showExamResult == value)
					return;

				_showExamResult = value;
				this.OnPropertyChanged(() => ShowExamResult);
			}
		}


		public bool IsLimCount
		{
			get { return _isLimCount; }
			set
			{
				if (_isLimCount == value)
					return;

				_isLimCount = value;
				this.OnPropertyChanged(() => IsLimCount);
			}
		}


		public bool ShowOtherRankInfo
		{
			get { return _showOtherRankInfo; }
			set
			{
				if (_showOtherRankInfo == value)
					return;

				_showOtherRankInfo = value;
				this.OnPropertyChanged(() => ShowOtherRankInfo);
			}
		}

		public string DisplayScore
		{
			get { return _displayScore; }
			set
			{
				if (_displayScore == value)
					return;

				_displayScore = value;
				this.OnPropertyChanged(() => DisplayScore);
			}
		}
		public string DisplayScoreCount
		{
			get { return _displayScoreCount; }
			set
			{
				if (_displayScoreCount == value)
					return;

				_displayScoreCount = value;
				this.OnPropertyChanged(() => DisplayScoreCount);
			}
		}

		public int CurrentRanking
		{
			get { return _currentRanking; }
			set
			{
				if (_currentRanking == value)
					return;

				_currentRanking = value;
				this.OnPropertyChanged(() => CurrentRanking);
			}
		}

		public ObservableCollection<RankInfoViewModel> RankInfoes { get; set; }

		public ObservableCollection<RankInfoViewModel> TopThreeRankInfoes { get; set; }

		public event EventHandler StartExamExecute;

		public string LeaveSubmitCount
		{
			get { return _leaveSubmitCount; }
			set
			{
				if (_leaveSubmitCount == value)
					return;

				_leaveSubmitCount = value;
				this.OnPropertyChanged(() => LeaveSubmitCount);
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (_name == value)
					return;

				_name = value;
				this.OnPropertyChanged(() => Name);
			}
		}

		public ButtonCommand ContinueExamCommand { get; set; }
		#endregion

		public ContinueContestViewModel()
		{
			this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			this._accountManager = AppManager.Instance.GetManager<IAccountManager>();

			this.RankInfoes = new ObservableCollection<RankInfoViewModel>();
			TopThreeRankInfoes = new ObservableCollection<RankInfoViewModel>();
			this.ContinueExamCommand = new ButtonCommand(this.OnContinueExam, "ContinueExam");

			// Null when either the account manager or its current account detail is missing.
			this.Name = _accountManager?.CurrentAccountDetail?.NickName;
		}




		/// <summary>
		/// Only raises StartExamExecute, and whatever subscribes decides what follows.
		/// </summary>
		private void OnContinueExam(object obj)
		{
			this.StartExamExecute?.Invoke(this, EventArgs.Empty);
		}



		/// <summary>
		/// Splits a ranking list between the two collections on the UI thread. Nothing changes
		/// while CurrentRanking is zero or negative, so it must be set first or the old lists stay.
		/// For rankings 1 to 5 the whole list goes to TopThreeRankInfoes. Otherwise the first three
		/// entries go there and the rest go to RankInfoes. For example, ranking 8 with six entries
		/// gives three top entries, three others and ShowOtherRankInfo true.
		/// </summary>
		public void UpdateRankInfoes(global::System.Collections.Generic.IList<RankInfoViewModel> infos)
		{
			this._platformManager.MainDispatcher.Invoke(() =>
			{
				if (CurrentRanking <= 0)
					return;
				this.RankInfoes.Clear();
				this.TopThreeRankInfoes.Clear();

				// A null list throws here, inside the dispatcher call.
				var totalCount = infos.Count();

				if (CurrentRanking <= 5)
				{
					foreach (var item in infos)
					{
						TopThreeRankInfoes.Add(item);
					}
				}
				else
				{
					// 当前排名在6 并且后面没有比他大的排名
					if (CurrentRanking == 6 && !infos.Any(a => a.Ranking > CurrentRanking))
					{
						// RankInfoes was just cleared, so every entry lands in the top collection
						// and ShowOtherRankInfo becomes false.
						for (int i = 0; i < totalCount; i++)
						{
							TopThreeRankInfoes.Add(infos[i]);
						}
						ShowOtherRankInfo = RankInfoes.Count > 0;
						return;
					}

					for (int i = 0; i < totalCount; i++)
					{
						var currentInfo = infos[i];
						// The split goes by list position, not by Ranking value.
						if (i < 3)
						{
							TopThreeRankInfoes.Add(currentInfo);
						}
						else
						{
							this.RankInfoes.Add(currentInfo);
						}
					}
				}

				ShowOtherRankInfo = RankInfoes.Count > 0;
			});
		}

		/// <summary>
		/// Produces text such as "85/100" from the two values with default number formatting.
		/// </summary>
		public void UpdateScore(double lastScore, double totalScore)
		{
			this._platformManager.MainDispatcher.Invoke(() =>
			{
				DisplayScore = $"{lastScore}/{totalScore}";
			});
		}

		/// <summary>
		/// The same pattern for answer counts, so 17 and 20 give "17/20".
		/// </summary>
		public void UpdateCorrectCount(int correntCount, int totalCount)
		{
			this._platformManager.MainDispatcher.Invoke(() =>
			{
				DisplayScoreCount = $"{correntCount}/{totalCount}";
			});
		}
	}


	/// <summary>
	/// One row of a ranking list. The display copies of the name and hospital are derived in the
	/// setters and raise no notification.
	/// </summary>
	public class RankInfoViewModel : ViewModel
	{
		#region field
		private string _hospitalName;
		private string _name;
		#endregion

		#region property

		public string DisplayName { get; set; }

		public string Name
		{
			get { return _name; }
			set
			{
				if (_name == value)
					return;

				_name = value;
				// A null or empty name leaves DisplayName as it was.
				if (string.IsNullOrEmpty(_name))
					return;
				// Names over four characters are cut, so "Abcdefg" becomes "Abcd...".
				if (_name.Length > 4)
				{
					this.DisplayName = _name.Substring(0, 4) + "...";
					return;
				}
				this.DisplayName = _name;
			}
		}

		public string HospitalName
		{
			get { return _hospitalName; }
			set
			{
				if (_hospitalName == value)
					return;

				_hospitalName = value;
				if (string.IsNullOrEmpty(_hospitalName))
					return;
				// The same cut at fifteen characters: a 20-character name shows its first 15 plus
				// "...".
				if (_hospitalName.Length > 15)
				{
					this.DisplayHospitalName = _hospitalName.Substring(0, 15) + "...";
					return;
				}
				this.DisplayHospitalName = _hospitalName;
			}
		}

		public string DisplayHospitalName { get; set; }

		public int Ranking { get; set; }

		public bool IsCurrentRanking { get; set; }

		public string Score { get; set; }
		#endregion


		public RankInfoViewModel(string name, string hospitalName, int ranking, int currentRanking, double score)
		{
			Name = name;
			HospitalName = hospitalName;
			Ranking = ranking;
			// Marks the row that matches the viewer's own ranking, for example ranking 7 with
			// currentRanking 7.
			IsCurrentRanking = ranking == currentRanking;
			// Keeps the default double formatting, so 92.5 becomes "92.5分".
			Score = $"{score}分";
		}
	}
}
