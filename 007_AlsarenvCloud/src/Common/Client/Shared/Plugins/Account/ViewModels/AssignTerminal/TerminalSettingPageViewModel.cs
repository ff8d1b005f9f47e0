/*
 * Lets the user rename a terminal found by its unique id, preview the new name and pick a new
 * cover before submitting. The constructor looks the terminal up in the account manager's list,
 * shows the default avatar and subscribes to cover-changed events. Those events are applied on the
 * main dispatcher. Submit and Preview stay disabled until NewTerminalName is non-empty. Submitting
 * sends the new name with either the cover bytes or a recommended poster name and reports the
 * outcome as a hint.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignTerminal
{
    public class TerminalSettingPageViewModel : ModalPageViewModel, ITerminalSettingPageViewModel
    {
        private string _terminalDisplayInfo;
        private string _newTerminalName;

        public string NewTerminalName
        {
            get => _newTerminalName;
            set
            {
                if (_newTerminalName != value)
                {
                    _newTerminalName = value;
                    OnPropertyChanged(() => NewTerminalName);
                    OnCommandIsEnable();
                }
            }
        }

        private void OnCommandIsEnable()
        {
            // Null and empty both count as no name; text made only of whitespace still enables
            // both commands.
            if (string.IsNullOrEmpty(_newTerminalName))
            {
                SubmitCommand.IsEnabled = false;
                PreviewCommand.IsEnabled = false;
            }
            else
            {
                SubmitCommand.IsEnabled = true;
                PreviewCommand.IsEnabled = true;
            }
        }

        public string TerminalModel { get; }

        public string TerminalDisplayInfo
        {
            get => _terminalDisplayInfo;
            set
            {
                if (_terminalDisplayInfo != value)
                {
                    _terminalDisplayInfo = value;
                    OnPropertyChanged(() => TerminalDisplayInfo);
                }
            }
        }

        public byte[] SmallTerminalCover
        {
            get => _smallTerminalCover;
            set
            {
                // Reference comparison, so a new array with the same bytes still raises a
                // notification.
                if (!(_smallTerminalCover == value))
                {
                    _smallTerminalCover = value;
                    OnPropertyChanged(() => SmallTerminalCover);
                }
            }
        }

        public bool ShowPreview
        {
            get => _showPreview;
            set
            {
                if (!(_showPreview == value))
                {
                    _showPreview = value;
                    OnPropertyChanged(() => ShowPreview);
                }
            }
        }

        public string TerminalName { get; }

        public ButtonCommand PreviewCommand { get; }

        public ButtonCommand EndPreviewCommand { get; }

        public ButtonCommand ChooseRecommendedPosterCommand { get; }

        public RelayCommand ChangeCoverCommand { get; }

        public TerminalSettingPageViewModel(string uniqueId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.TermianlCoverChanged += OnTermianlCoverChanged;

            // The match ignores case under the current culture and takes the first hit. If nothing
            // matches, _terminalId, TerminalName, TerminalModel and TerminalDisplayInfo stay null.
            var terinfo = _accountManager.Terminals.FirstOrDefault(x => string.Equals(x.UniqueId, uniqueId, StringComparison.CurrentCultureIgnoreCase));
            if (terinfo != null)
            {
                _terminalId = terinfo.Id;
                TerminalName = terinfo.Name;
                TerminalModel = terinfo.Model;
                TerminalDisplayInfo = terinfo.TerminalDisplayName;
            }

            // The cover always starts as the default avatar; no stored cover is loaded, and
            // _originalTerminalCover stays null until a cover event sets it.
            SmallTerminalCover = LoadImageHelper.LoadDefaultTerminalAvatar();
            EndPreviewCommand = new ButtonCommand(OnEndPreview, "EndPreview", null);
            PreviewCommand = new ButtonCommand(OnPreview, "Preview", null)
            {
                IsEnabled = false
            };
            ChooseRecommendedPosterCommand = new ButtonCommand(OnChooseRecommendedPoster, "ChooseRecommendedPoster", null);
            // Assigns the inherited SubmitCommand so the button runs OnSubmitCommand; like
            // Preview, it starts disabled.
            SubmitCommand = new ButtonCommand(OnSubmitCommand, "Submit", null)
            {
                IsEnabled = false
            };
            ChangeCoverCommand = new RelayCommand(OnChangeCover);

            ShowPreview = false;
        }

        private async void OnChangeCover()
        {
            // Passes the current original cover, which is null if no cover event has set it yet.
            var viewModel =
                new ChangeTerminalCoverPageViewModel(_originalTerminalCover);
            await _uiManager.ShowPageAsync<IChangeTerminalCoverPageViewModel>(viewModel);
        }

        private void OnTermianlCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The poster name is recorded on the calling thread before dispatching. It is
            // overwritten on each event, so an event without a name clears an earlier choice.
            _recommendPosterName = args.RecommendedPosterName;
            platformManager.MainDispatcher.Invoke(() =>
            {
                if (!string.IsNullOrEmpty(_recommendPosterName))
                {
                    // A recommended poster supplies both the small and the original cover from the
                    // same array.
                    SmallTerminalCover = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName);
                    _originalTerminalCover = SmallTerminalCover;
                    return;
                }

                // Small and Original items update their own fields and other types are ignored. A
                // null or empty list changes nothing.
                if (args.Items != null && args.Items.Any())
                    foreach (var item in args.Items)
                        switch (item.IamgeType)
                        {
                            case CoverIamgeType.Small:
                                SmallTerminalCover = item.ImageData;
                                break;
                            case CoverIamgeType.Original:
                                _originalTerminalCover = item.ImageData;
                                break;
                        }
            });
        }

        private async void OnChooseRecommendedPoster(object obj)
        {
            var viewModel = new AlterTerminalImageViewModel();
            await _uiManager.ShowPageAsync<IAlterTerminalImageViewModel>(viewModel);
        }

        private void OnPreview(object obj)
        {
            // Copies the typed name into the displayed name. Ending the preview only hides it, so
            // TerminalDisplayInfo keeps the typed name afterwards.
            TerminalDisplayInfo = NewTerminalName;
            ShowPreview = true;
        }

        private void OnEndPreview(object obj)
        {
            ShowPreview = false;
        }

        protected async void OnSubmitCommand(object o)
        {
            try
            {
                IsBusy = true;
                UpdateTerminalInfoStatus result;
                // Without a recommended poster, both cover arrays are sent as they stand. For
                // example, a rename with no cover event sends the default avatar as the small
                // cover and null as the original.
                if (string.IsNullOrEmpty(_recommendPosterName))
                    result = await _accountManager.ChangeTermianlInfoAsync(_originalTerminalCover, SmallTerminalCover, NewTerminalName, _terminalId);
                else
                    result = await _accountManager.ChangeTermianlInfoAsync(NewTerminalName, _recommendPosterName, _terminalId, true);
                // Success and ChangedByOthers call the inherited OnExecuteSubmitCommand. Failed
                // only shows the hint, and other values do nothing.
                switch (result)
                {
                    case UpdateTerminalInfoStatus.Success:
                        _uiManager.ShowHintMessage("ChangeTerminalInfoSuccess");
                        OnExecuteSubmitCommand(o);
                        break;
                    case UpdateTerminalInfoStatus.ChangedByOthers:
                        _uiManager.ShowHintMessage("TerminalInfoChangedByOthers");
                        OnExecuteSubmitCommand(o);
                        break;
                    case UpdateTerminalInfoStatus.Failed:
                        _uiManager.ShowHintMessage("ChangeTerminalInfoFail");
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; finally clears IsBusy either way.
                Logger.WriteLineError($"Change terminal poster error {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        private byte[] _smallTerminalCover;
        private byte[] _originalTerminalCover;
        private string _recommendPosterName;
        private bool _showPreview;
        private readonly string _terminalId;
    }
}
