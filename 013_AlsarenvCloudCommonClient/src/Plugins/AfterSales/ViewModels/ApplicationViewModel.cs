/*
 * Binds one application setting entry for editing. Property setters write changes straight into
 * the live ApplicationSettingInfo passed to Update, while a clone kept as the old copy holds the
 * state last loaded or last saved. UpdateAfterSettingSuccess retakes that copy after a save, and
 * IsNew reports entries that never received a setting object. Renaming is limited to user-defined
 * entries, and names matching the default user-defined pattern for the current index are refused.
 */
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ApplicationViewModel : ApplicationItemViewModel
    {
        #region Fields
        private readonly IUIManager _uiManager;
        private ApplicationSettingInfo _oldApplicationSettingInfo;
        private ApplicationSettingInfo _newApplicationSettingInfo;
        private bool _isPreferred;
        private bool _isUserDefined;
        private bool _inEditMode;
        private bool _isHidden;
        #endregion

        #region Public Properties
        public bool IsPreferred
        {
            get => _isPreferred;
            set
            {
                if (_isPreferred != value)
                {
                    _isPreferred = value;

                    // Written back only once an info object exists; entries built from a name
                    // alone keep the change on the view model.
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
        #endregion
        public ButtonCommand RenameCommand { get; }

        public ButtonCommand FinishRenameCommand { get; }

        public int UserDefindeIndex { get; set; }

        #region Constructors
        /// <summary>
        /// Builds a bare entry with no setting object, UI manager, commands or Id, so IsNew returns
        /// true and a refused name shows no hint. UserDefindeIndex is still 0 here, so "User0" is
        /// refused.
        /// </summary>
        public ApplicationViewModel(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The UI manager and commands are created before Update, so the hint can be shown if
        /// Update's Name assignment is refused.
        /// </summary>
        public ApplicationViewModel(ApplicationSettingInfo applicationSettingInfo)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            RenameCommand = new ButtonCommand(OnRename, "Rename");
            FinishRenameCommand = new ButtonCommand(o => { InEditMode = false; }, "FinishRename");

            Id = applicationSettingInfo.Id;

            Update(applicationSettingInfo);
        }
        #endregion

        #region Public Methods
        public void Update(ApplicationSettingInfo applicationSettingInfo)
        {
            _newApplicationSettingInfo = applicationSettingInfo;

            // The clone is taken before the properties below are assigned. Those setters write the
            // same values back into the live object, so the old and new copies start equal.
            _oldApplicationSettingInfo = applicationSettingInfo.Clone();

            Name = _newApplicationSettingInfo.Name;

            IsPreferred = _newApplicationSettingInfo.IsPreferred;

            IsUserDefined = _newApplicationSettingInfo.IsUserDefined;

            IsHidden = _newApplicationSettingInfo.IsHidden;
        }

        public void UpdateAfterSettingSuccess()
        {
            // After a save, the current edits become the old copy.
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
        #endregion

        #region Private Methods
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
            // Entries that are not user-defined ignore the rename command.
            if (IsUserDefined) InEditMode = true;
        }
        #endregion
        protected override bool IsNameValid(string newName)
        {
            // Null or empty names are refused without a hint.
            if (string.IsNullOrEmpty(newName))
            {
                return false;
            }

            // Refuses the default name for the current index. With UserDefindeIndex 3, both
            // "User3" and the other literal form ending in 3 are refused, with a hint when a UI
            // manager exists.
            if (newName == $"User{UserDefindeIndex}" || newName == $"自定义{UserDefindeIndex}")
            {
                _uiManager?.ShowHintMessage("InvalidUserdefinedApplicationNameMsg");
                return false;
            }

            return true;
        }
    }
}
