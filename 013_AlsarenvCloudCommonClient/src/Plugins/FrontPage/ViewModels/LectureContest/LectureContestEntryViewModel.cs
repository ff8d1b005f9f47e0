/*
 * Wraps one lecture contest entry for display, passing most fields straight through from
 * LectureContestInfo while keeping Hot and Poster as separate copies that can change. The
 * constructor subscribes to the front page manager's LectureDetailUpdated event. Updates for this
 * entry's Id raise Hot by a delta or replace the poster. DoDispose must run to unsubscribe, or the
 * manager's event keeps a reference to this view model and goes on updating it. The detail command
 * fetches the entry's detail and opens it as a page.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest
{
    /// <summary>
    /// An entry of the lecture contest list: its ranking place, author, score, hot count and
    /// poster; the detail command opens the entry for scoring.
    /// </summary>
    public class LectureContestEntryViewModel : ViewModel
    {
        private readonly IFrontPageManager _frontPageManager;
        /// <summary>
        /// Starts from info.Hot and then changes only through LectureDetailUpdated deltas; Info.Hot
        /// itself is never updated here.
        /// </summary>
        private int _hot;
        private byte[] _poster;

        public LectureContestInfo Info { get; }

        public string Id => Info.Id;

        public int Index => Info.Index;

        public string Name => Info.Name;

        public string UserName => Info.UserName;

        public string HospitalName => Info.HospitalName;

        public float Score => Info.Score;

        public int Hot
        {
            get => _hot;
            private set
            {
                _hot = value;
                OnPropertyChanged(() => Hot);
            }
        }

        public byte[] Poster
        {
            get => _poster;
            private set
            {
                _poster = value;
                OnPropertyChanged(() => Poster);
            }
        }

        public ButtonCommand DetailCommand { get; }

        public LectureContestEntryViewModel(LectureContestInfo info)
        {
            Info = info;
            _hot = info.Hot;
            // Null when the info carries no Data, so Poster can stay null until a poster update
            // arrives.
            _poster = info.Data?.ImageDatas;
            _frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
            _frontPageManager.LectureDetailUpdated += OnLectureDetailUpdated;
            DetailCommand = new ButtonCommand(OnDetail);
        }

        private void OnLectureDetailUpdated(object sender, LectureDetailUpdateArgs e)
        {
            // The manager raises one event for all entries, so each entry drops updates meant for
            // other ids.
            if (e.Id != Id)
            {
                return;
            }

            if (e.Item.Type == LectureDetailItemType.Hot)
            {
                // Hot updates carry a change, not a total: a Hot of 5 and a value of 2 give 7.
                Hot += Convert.ToInt32(e.Item.Value);
            }
            else if (e.Item.Type == LectureDetailItemType.Poster)
            {
                // A value that is not a byte array sets Poster to null.
                Poster = e.Item.Value as byte[];
            }
        }

        private async void OnDetail(object obj)
        {
            var detail = await _frontPageManager.GetLectureContestDetailAsync(Id);
            // A null detail opens nothing and shows no message.
            if (detail != null)
            {
                await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<ILectureContestDetailViewModel>(
                    new LectureContestEntryDetailViewModel(detail, Name));
            }
        }

        protected override void DoDispose()
        {
            _frontPageManager.LectureDetailUpdated -= OnLectureDetailUpdated;
            base.DoDispose();
        }
    }
}
