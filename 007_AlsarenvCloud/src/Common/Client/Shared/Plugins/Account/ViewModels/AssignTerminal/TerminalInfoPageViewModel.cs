/*
 * Edits one terminal's display name and cover in a modal page. The constructor copies the given
 * terminal info into bindable properties, keeps the original display name and starts loading the
 * cover. Cover-changed events from the account manager then replace the small and original cover
 * bytes or record a recommended poster name. On submit, an unchanged cover reference and display
 * name skip the server call. Otherwise the account manager updates the terminal with either the
 * cover bytes or the poster name, and the result is shown as a hint.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignTerminal
{
    internal class TerminalInfoPageViewModel : ModalPageViewModel, ITerminalInfoPageViewModel
    {
        public string TerminalName { get; }

        public string TerminalModel
        {
            get => _terminalModel;
            set
            {
                if (_terminalModel != value)
                {
                    _terminalModel = value;
                    OnPropertyChanged(nameof(TerminalModel));
                }
            }
        }

        public string TerminalInfo
        {
            get => _terminalInfo;
            set
            {
                if (_terminalInfo != value)
                {
                    _terminalInfo = value;
                    OnPropertyChanged(nameof(TerminalInfo));
                }
            }
        }

        public string OrganizationInfo
        {
            get => _organizationInfo;
            set
            {
                if (_organizationInfo != value)
                {
                    _organizationInfo = value;
                    OnPropertyChanged(nameof(OrganizationInfo));
                }
            }
        }

        public byte[] SmallCoverData
        {
            get => _smallCoverData;
            set
            {
                if (!(_smallCoverData == value))
                {
                    _smallCoverData = value;
                    OnPropertyChanged(nameof(SmallCoverData));
                }
            }
        }

        public ButtonCommand ChangeCoverCommand { get; }

        public string TerminalId => _terminalId;

        public TerminalInfoPageViewModel(TerminalInfo terminalInfo)
        {
            TerminalName = terminalInfo.Name;
            // Baseline that submit compares the edited TerminalInfo against.
            _oldDescription = terminalInfo.TerminalDisplayName;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accounterManager = AppManager.Instance.GetManager<IAccountManager>();
            _accounterManager.TermianlCoverChanged += OnCoverChanged;
            TerminalModel = terminalInfo.Model;
            TerminalInfo = terminalInfo.TerminalDisplayName;
            OrganizationInfo = terminalInfo.OrganizationDisplayName;
            _terminalId = terminalInfo.Id;
            // LoadCover is async void and is not awaited, so the constructor returns while the
            // cover may still be loading.
            LoadCover(terminalInfo);
            ChangeCoverCommand = new ButtonCommand(OnChangeCoverCommand, "ChooseRecommendedPoster", null);
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            try
            {
                IsBusy = true;
                // The cover check compares array references: it counts as unchanged only while
                // _originalCoverData is the same array captured at the end of LoadCover, so any
                // cover event that assigns a new array forces the update path. The description is
                // compared by string value.
                if (_originalCoverData == _oldCoverData && _oldDescription == _terminalInfo)
                {
                    base.OnExecuteSubmitCommand(o);
                }
                else
                {
                    UpdateTerminalInfoStatus result;
                    // With no recommended poster recorded, the original and small cover bytes are
                    // uploaded with the display name; otherwise only the poster name is sent, with
                    // the last argument set to true.
                    if (string.IsNullOrEmpty(_recommendPosterName))
                        result = await _accounterManager.ChangeTermianlInfoAsync(_originalCoverData, SmallCoverData, TerminalInfo, TerminalId);
                    else
                        result = await _accounterManager.ChangeTermianlInfoAsync(TerminalInfo, _recommendPosterName, TerminalId, true);
                    switch (result)
                    {
                        // Success and ChangedByOthers both hand on to the base submit. Failed only
                        // shows the hint, and any other status does nothing further.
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
            }
            catch (Exception e)
            {
                // Exceptions from the update are logged and swallowed; IsBusy is cleared in
                // finally either way.
                Logger.WriteLineError($"Change terminal poster error {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Unsubscribing here as well as in DoDispose stops cover events from reaching the page
        /// once it asks to close.
        /// </summary>
        protected override void OnClosedRequest()
        {
            _accounterManager.TermianlCoverChanged -= OnCoverChanged;
            base.OnClosedRequest();
        }

        protected override void DoDispose()
        {
            _accounterManager.TermianlCoverChanged -= OnCoverChanged;
            base.DoDispose();
        }

        private async void LoadCover(TerminalInfo terminalInfo)
        {
            try
            {
                IsBusy = true;

                // There are three sources. With no file token the default avatar is used. A
                // recommended poster token is loaded by name. Otherwise the server is asked twice,
                // with true for SmallCoverData and with false for _originalCoverData.
                if (string.IsNullOrEmpty(terminalInfo.FileToken))
                {
                    SmallCoverData = LoadImageHelper.LoadDefaultTerminalAvatar();
                }
                else
                {
                    if (terminalInfo.IsRecommendedPoster)
                    {
                        SmallCoverData = LoadImageHelper.LoadImageBytes(terminalInfo.FileToken);
                    }
                    else
                    {
                        SmallCoverData = await _accounterManager.GetCoverImageAsync(terminalInfo.FileToken, true);
                        _originalCoverData = await _accounterManager.GetCoverImageAsync(terminalInfo.FileToken, false);
                    }
                }

                // When there is no separate original (default avatar, recommended poster or an
                // empty download), the small image also serves as the original, and both fields
                // share one array.
                if (_originalCoverData == null || !_originalCoverData.Any())
                {
                    _originalCoverData = SmallCoverData;
                }

                // Snapshots the array reference that submit later compares against to decide
                // whether the cover changed.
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
        }

        private readonly IAccountManager _accounterManager;

        private readonly IUIManager _uiManager;

        private readonly string _oldDescription;

        private readonly string _terminalId;

        private string _recommendPosterName;

        private byte[] _oldCoverData;

        private string _terminalModel;

        private string _terminalInfo;

        private string _organizationInfo;

        private byte[] _smallCoverData;
        private byte[] _originalCoverData;

        private void OnCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            // Overwritten on every event, so a later event without a name clears an earlier poster
            // choice and switches submit back to the byte-upload overload.
            _recommendPosterName = args.RecommendedPosterName;
            if (!string.IsNullOrEmpty(_recommendPosterName))
            {
                // The poster's bytes become both the small and the original cover, as one shared
                // array.
                SmallCoverData = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName);
                _originalCoverData = SmallCoverData;
                return;
            }

            // Small and Original items update their own fields and other types are ignored. When
            // the list is null or empty, both covers keep their values.
            if (args.Items != null && args.Items.Any())
                foreach (var item in args.Items)
                    switch (item.IamgeType)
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
