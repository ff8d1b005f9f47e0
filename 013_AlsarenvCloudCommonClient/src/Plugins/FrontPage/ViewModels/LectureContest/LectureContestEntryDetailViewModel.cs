/*
 * Backs the modal page for one lecture contest entry, where the user scores the entry and reads or
 * posts leave messages. The constructor builds one ScoreItemsViewModel per score item and listens
 * to each item's Scored event, so ScoredItemCount always holds the number of items with a nonzero
 * score. OnCommit sends the rounded scores only when every item is scored, then hides the commit
 * button. Leave messages are loaded through GetLeaveMessages, added locally after a successful
 * send, and cleared together with the score items when the page closes. Closing asks for
 * confirmation while scoring is incomplete and the contest is still running.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest
{
        public class LectureContestEntryDetailViewModel : ModalPageViewModel, ILectureContestDetailViewModel
        {
            private IFrontPageManager _frontPageManager;
            private IPlatformManager _platformManager;
            private IUIManager _uiManager;
            /// <summary>
            /// Starts false. The CanScore setter keeps it in step with CommitCommand.IsEnabled.
            /// </summary>
            private bool _canScore = false;
            private bool _isScoreCompleted;
            private int _scoredItemCount;
            private string _sendText;

            public bool CanScore
            {
                get
                {
                    return this._canScore;
                }
                set
                {
                    if (this._canScore != value)
                    {
                        this._canScore = value;
                        // The setter dereferences CommitCommand, so the command must exist before
                        // CanScore is changed.
                        this.CommitCommand.IsEnabled = this._canScore;
                        this.OnPropertyChanged<bool>(() => this.CanScore);
                    }
                }
            }
            public bool IsScoreCompleted
            {
                get
                {
                    return this._isScoreCompleted;
                }
                set
                {
                    if (this._isScoreCompleted != value)
                    {
                        this._isScoreCompleted = value;
                        // The commit button is hidden once scores are submitted; because the
                        // constructor copies the detail's flag, an already scored entry opens with
                        // no commit button.
                        this.CommitCommand.IsVisible = !this._isScoreCompleted;
                        this.OnPropertyChanged<bool>(() => this.IsScoreCompleted);
                    }
                }
            }
            /// <summary>
            /// Recomputed by OnScored from the items' scores; OnCommit compares it with
            /// ScoreItems.Count to decide whether scoring is complete.
            /// </summary>
            public int ScoredItemCount
            {
                get
                {
                    return this._scoredItemCount;
                }
                set
                {
                    if (this._scoredItemCount != value)
                    {
                        this._scoredItemCount = value;
                        this.OnPropertyChanged<int>(() => this.ScoredItemCount);
                    }
                }
            }
            public string Id { get; set; }
            public string VideoUrl { get; set; }
            public ObservableCollection<ScoreItemsViewModel> ScoreItems { get; set; }
            public ButtonCommand CommitCommand { get; set; }
            public string Title { get; set; }

            /// <summary>
            /// Copied once at construction from the manager's shared flag, which the contest page
            /// sets on each refresh; when true, closing skips the incomplete-score confirmation.
            /// </summary>
            public bool IsContestFinished { get; set; }

            public ObservableCollection<LeaveMessageViewModel> LeaveMessages { get; set; }
            public ButtonCommand SendMessageCommand { get; set; }
            public ButtonCommand ShowMoreMessageCommand { get; set; }
            public string SendText
            {
                get
                {
                    return this._sendText;
                }
                set
                {
                    if (this._sendText != value)
                    {
                        this._sendText = value;
                        this.OnPropertyChanged<string>(() => this.SendText);
                    }
                }
            }

            public LectureContestEntryDetailViewModel(LectureContestDetailInfo detail, string name)
            {
                _uiManager = AppManager.Instance.GetManager<IUIManager>();
                _frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
                _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

                Title = name;
                Id = detail.Id;
                VideoUrl = detail.VideoUrl;

                IsContestFinished = _frontPageManager.CurrentLectureContestFinished;

                // The items are built before the Scored handlers are attached, so scores set in
                // ScoreItemsViewModel's constructor never reach OnScored, and ScoredItemCount
                // starts at 0.
                ScoreItems = new ObservableCollection<ScoreItemsViewModel>(detail.ScoreItems.Select(c => new ScoreItemsViewModel(c)));

                foreach (var scoreItemsViewModel in this.ScoreItems)
                    scoreItemsViewModel.Scored += new EventHandler(this.OnScored);
                // The command has to be created before IsScoreCompleted and CanScore are assigned,
                // because both setters touch CommitCommand; IsEnabled starts false since CanScore
                // is still false here.
                this.CommitCommand = new ButtonCommand(new Action<object>(this.OnCommit), "Commit", null)
                {
                    IsEnabled = CanScore
                };
                this.IsScoreCompleted = detail.IsScoreCompleted;
                this.CanScore = false;

                this.LeaveMessages = new ObservableCollection<LeaveMessageViewModel>();
                this.SendMessageCommand = new ButtonCommand(new Action<object>(this.OnSend), "Send", null);
                this.ShowMoreMessageCommand = new ButtonCommand(new Action<object>(this.OnShowMore), "ShowMore", null);
            }


            private void OnShowMore(object obj)
            {
                GetLeaveMessages(false);
            }

            /// <summary>
            /// Blank or whitespace input is ignored. On success, the message is shown at once at
            /// the top of the list with the current account's display name and local time instead
            /// of being reloaded. The text box is cleared only after its text has been copied into
            /// the new message. A false result shows a network hint and keeps the typed text.
            /// </summary>
            private async void OnSend(object obj)
            {
                if (string.IsNullOrWhiteSpace(SendText))
                    return;
                if (await _frontPageManager.SubmitLeaveMessageAsync(Id,SendText))
                {
                    var account = AppManager.Instance.GetManager<IAccountManager>();

                    var currentUser = account.CurrentAccountDetail.DisplayName;
                    LeaveMessages.Insert(0, 
                        new LeaveMessageViewModel(new LectureContestLeaveMessage()
                        {
                            UserName = currentUser,
                            Content = SendText,
                            CreateTime = DateTime.Now
                        }));
                    SendText = string.Empty;
                }
                else
                {
                    _uiManager.ShowHintMessage("NetworkDisconnection");
                }
            }

            /// <summary>
            /// Counts the items whose Score is not 0.0, so a score of exactly zero counts as not
            /// given; for example, three items scored 4, 0 and 5 give a count of 2.
            /// </summary>
            private void OnScored(object sender, EventArgs e)
            {
                this.ScoredItemCount = this.ScoreItems.Count<ScoreItemsViewModel>(c => c.Score != 0.0);
            }

            private async void OnCommit(object obj)
            {
                

                // Every item must be scored: with 3 items and ScoredItemCount 2, a warning is
                // shown and nothing is sent.
                if (this.ScoredItemCount != this.ScoreItems.Count)
                {
                    await this._uiManager.ShowMessageBoxAsync("Warning", "NotScoreComplete", MessageBoxButtonEnum.Ok, this._uiManager.CurrentPage, string.Empty, string.Empty);
                    return;
                }
                // Math.Round uses its default round-half-to-even rule, so 2.5 is sent as 2 and 3.5
                // as 4. The query is lazy and only runs when the manager enumerates it.
                var scores = ScoreItems.Select(c => new Managers.Interfaces.Data.Teaching.ScoreItem() {ItemId = c.Id, Score = (int)global::System.Math.Round(c.Score)});
                //提交评分
                if (await this._frontPageManager.CommitLectureContestScoreAsync(Id, scores))
                {
                    // Hides the commit button through the setter, and stops OnClosedRequest from
                    // asking for confirmation.
                    IsScoreCompleted = true;
                    this._uiManager.ShowHintMessage("SubmitSuccess");
                }
                else
                {
                    this._uiManager.ShowHintMessage("NetWarn");
                }
            }
            /// <summary>
            /// A refresh empties the list and passes true to the manager, while false, used by
            /// ShowMoreMessageCommand, appends whatever the manager returns next. Each add goes
            /// through the main dispatcher so the bound collection is changed on that thread.
            /// </summary>
            public async void GetLeaveMessages(bool isRefresh)
            {
                if (isRefresh)
                {
                    LeaveMessages.Clear();
                }
                foreach (var message in await _frontPageManager.FindLectureContestLeaveMessageAsync(Id, isRefresh))
                {
                    this._platformManager.MainDispatcher.Invoke(() => LeaveMessages.Add(new LeaveMessageViewModel(message)));
                }
            }
            /// <summary>
            /// While scoring is incomplete and the contest is open, any answer other than Ok
            /// returns before base.OnClosedRequest, so the page stays open. Detaching with new
            /// delegates works because delegate equality compares the target and the method.
            /// </summary>
            protected override async void OnClosedRequest()
            {
                if (!this.IsScoreCompleted && !this.IsContestFinished)
                {
                    var messageBoxResultenum = await this._uiManager.ShowMessageBoxAsync("Warning", "ConfirmScoreComplete", MessageBoxButtonEnum.OkCancel, this._uiManager.CurrentPage, string.Empty, string.Empty);
                    if (messageBoxResultenum != MessageBoxResult.Ok)
                        return;
                }
                foreach (var scoreItemsViewModel in this.ScoreItems)
                    scoreItemsViewModel.Scored -= new EventHandler(this.OnScored);
                this.ScoreItems.Clear();
                LeaveMessages.Clear();
                base.OnClosedRequest();
            }


    }
}
