/*
 * Collects a version name in a modal page for either a software or an OS version, with the prompt
 * text chosen by the version type given at construction. The constructor takes the patch and UI
 * managers from the app-wide manager and binds the commit button to the validation routine. On
 * commit, an empty name or a name the patch manager rejects for the chosen type shows a hint and
 * leaves the page open. Only a name that passes raises NameChanged, and the close request follows,
 * so listeners get the name while the page is still open.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class AddVersionPageViewModel : ModalPageViewModel, IAddVersionPageViewModel
    {
        #region Field
        private readonly IPatchManager _patchManager;
        private readonly IUIManager _uIManager;
        private string _versionName;
        /// <summary>
        /// Fixed at construction; it picks both the prompt text and which patch-manager check runs
        /// on commit.
        /// </summary>
        private readonly VersionType _versionType;

        private string _noteMessage;
        public string NoteMessage
        {
            get => _noteMessage;
            set
            {
                if (_noteMessage != value)
                {
                    // Notifying only on a real change avoids redundant binding updates when the
                    // same text is set again.
                    _noteMessage = value; OnPropertyChanged(() => NoteMessage);
                }
            }
        }
        #endregion

        #region Property
        public string VersionName
        {
            get { return _versionName; }
            set
            {
                if (_versionName != value)
                {
                    _versionName = value;
                    OnPropertyChanged(() => VersionName);
                }
            }
        }

        #endregion

        #region Method
        private void OnNameChanged()
        {
            // Sends the current name; with no subscribers the null-conditional call does nothing.
            NameChanged?.Invoke(this, VersionName);
        }
        #endregion

        #region IAddVersionPageViewModel
        public event EventHandler<string> NameChanged;
        #endregion


        #region ICommands
        public ButtonCommand CommitCommand { get; }
        #endregion
        public AddVersionPageViewModel(VersionType type)
        {
            _versionType = type;
            _patchManager = AppManager.Instance.GetManager<IPatchManager>();
            CommitCommand = new ButtonCommand(OnCommit, "Commit", null);
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            // Any type other than Software gets the OS prompt.
            if (_versionType == VersionType.Software)
                NoteMessage = TranslateHelper.Translate("InputSoftwareVersion");
            else
                NoteMessage = TranslateHelper.Translate("InputOsVersion");
        }

        private void OnCommit(object obj)
        {
            // Null or empty stops here, but whitespace-only text passes on to the type check.
            if(string.IsNullOrEmpty(_versionName))
            {
                _uIManager.ShowHintMessage("EmptyVersionName");
                return;
            }
            if (_versionType == VersionType.Software)
            {
                if (!_patchManager.CheckSoftVersion(_versionName))
                {
                    _uIManager.ShowHintMessage("ExistSoftwareVersion");
                    return;
                }
            }       
            // A type that is neither Software nor Os skips both checks and commits directly.
            if (_versionType==VersionType.Os)
            {
                if (!_patchManager.CheckOsVersion(_versionName))
                {
                    _uIManager.ShowHintMessage("ExistOsVersion");
                    return;
                }
            }
            OnNameChanged();
            OnClosedRequest();
        }
    }
}
