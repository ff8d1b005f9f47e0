/*
 * Holds a contact's avatar bytes, display name and bracketed actual name for binding. Clicking the
 * avatar opens a preview page for the stored image token.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.ViewModels
{
    public class ContactAvatarViewModel : ViewModel
    {
        private string _displayName;

        private byte[] _smallAvatar;

        /// <summary>
        /// Compared by reference, so assigning a new array with the same bytes still raises a
        /// change.
        /// </summary>
        public byte[] SmallAvatar
        {
            get => _smallAvatar;
            set
            {
                if (_smallAvatar != value)
                {
                    _smallAvatar = value;
                    OnPropertyChanged(nameof(SmallAvatar));
                }
            }
        }

        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged(() => DisplayName);
                }
            }
        }

        private string _actualName;

        /// <summary>
        /// Stores the value wrapped in brackets, so "abc" becomes "(abc)", and null or empty
        /// becomes empty. It always raises a change, even when the value is the same.
        /// </summary>
        public string ActualName
        {
            get => _actualName;
            set
            {
                _actualName = string.IsNullOrEmpty(value) ? string.Empty : "(" + value + ")";
                OnPropertyChanged(() => ActualName);
            }
        }

        public string AvatarImageToken { get; set; }

        public ICommand AvatarCommand { get; }

        public ContactAvatarViewModel()
        {
            AvatarCommand = new ButtonCommand(OnAvatarCommand);
        }

        /// <summary>
        /// Does nothing without a token. The preview page call is not awaited, so its errors are
        /// not observed here.
        /// </summary>
        private void OnAvatarCommand(object obj)
        {
            if (string.IsNullOrEmpty(AvatarImageToken) == false)
            {
                var viewModel = new HeadImagePreviewViewModel(AvatarImageToken) { Description = DisplayName };
                AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IHeadImagePreviewViewModel>(viewModel, false, true);
            }
        }
    }
}
