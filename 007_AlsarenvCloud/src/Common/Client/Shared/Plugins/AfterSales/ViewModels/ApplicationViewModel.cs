/*
 * Edits one application setting. The constructor that takes a setting info wires the rename
 * commands and calls Update. Update keeps the passed object as the live copy and a clone as the
 * last saved snapshot. Changes to Name, IsPreferred, IsUserDefined and IsHidden are written
 * straight into the live object, so the caller's instance reflects the edits.
 * UpdateAfterSettingSuccess refreshes the snapshot from the live object after a successful save.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ApplicationViewModel : ApplicationItemViewModel
    {
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Snapshot of the settings taken at the last Update or successful save. Only those two
        /// methods assign it, so an instance built from a name alone keeps it null and IsNew
        /// reports true.
        /// </summary>
        private ApplicationSettingInfo _oldApplicationSettingInfo;
        private ApplicationSettingInfo _newApplicationSettingInfo;
        private bool _isPreferred;
        private bool _isUserDefined;
        private bool _inEditMode;
        private bool _isHidden;

        public bool IsPreferred
        {
            get => _isPreferred;
            set
            {
                if (_isPreferred != value)
                {
                    _isPreferred = value;
                    // Mirrored into the live setting object only when one exists; the name-only
                    // constructor has none.
                    if (_newApplicationSettingInfo != null) _newApplicationSettingInfo.IsPreferred = _isPreferred;
                    OnPropertyChanged(() => IsPreferred);
                }
            }
        }

        public bool IsUserDefined
        {
            get => _isUserDefined;
            set
            {
                if (_isUserDefined != value)
                {
                    _isUserDefined = value;
                    if (_newApplicationSettingInfo != null) _newApplicationSettingInfo.IsUserDefined = _isUserDefined;
                    OnPropertyChanged(() => IsUserDefined);
                }
            }
        }

        public string Id { get; }

        public bool InEditMode
        {
            get => _inEditMode;
            set
            {
                if (_inEditMode != value)
                {
                    _inEditMode = value;
                    OnPropertyChanged(() => InEditMode);
                }
            }
        }

        public bool IsHidden
        {
            get => _isHidden;
            set
            {
                if (_isHidden != value)
                {
                    _isHidden = value;
                    if (_newApplicationSettingInfo != null) _newApplicationSettingInfo.IsHidden = _isHidden;
                    OnPropertyChanged(() => IsHidden);
                }
            }
        }

        public ButtonCommand RenameCommand { get; }

        public ButtonCommand FinishRenameCommand { get; }

        /// <summary>
        /// Index that IsNameValid uses to build the reserved default names, which may not be
        /// chosen.
        /// </summary>
        public int UserDefindeIndex { get; set; }

        public ApplicationViewModel(string name)
        {
            Name = name;
        }

        public ApplicationViewModel(ApplicationSettingInfo applicationSettingInfo)
        {
            // The UI manager, the commands and Id are set before Update runs. Update assigns Name,
            // which calls IsNameValid, and that method may need the UI manager.
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            RenameCommand = new ButtonCommand(OnRename, "Rename");
            // Finishing a rename only leaves edit mode; the Name setter has already applied the
            // name itself.
            FinishRenameCommand = new ButtonCommand(o => InEditMode = false, "FinishRename");
            Id = applicationSettingInfo.Id;
            Update(applicationSettingInfo);
        }

        public void Update(ApplicationSettingInfo applicationSettingInfo)
        {
            _newApplicationSettingInfo = applicationSettingInfo;
            // The snapshot comes from Clone, while the passed reference itself is kept as the
            // object that later edits write into.
            _oldApplicationSettingInfo = applicationSettingInfo.Clone();
            // An empty or reserved name in the setting info is rejected by IsNameValid, so Name
            // keeps its previous value; unchanged values raise no notification.
            Name = _newApplicationSettingInfo.Name;
            IsPreferred = _newApplicationSettingInfo.IsPreferred;
            IsUserDefined = _newApplicationSettingInfo.IsUserDefined;
            IsHidden = _newApplicationSettingInfo.IsHidden;
        }

        public void UpdateAfterSettingSuccess()
        {
            _oldApplicationSettingInfo = _newApplicationSettingInfo.Clone();
        }

        public bool IsNew()
        {
            return _oldApplicationSettingInfo == null;
        }

        public ApplicationSettingInfo GetApplicationSettingInfo()
        {
            return _newApplicationSettingInfo;
        }

        protected override void OnNameChanged()
        {
            if (_newApplicationSettingInfo == null)
            {
                return;
            }

            _newApplicationSettingInfo.Name = Name;
        }

        private void OnRename(object o)
        {
            // Only user-defined applications can enter edit mode; for other applications the
            // command does nothing.
            if (!IsUserDefined)
            {
                return;
            }

            InEditMode = true;
        }

        protected override bool IsNameValid(string newName)
        {
            // Null or empty names are rejected without a message. A name that matches one of the
            // two reserved patterns for the current index is rejected with a hint, for example
            // "User3" when UserDefindeIndex is 3.
            if (string.IsNullOrEmpty(newName))
            {
                return false;
            }

            if (newName == $"User{UserDefindeIndex}" || newName == $"自定义{UserDefindeIndex}")
            {
                _uiManager.ShowHintMessage("InvalidUserdefinedApplicationNameMsg");
                return false;
            }

            return true;
        }
    }
}
