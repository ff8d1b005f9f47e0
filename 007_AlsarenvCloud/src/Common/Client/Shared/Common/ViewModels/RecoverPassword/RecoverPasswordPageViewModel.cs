/*
 * Hosts the password-recovery modal. It builds the tab list from the current language: phone and
 * email tabs for Chinese, otherwise a single email tab, and sets the account manager's category to
 * match. SubmitCommand mirrors the submit command of the selected tab. The page closes itself when
 * the manager raises RecoverPasswordSuccessful.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Account;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RecoverPassword
{
    internal class RecoverPasswordPageViewModel : ModalPageViewModel, IRecoverPasswordPageViewModel
    {
        private readonly IRegisterAccountManager _registerAccountManager;

        public IEnumerable<RecoverPasswordBaseViewModel> RecoverPasswordTabItems { get; private set; }

        private int _selectedRegistCategory;
        private ButtonCommand _submitCommand;
        public ButtonCommand SubmitCommand
        {
            get => _submitCommand;
            private set
            {
                _submitCommand = value;
                OnPropertyChanged(() => SubmitCommand);
            }
        }

        public RecoverPasswordPageViewModel()
        {
            _registerAccountManager =
                AppManager.Instance.GetManager<IRegisterAccountManager>();            
            // The manager holds this handler until DoDispose removes it, so the page must be
            // disposed to drop the subscription.
            _registerAccountManager.RecoverPasswordSuccessful += OnRecoverPasswordSuccessful;

            _selectedRegistCategory = 0;
            
            if (TranslateHelper.CurrentLanguage == "Chinese")
            {
                RecoverPasswordTabItems = new List<RecoverPasswordBaseViewModel>
                {
                    new PhoneRecoverViewModel
                    {
                        Description = "MobileVerify",
                        IsForeign = false
                    },
                    new EmailRecoverViewModel
                    {
                        Description = "EmailVerify",
                        IsForeign = false
                    }
                };
                // The constructor names the category directly, while the SelectedRegistCategory
                // setter casts the tab index. The two agree only as far as the enum's numeric
                // values match the tab order.
                _registerAccountManager.CurrentRegistCategory = CurrentRegistCategory.Mobile;
            }
            else
            {
                RecoverPasswordTabItems = new List<RecoverPasswordBaseViewModel>
                {
                    new EmailRecoverViewModel
                    {
                        Description = "EmailVerify",
                        IsForeign = true
                    }
                };
                _registerAccountManager.CurrentRegistCategory = CurrentRegistCategory.Email;
            }

            // Index 0 is selected at start, so the first tab's submit command is exposed before
            // any selection change.
            SetSubmitCommand();
        }

        public int SelectedRegistCategory
        {
            get { return _selectedRegistCategory; }
            set
            {
                // Assigning the same index again does nothing, so the category set by the
                // constructor stays until the index actually changes.
                if (_selectedRegistCategory != value)
                {
                    _selectedRegistCategory = value;
                    OnPropertyChanged("SelectedRegistCategory");

                    SetSubmitCommand();

                    _registerAccountManager.CurrentRegistCategory = (CurrentRegistCategory) _selectedRegistCategory;
                }
            }
        }

        private void SetSubmitCommand()
        {
            // An index past the end yields null and keeps the previous command. For example, with
            // the single email tab, index 1 leaves tab 0's command in place.
            var item = RecoverPasswordTabItems.ElementAtOrDefault(_selectedRegistCategory);
            if (item != null) SubmitCommand = item.SubmitCommand;
        }

        private void OnRecoverPasswordSuccessful(object sender, EventArgs args)
        {
            OnClosedRequest();
        }

        protected override void DoDispose()
        {
            _registerAccountManager.RecoverPasswordSuccessful -= OnRecoverPasswordSuccessful;

            base.DoDispose();
        }
    }
}
