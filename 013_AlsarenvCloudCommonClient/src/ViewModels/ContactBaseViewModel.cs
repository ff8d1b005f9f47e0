/*
 * Base for contact rows that offer an "add" action. It fetches the contacts, group and UI managers
 * once, and exposes avatar, name, summary and an "added" label. HasBeenAdded hides or shows
 * AddCommand. Derived classes implement the add action and use SetUserAvatar to fall back to a
 * default image.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.ViewModels
{
    public abstract class ContactBaseViewModel : ViewModel
    {
        protected readonly IContactsManager ContactsManager;
        protected readonly IGroupManager GroupManager;
        protected readonly IUIManager UiManager;

        private byte[] _avatar;

        /// <summary>
        /// Byte arrays compare by reference, so only a different instance raises a change.
        /// </summary>
        public byte[] Avatar
        {
            get => _avatar;
            protected set
            {
                if (_avatar == value)
                {
                    return;
                }

                _avatar = value;
                OnPropertyChanged(nameof(Avatar));
            }
        }

        private string _displayName;

        /// <summary>
        /// Only derived classes set the name; the setter skips equal strings.
        /// </summary>
        public string DisplayName
        {
            get => _displayName;
            protected set
            {
                if (_displayName == value)
                {
                    return;
                }

                _displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        private string _summary;

        public string Summary
        {
            get => _summary;
            set
            {
                if (_summary == value)
                {
                    return;
                }

                _summary = value;
                OnPropertyChanged(nameof(Summary));
            }
        }

        private string _addedText;

        /// <summary>
        /// Takes a translation key and stores the translated text. The check compares the new key
        /// with the stored translation, so setting the same key again usually translates and
        /// notifies again.
        /// </summary>
        public string AddedText
        {
            get => _addedText;
            set
            {
                if (_addedText == value)
                {
                    return;
                }

                _addedText = TranslateHelper.Translate(value);
                OnPropertyChanged(nameof(AddedText));
            }
        }

        private bool _hasBeenAdded;

        /// <summary>
        /// Keeps the button visibility opposite to this flag. Once added, AddCommand is hidden;
        /// clearing the flag shows it again.
        /// </summary>
        public bool HasBeenAdded
        {
            get => _hasBeenAdded;
            set
            {
                if (_hasBeenAdded == value)
                {
                    return;
                }
                _hasBeenAdded = value;
                AddCommand.IsVisible = !_hasBeenAdded;

                OnPropertyChanged(nameof(HasBeenAdded));
            }
        }

        public ButtonCommand AddCommand { get; }

        /// <summary>
        /// AddCommand is created before any HasBeenAdded change, because that setter uses it.
        /// </summary>
        protected ContactBaseViewModel(string addCommandDescription)
        {
            ContactsManager = AppManager.Instance.GetManager<IContactsManager>();
            GroupManager = AppManager.Instance.GetManager<IGroupManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();

            AddCommand = new ButtonCommand(AddCommandExecute, addCommandDescription);
            // A default label; derived constructors normally replace it through their own logic.
            AddedText = "BeenAdded";
        }

        protected abstract void AddCommandExecute(object obj);

        /// <summary>
        /// Null and zero-length arrays both use the default user avatar.
        /// </summary>
        protected void SetUserAvatar(byte[] smallAvatar)
        {
            if (smallAvatar == null || smallAvatar.Length == 0)
            {
                Avatar = LoadImageHelper.LoadDefaultUserAvatar();
            }
            else
            {
                Avatar = smallAvatar;
            }
        }
    }
}
