/*
 * Holds one scoring criterion of a contest entry. The constructor copies the item's fields and
 * turns its candidate scores into doubles, using an empty list when there are none. Score raises
 * Scored before PropertyChanged, and only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest
{
    public class ScoreItemsViewModel : ViewModel
    {
        private double _score;
        public string Id { get; set; }
        public int Index { get; set; }
        public string Content { get; set; }
        public event EventHandler Scored;
        public IList<double> Scores { get; set; }
        public double Score
        {
            get
            {
                return _score;
            }
            set
            {
                if (_score != value)
                {
                    _score = value;
                    Scored?.Invoke(this, EventArgs.Empty);
                    OnPropertyChanged(() => Score);
                }
            }


        }
        public ScoreItemsViewModel(LectureContestScoreItem item)
        {
            Id = item.Id;
            Index = item.Index;
            Content = item.Content;
            Scores = item.Scores?.ConvertAll(s => (double)s) ?? new List<double>();
            // Setting Score here raises Scored while nothing can have subscribed yet, so only the
            // stored value changes.
            Score = item.Score;
        }
    }
   
}
