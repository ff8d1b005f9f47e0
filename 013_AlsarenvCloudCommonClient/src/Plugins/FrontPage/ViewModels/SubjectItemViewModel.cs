/*
 * Holds one answer option of a subject, passing its fields through from SubjectItemInfo and
 * keeping its own check state, which starts from IsMyAnswer and changes only through
 * SetCheckState.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// An answer option of a subject; it starts checked when it was the user's answer.
    /// </summary>
    public class SubjectItemViewModel : ViewModel
    {
        private bool _isChecked;

        public SubjectItemInfo Info { get; }

        public string Id => Info.Id;

        public int Index => Info.Index;

        public string Content => Info.Content;

        public bool IsAnswer => Info.IsAnswer;

        public bool IsChecked
        {
            get => _isChecked;
            private set
            {
                _isChecked = value;
                OnPropertyChanged(() => IsChecked);
            }
        }

        public SubjectItemViewModel(SubjectItemInfo info)
        {
            Info = info;
            _isChecked = info.IsMyAnswer;
        }

        /// <summary>
        /// SubjectViewModel reads IsChecked each time MyAnswer is read, so a change here shows in
        /// the next MyAnswer string.
        /// </summary>
        public void SetCheckState(bool isChecked)
        {
            IsChecked = isChecked;
        }
    }
}
