/*
 * Drives the account-registration modal: the constructor picks the tabs from the current UI
 * language, and from then on the selected tab index keeps four things in step: the visible tab
 * view model, the exposed submit command, the title and the registration manager's category.
 * SwitchCommand toggles between the two tabs when both exist. The view model subscribes to the
 * manager's RegisterSuccessful event to close itself, and drops that subscription in DoDispose.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Account;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RegisterAccount
{
    internal class RegisterAccountPageViewModel :ModalPageViewModel, IRegisterAccountViewModel
    {
        private readonly IRegisterAccountManager _registerAccountManager;
        /// <summary>
        /// Selected tab index, also read by SetSubmitCommand as 0 for phone and anything else for
        /// email; in the non-Chinese layout it starts at 1 although the only tab sits at index 0.
        /// </summary>
        private int _selectedRegistCategory;
        public List<RegisterBaseViewModel> RegisterTabItems { get; private set; }

        public ButtonCommand SubmitCommand
        {
            get => _submitCommand;
            private set
            {
                _submitCommand = value;
                OnPropertyChanged(() => SubmitCommand);
            }
        }

        public RegisterBaseViewModel SelectedRegisterViewModel
        {
            get => _selectedRegisterViewModel;
            private set
            {
                // Skips the change notification when the same tab view model is assigned again.
                if(_selectedRegisterViewModel == value)
                {
                    return;
                }

                _selectedRegisterViewModel = value;
                OnPropertyChanged(() => SelectedRegisterViewModel);
            }
        }

        public ButtonCommand SwitchCommand { get; }

        public string Title
        {
            get => _title;
            private set
            {
                _title = value;
                OnPropertyChanged(()=>Title);
            }
        }

        public RegisterAccountPageViewModel()
        {
            _registerAccountManager = AppManager.Instance.GetManager<IRegisterAccountManager>();
            // Subscribed here and removed in DoDispose, so a disposed page no longer receives the
            // event.
            _registerAccountManager.RegisterSuccessful += OnRegisterSuccessful;

            // Chinese UI gets phone and email tabs with phone selected; every other language gets
            // a single email tab flagged as foreign.
            if (Alsaren.IUS.Common.Utilities.TranslateHelper.CurrentLanguage == "Chinese")
            {
                _selectedRegistCategory = 0;
                RegisterTabItems = new List<RegisterBaseViewModel>
                {
                    new PhoneRegisterViewModel {Description = "PhoneRegist", IsForeign = false},
                    new EmailRegisterViewModel {Description = "EmailRegist", IsForeign = false}
                };
                _registerAccountManager.CurrentRegistCategory = CurrentRegistCategory.Mobile;
            }
            else
            {
                // Example: for English the index is 1, so SetSubmitCommand picks the
                // RegisterByEmail title, while the tab shown is RegisterTabItems[0], the email
                // view model.
                _selectedRegistCategory = 1;
                RegisterTabItems = new List<RegisterBaseViewModel>
                {
                    new EmailRegisterViewModel {Description = "EmailRegist", IsForeign = true}
                };
                _registerAccountManager.CurrentRegistCategory = CurrentRegistCategory.Email;
            }

            // Must run before SetSubmitCommand, which reads SubmitCommand from the selected tab
            // view model.
            SelectedRegisterViewModel = RegisterTabItems[0];
            SetSubmitCommand();
            SwitchCommand = new ButtonCommand(OnSwitchRegisterFunction, "", null);
        }

        private void OnSwitchRegisterFunction(object obj)
        {
            // With a single tab there is nothing to switch to, so the index stays put and never
            // points past the list.
            if (RegisterTabItems.Count < 2)
            {
                return;
            }

            // Toggles 0 to 1 and 1 to 0 through the property setter, so the tab, command, title
            // and manager category all update together.
            SelectedRegistCategory = _selectedRegistCategory == 0 ? 1:0;
        }

        public int SelectedRegistCategory
        {
            get
            {
                return _selectedRegistCategory;
            }

            set
            {
                if (_selectedRegistCategory == value)
                {
                    return;
                }

                _selectedRegistCategory = value;
                OnPropertyChanged("SelectedRegistCategory");
                SelectedRegisterViewModel = RegisterTabItems[_selectedRegistCategory];
                SetSubmitCommand();

                // The index is cast straight to the enum, so tab order must match the enum's
                // numeric values; the constructor pairs index 0 with Mobile.
                _registerAccountManager.CurrentRegistCategory = (CurrentRegistCategory) _selectedRegistCategory;
            }
        }

        private void SetSubmitCommand()
        {
            // Re-exposes the tab's own command, so the bound button follows whichever tab is
            // selected; the setter raises the change.
            SubmitCommand = SelectedRegisterViewModel.SubmitCommand;
            Title = TranslateHelper.Translate(_selectedRegistCategory == 0 ? "RegisterByPhone" : "RegisterByEmail");
        }

        private void OnRegisterSuccessful(object sender, CurrentRegisterAccount currentRegisterAccount)
        {
            // Registration in either tab reports success through the shared manager, and that
            // event closes this modal.
            OnClosedRequest();
        }

        protected override void DoDispose()
        {
            _registerAccountManager.RegisterSuccessful -= OnRegisterSuccessful;
            base.DoDispose();
        }

        private string _title;

        private ButtonCommand _submitCommand;

        private RegisterBaseViewModel _selectedRegisterViewModel;
    }
}
