/*
 * Drives a modal page for editing an existing terminal's display name and cover. The constructor
 * copies fields from the given TerminalInfo, subscribes to TermianlCoverChanged, and starts
 * LoadCover without awaiting it, so the cover bytes and the baseline _oldCoverData are filled in
 * later while IsBusy is true. Covers picked on the recommended-poster page come back through
 * OnCoverChanged, which updates the small preview, the original image and the poster name. On
 * submit, the name and cover are compared with their baselines and sent to the account manager
 * only when something differs. The subscription is removed both on close request and on dispose.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Logger = Alsaren.IUS.Common.Log.Logger;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class TerminalInfoPageViewModel : ModalPageViewModel, ITerminalInfoPageViewModel
    {
        private readonly IAccountManager _accounterManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Baseline display name that submit uses to detect an edit; TerminalInfo holds the
        /// editable copy.
        /// </summary>
        private readonly string _oldDescription;
        private readonly string _terminalId;
        /// <summary>
        /// Set from the last cover event. When it is non-empty, submit sends the poster name
        /// instead of image bytes. A later event without a name clears it again.
        /// </summary>
        private string _recommendPosterName;
        /// <summary>
        /// Baseline cover array captured at the end of LoadCover; submit compares
        /// _originalCoverData against it by reference.
        /// </summary>
        private byte[] _oldCoverData;

        private string _terminalModel;
        public string TerminalModel
        {
            get => _terminalModel;
            set
            {
                if (_terminalModel != value)
                {
                    _terminalModel = value;
                    OnPropertyChanged("TerminalModel");
                }
            }
        }

        private string _terminalInfo;
        public string TerminalInfo
        {
            get => _terminalInfo;
            set
            {
                if (_terminalInfo != value)
                {
                    _terminalInfo = value;
                    OnPropertyChanged("TerminalInfo");
                }
            }
        }

        private string _organizationInfo;
        public string OrganizationInfo
        {
            get => _organizationInfo;
            set
            {
                if (_organizationInfo != value)
                {
                    _organizationInfo = value;
                    OnPropertyChanged("OrganizationInfo");
                }
            }
        }

        private byte[] _smallCoverData;
        public byte[] SmallCoverData
        {
            get => _smallCoverData;
            set
            {
                if (_smallCoverData != value)
                {
                    _smallCoverData = value;
                    OnPropertyChanged("SmallCoverData");
                }
            }
        }

        /// <summary>
        /// Full-size cover sent on submit together with SmallCoverData; it may be the same array as
        /// SmallCoverData when no separate original exists.
        /// </summary>
        private byte[] _originalCoverData;

        public string TerminalName { get; }

        #region Commands

        public ButtonCommand ChangeCoverCommand { get; }

        #endregion
        public string TerminalId => _terminalId;
        public string TerminalUniqueId { get; set; }

        public TerminalInfoPageViewModel(TerminalInfo terminalInfo)
        {
            TerminalName = terminalInfo.Name;
            _oldDescription = terminalInfo.TerminalDisplayName;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accounterManager = AppManager.Instance.GetManager<IAccountManager>();
            _accounterManager.TermianlCoverChanged += OnCoverChanged;
            TerminalModel = terminalInfo.Model;
            TerminalInfo = terminalInfo.TerminalDisplayName;
            OrganizationInfo = terminalInfo.OrganizationDisplayName;
            TerminalUniqueId = terminalInfo.UniqueId;
            _terminalId = terminalInfo.Id;
            LoadCover(terminalInfo);
            ChangeCoverCommand = new ButtonCommand(OnChangeCoverCommand, "ChooseRecommendedPoster");
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            try
            {
                IsBusy = true;
                // == on arrays compares references, so any cover event that assigns a new array
                // counts as a change even if the bytes are equal. When nothing differs, the page
                // closes through the base command without calling the server.
                if (_originalCoverData == _oldCoverData && _oldDescription == _terminalInfo)
                {
                    base.OnExecuteSubmitCommand(o);
                    return;
                }
                UpdateTerminalInfoStatus result;
                // Example: after a recommended poster is picked, _recommendPosterName is
                // non-empty, so the name-based overload is used with its final true argument.
                // After an uploaded-image event the name is empty, so both byte arrays are sent.
                if(string.IsNullOrEmpty(_recommendPosterName))
                {
                    result = await _accounterManager.ChangeTermianlInfoAsync(_originalCoverData, SmallCoverData, TerminalInfo, TerminalId);
                }
                else
                {
                    result = await _accounterManager.ChangeTermianlInfoAsync(TerminalInfo, _recommendPosterName, TerminalId, true);
                }

                // Success and ChangedByOthers both show a hint and close the page; Failed shows a
                // hint and keeps the page open for another try. Any other status shows nothing and
                // leaves the page open.
                switch (result)
                {
                    case UpdateTerminalInfoStatus.Success:
                        _uiManager.ShowHintMessage("ChangeTerminalInfoSuccess");
                        base.OnExecuteSubmitCommand(o);
                        break;
                    case UpdateTerminalInfoStatus.ChangedByOthers:
                        _uiManager.ShowHintMessage("TerminalInfoChangedByOthers");
                        base.OnExecuteSubmitCommand(o);
                        break;
                    case UpdateTerminalInfoStatus.Failed:
                        _uiManager.ShowHintMessage("ChangeTerminalInfoFail");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from the update are only logged; the page stays open, and the finally
                // block clears IsBusy.
                Logger.WriteLineError($"Change terminal poster error {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void OnClosedRequest()
        {
            // The handler is also removed in DoDispose; removing a delegate that is no longer
            // attached has no effect, so running both is harmless.
            _accounterManager.TermianlCoverChanged -= OnCoverChanged;
            base.OnClosedRequest();
        }

        protected override void DoDispose()
        {
            _accounterManager.TermianlCoverChanged -= OnCoverChanged;
            base.DoDispose();
        }
        /// <summary>
        /// Started from the constructor without being awaited, so the constructor returns before
        /// downloaded covers arrive. There are three sources: no FileToken gives the default
        /// avatar, a recommended poster loads bytes using the token as its name, and otherwise the
        /// small (true) and original (false) images are fetched from the account manager.
        /// </summary>
        private async void LoadCover(TerminalInfo terminalInfo)
        {
            try
            {
                IsBusy = true;
                if (string.IsNullOrEmpty(terminalInfo.FileToken))
                {
                    SmallCoverData = LoadImageHelper.LoadDefaultTerminalAvatar();
                }
                else
                {
                    if(terminalInfo.IsRecommendedPoster)
                    {
                        SmallCoverData = LoadImageHelper.LoadImageBytes(terminalInfo.FileToken);
                    }
                    else
                    {
                        SmallCoverData = await _accounterManager.GetCoverImageAsync(terminalInfo.FileToken, true);
                        _originalCoverData = await _accounterManager.GetCoverImageAsync(terminalInfo.FileToken, false);
                    }
                }

                // This fallback applies when no separate original was fetched (default avatar,
                // recommended poster or an empty download), so the original and small covers then
                // share one array.
                if (_originalCoverData == null || !_originalCoverData.Any())
                {
                    _originalCoverData = SmallCoverData;
                }

                // The baseline is recorded after the fallback, so an untouched page compares equal
                // by reference on submit.
                _oldCoverData = _originalCoverData;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnChangeCoverCommand(object obj)
        {
            var viewModel = new AlterTerminalImageViewModel();
            await _uiManager.ShowPageAsync<IAlterTerminalImageViewModel>(viewModel);
            return;
        }

        /// <summary>
        /// Follows the same rules as loading. A poster name sets both covers to one loaded array
        /// and returns. Otherwise each item fills the small or original cover by its type, and
        /// other types are ignored.
        /// </summary>
        private void OnCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            _recommendPosterName = args.RecommendedPosterName;
            if(!string.IsNullOrEmpty(_recommendPosterName))
            {
                SmallCoverData = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName);
                _originalCoverData = SmallCoverData;
                return;
            }

            if (args.Items == null || !args.Items.Any())
            {
                return;
            }

            foreach (var item in args.Items)
            {
                var imageType = item.IamgeType;
                switch (imageType)
                {
                    case CoverIamgeType.Small:
                        SmallCoverData = item.ImageData;
                        break;
                    case CoverIamgeType.Original:
                        _originalCoverData = item.ImageData;
                        break;
                }
            }
        }
    }
}
