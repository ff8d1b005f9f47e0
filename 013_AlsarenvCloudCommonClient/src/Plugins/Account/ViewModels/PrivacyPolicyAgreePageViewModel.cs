using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Global;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    /// Asks for agreement to the privacy policy before the first login. Agreeing is stored and
    /// closes the page; disagreeing offers to leave the app.
    /// </summary>
    public class PrivacyPolicyAgreePageViewModel : BasePageViewModel, IPrivacyPolicyAgreePageViewModel
    {
        private readonly IUIManager _uiManager;
        private bool _isDisagree;
        private UserDocumentPageViewModel _userDocumentPageViewModel;

        public bool IsDisagree
        {
            get => _isDisagree;
            set
            {
                _isDisagree = value;
                OnPropertyChanged(() => IsDisagree);
            }
        }

        public ButtonCommand AgreeCommand { get; }

        public ButtonCommand DisagreeCommand { get; }

        public ButtonCommand DisagreeAndExitCommand { get; }

        public ButtonCommand ViewUsageProtocolCommand { get; }

        public ButtonCommand ViewPrivacyPolicyCommand { get; }

        public PrivacyPolicyAgreePageViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            AgreeCommand = new ButtonCommand(OnAgree);
            DisagreeCommand = new ButtonCommand(o => IsDisagree = true);
            DisagreeAndExitCommand = new ButtonCommand(o => AppManager.Instance.GetManager<IPlatformManager>().ApplicationShutdown());
            ViewUsageProtocolCommand = new ButtonCommand(o => ShowDocument(UserDocumentTypeEnum.UsageProtocol));
            ViewPrivacyPolicyCommand = new ButtonCommand(o => ShowDocument(UserDocumentTypeEnum.PrivacyPolicy));
        }

        private void OnAgree(object o)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            var privacyInfo = localDataManager.Get<PrivacyInfo>(nameof(PrivacyInfo));
            privacyInfo.AgreePrivacyPolicy = true;
            localDataManager.Store(privacyInfo);
            AppManager.AgreedPrivacyPolicy = true;
            OnClosedRequest();
        }

        private async void ShowDocument(UserDocumentTypeEnum documentType)
        {
            _userDocumentPageViewModel ??= new UserDocumentPageViewModel { IsVisible = false };
            _userDocumentPageViewModel.DocumentType = documentType;
            if (!_userDocumentPageViewModel.IsVisible)
            {
                await _uiManager.ShowPageAsync<IUserDocumentPageViewModel>(_userDocumentPageViewModel);
            }
        }
    }
}
