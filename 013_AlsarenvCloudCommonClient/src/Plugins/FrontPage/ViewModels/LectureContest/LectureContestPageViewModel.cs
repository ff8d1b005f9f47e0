/*
 * Backs the page that lists the entries of one lecture contest, with a professional filter and a
 * ranking method. The entry list is filled only by the front-page manager's
 * LectureContestCollectionChanged event, which is subscribed in the constructor and removed in
 * DoDispose. OnRefresh asks the manager to reload with the current filter and rank method, then
 * updates the title, end state and result text from the reply. Changing ProfessionalType or
 * RandMethod triggers a refresh at once. Each refresh also sets the manager's shared
 * CurrentLectureContestFinished flag, which the entry detail page reads when it is built.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest
{
    public class LectureContestPageViewModel : ModalPageViewModel, ILectureContestPageViewModel
    {

        /// <summary>
        /// The initial filter value is also the first entry of ProfessionalTypes, and it is passed
        /// to the manager as-is on refresh.
        /// </summary>
        private string _professionalType = "所有视频";
        /// <summary>
        /// Kept as the enum; RandMethod exposes its translated name.
        /// </summary>
        private LectureContestRankMethod _rankMethod;
        /// <summary>
        /// Placeholder used whenever there is no contest result text.
        /// </summary>
        private string _contestResult = "about:blank";
        private bool _isEnd;
        private bool _isInting;
        private IFrontPageManager _frontPageManager;
        private IPlatformManager _platformManager;
        public ObservableCollection<LectureContestEntryViewModel> LectureContestEntries { get; set; }
        public ICommand RefreshCommand { get; set; }
        public ICommand ShowMoreCommand { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }

        public string ContestResult
        {
            get
            {
                return this._contestResult;
            }
            set
            {
                if (this._contestResult != value)
                {
                    this._contestResult = value;
                    this.OnPropertyChanged<string>(() => this.ContestResult);
                }
            }
        }

        public bool IsEnd
        {
            get
            {
                return this._isEnd;
            }
            set
            {
                if (this._isEnd != value)
                {
                    this._isEnd = value;
                    this.OnPropertyChanged<bool>(() => this.IsEnd);
                }
            }
        }

        public bool IsIniting
        {
            get
            {
                return this._isInting;
            }
            set
            {
                if (this._isInting != value)
                {
                    this._isInting = value;
                    this.OnPropertyChanged<bool>(() => this.IsIniting);
                }
            }
        }
        public ObservableCollection<string> ProfessionalTypes { get; set; }
        public string ProfessionalType
        {
            get
            {
                return _professionalType;
            }
            set
            {
                if (_professionalType != value)
                {
                    _professionalType = value;
                    OnPropertyChanged(() => ProfessionalType);
                    // Changing the filter reloads immediately; assigning the current value does
                    // nothing.
                    this.OnRefresh(null);
                }
            }
        }

        public ObservableCollection<string> RandMethods { get; set; }
        public string RandMethod
        {
            get
            {
                return TranslateHelper.Translate(_rankMethod.ToString());
            }
            set
            {
                // The mapping back goes by translated text: only a value equal to Random's
                // translation selects Random, and any other differing string selects Vote. For
                // example, setting an empty string switches to Vote and refreshes.
                if (TranslateHelper.Translate(_rankMethod.ToString()) != value)
                {
                    if (TranslateHelper.Translate(LectureContestRankMethod.Random.ToString()) == value)
                        _rankMethod = LectureContestRankMethod.Random;
                    else
                    {
                        _rankMethod = LectureContestRankMethod.Vote;
                    }
                    OnPropertyChanged(() => RandMethod);
                    this.OnRefresh(null);
                }
            }
        }
        public LectureContestPageViewModel(string contestId)
        {
            Id = contestId;
            _frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            LectureContestEntries = new ObservableCollection<LectureContestEntryViewModel>();
            RefreshCommand = new ButtonCommand(this.OnRefresh, string.Empty, null);
            ShowMoreCommand = new RelayCommand(OnShowMore, null);
            // Entries come from this event rather than from OnRefresh's result, so the
            // subscription must exist before any refresh.
            _frontPageManager.LectureContestCollectionChanged += OnLectureContestCollectionChanged;


            // Starts with the single default entry; OnRefresh adds server values only while the
            // count is still 1 or less, so later refreshes do not duplicate them.
            ProfessionalTypes = new ObservableCollection<string>(new string[] { "所有视频" });
            RandMethods = new ObservableCollection<string>();
            // One translated name per enum member, in declaration order, matching the text that
            // the RandMethod getter and setter compare against.
            foreach (var randName in Enum.GetNames(typeof(LectureContestRankMethod)))
            {
                RandMethods.Add(TranslateHelper.Translate(randName.ToString()));
            }
        }
       

        private void OnLectureContestCollectionChanged(object sender, CollectionChangedArgs<LectureContestInfo> e)
        {
            try
            {
                // Works on a ToList snapshot of the matching entries, because removing from
                // LectureContestEntries while enumerating it would throw; temp gives each
                // dispatched lambda its own entry.
                if (e.RemovedItems.ToList().Count > 0)
                {
                    var removedItemsIds = e.RemovedItems.Select(c => c.Id);
                    foreach (var entryViewModel in LectureContestEntries.Where(c => removedItemsIds.Contains(c.Id)).ToList())
                    {
                        var temp = entryViewModel;
                        _platformManager.MainDispatcher.Invoke(() => LectureContestEntries.Remove(temp));
                    }
                }
                if (e.AddedItems.ToList().Count > 0)
                {
                    
                    // Added items whose id is already shown are skipped, so a repeated
                    // notification does not add an entry twice; each new entry also starts its
                    // poster download.
                    var currentIds = LectureContestEntries.Select(c => c.Id);
                    foreach (var entryViewModel in e.AddedItems.Where(c => !currentIds.Contains(c.Id)).ToList())
                    {
                        var temp = entryViewModel;
                        _platformManager.MainDispatcher.Invoke(() => LectureContestEntries.Add(new LectureContestEntryViewModel(temp)));

                        _frontPageManager.DownloadPoster(temp);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown to the event raiser.
                Logger.WriteLineError($"Contest Collection Changed Error:{ex}");
            }
        }

        /// <summary>
        /// IsBusy brackets the request, and the finally block resets it even when the manager
        /// throws.
        /// </summary>
        private async void OnRefresh(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await _frontPageManager.RefreshLectureContestsAsync(Id, _rankMethod, ProfessionalType);

                if (ProfessionalTypes.Count <= 1)
                {
                    ProfessionalTypes.AddRange(result.Professionals.Where(c => !string.IsNullOrEmpty(c)));
                }
                Title = result.Name;
                // IsEnd needs both a past end time and a non-empty result, while the shared
                // finished flag depends on the end time alone: an ended contest with no result
                // gives IsEnd false but finished true.
                if (result.EndTime < DateTime.Now && !string.IsNullOrEmpty(result.Result))
                    IsEnd = true;
                else
                    IsEnd = false;
                ContestResult = string.IsNullOrWhiteSpace(result.Result) ? "about:blank" : result.Result;
                _frontPageManager.CurrentLectureContestFinished = result.EndTime < DateTime.Now;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Refresh Contest Error:{ex}");
            }
            finally
            {
                IsBusy = false;
                IsIniting = false ;
            }
        }
        

        private void OnShowMore()
        {
            try
            {
                // Nothing here adds to the list directly; the list changes only through the
                // collection-changed handler.
                _frontPageManager.ShowMoreLectureContests();

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show More Contest Error:{ex}");
            }
        }

        protected override void DoDispose()
        {
            // Without this, the manager would keep the page referenced and keep dispatching
            // changes to it.
            _frontPageManager.LectureContestCollectionChanged -= OnLectureContestCollectionChanged;
        }

    }
}
