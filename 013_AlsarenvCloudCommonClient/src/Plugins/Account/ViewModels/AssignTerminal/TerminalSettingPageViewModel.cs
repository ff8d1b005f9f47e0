/*
 * Drives a modal page for renaming a terminal, looked up by unique id, and choosing its cover,
 * with an optional preview of the new name. Submit and Preview stay disabled until NewTerminalName
 * is non-empty, which its setter tracks. Cover changes arrive through TermianlCoverChanged,
 * subscribed from the constructor until DoDispose and handled on the main dispatcher; they fill
 * the small and original cover fields and the recommended poster name. Submit sends either the
 * poster name or both cover arrays with the new name. It closes the page only on success or when
 * others have changed the terminal.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Logger = Alsaren.IUS.Common.Log.Logger;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class TerminalSettingPageViewModel : ModalPageViewModel, ITerminalSettingPageViewModel
    {
        private string _terminalDisplayInfo;
        private string _newTerminalName;

        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        private byte[] _smallTerminalCover;
        /// <summary>
        /// Null until a cover event supplies an original image or a poster; it is passed to the
        /// cover-editing page and to submit.
        /// </summary>
        private byte[] _originalTerminalCover;
        /// <summary>
        /// Poster name from the last event; a non-empty value selects the name-based update
        /// overload on submit.
        /// </summary>
        private string _recommendPosterName;

        private bool _showPreview;
        /// <summary>
        /// Stays null when no terminal matches the unique id.
        /// </summary>
        private readonly string _terminalId;
        public string NewTerminalName
        {
            get => _newTerminalName;

            set
            {
                if (_newTerminalName != value)
                {
                    _newTerminalName = value;
                    OnPropertyChanged(() => NewTerminalName);
                    // Runs on every distinct change so the buttons follow the text; a
                    // whitespace-only name still counts as non-empty and enables them.
                    OnCommandIsEnable();
                }
            }
        }

        private void OnCommandIsEnable()
        {
            if(string.IsNullOrEmpty(_newTerminalName))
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
                if (_smallTerminalCover != value)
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
                if (_showPreview != value)
                {
                    _showPreview = value;
                    OnPropertyChanged(() => ShowPreview);
                }
            }
        }

        public string TerminalName { get; }

        #region Commands

        public ButtonCommand PreviewCommand { get; }
        public ButtonCommand EndPreviewCommand { get; }
        public ButtonCommand ChooseRecommendedPosterCommand { get; }
        public RelayCommand ChangeCoverCommand { get; }
        #endregion

        public TerminalSettingPageViewModel(string uniqueId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.TermianlCoverChanged += OnTermianlCoverChanged;
            // Matches the unique id case-insensitively using the current culture. If nothing
            // matches, id, name, model and display info stay unset, but the page is still built.
            var terminal = _accountManager.Terminals.FirstOrDefault(x => string.Equals(x.UniqueId, uniqueId, StringComparison.CurrentCultureIgnoreCase));
            if (terminal != null)
            {
                _terminalId = terminal.Id;
                TerminalName = terminal.Name;
                TerminalModel = terminal.Model;
                TerminalDisplayInfo = terminal.TerminalDisplayName;
            }
            
            // The page always starts from the default avatar rather than the terminal's current
            // cover; only a cover event replaces it.
            SmallTerminalCover = LoadImageHelper.LoadDefaultTerminalAvatar();
            EndPreviewCommand = new ButtonCommand(OnEndPreview, "EndPreview");
            // Both commands start disabled because NewTerminalName starts null; the
            // NewTerminalName setter enables them once text is entered.
            PreviewCommand = new ButtonCommand(OnPreview, "Preview") { IsEnabled = false };
            ChooseRecommendedPosterCommand = new ButtonCommand(OnChooseRecommendedPoster, "ChooseRecommendedPoster");
            // Binds SubmitCommand to OnSubmitCommand, which itself calls OnExecuteSubmitCommand
            // after an update that should close the page.
            SubmitCommand = new ButtonCommand(OnSubmitCommand, "Submit") { IsEnabled = false };
            ChangeCoverCommand = new RelayCommand(OnChangeCover);
            ShowPreview = false;
        }

        protected override void DoDispose()
        {
            _accountManager.TermianlCoverChanged -= OnTermianlCoverChanged;
            base.DoDispose();
        }

        private async void OnChangeCover()
        {
            // Passes _originalTerminalCover, which is still null if no cover event has arrived.
            var viewModel = new ChangeTerminalCoverPageViewModel(_originalTerminalCover);
            await _uiManager.ShowPageAsync<IChangeTerminalCoverPageViewModel>(viewModel);
        }

        /// <summary>
        /// The poster name is captured before dispatching, and the cover rules then run on the main
        /// thread through Invoke. A poster name sets both covers to one loaded array. Otherwise
        /// items fill the fields by type: for example, items [Small, Original] with no name set
        /// SmallTerminalCover to the first item's data and _originalTerminalCover to the second's.
        /// </summary>
        private void OnTermianlCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            var manager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>();
            _recommendPosterName = args.RecommendedPosterName;
            manager.MainDispatcher.Invoke(() =>
            {
                if(!string.IsNullOrEmpty(_recommendPosterName))
                {
                    SmallTerminalCover = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName);
                    _originalTerminalCover = SmallTerminalCover;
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
                            SmallTerminalCover = item.ImageData;
                            break;
                        case CoverIamgeType.Original:
                            _originalTerminalCover = item.ImageData;
                            break;
                    }
                }
            });
        }

        private async void OnChooseRecommendedPoster(object obj)
        {
            var viewModel = new AlterTerminalImageViewModel();
            await _uiManager.ShowPageAsync<IAlterTerminalImageViewModel>(viewModel);
            return;
        }

        private void OnPreview(object obj)
        {
            // Copies the pending name into the displayed text; OnEndPreview only hides the preview
            // and leaves this value in place.
            TerminalDisplayInfo = NewTerminalName;
            ShowPreview = true;
        }

        private void OnEndPreview(object obj)
        {
            ShowPreview = false;
        }

        /// <summary>
        /// Nothing is compared with old values here, so every submit calls the account manager.
        /// Which overload is used depends only on whether a poster name came from the last cover
        /// event.
        /// </summary>
        protected async void OnSubmitCommand(object o)
        {
            try
            {
                IsBusy = true;
                UpdateTerminalInfoStatus result;
                if (string.IsNullOrEmpty(_recommendPosterName))
                {
                    result = await _accountManager.ChangeTermianlInfoAsync(_originalTerminalCover, SmallTerminalCover, NewTerminalName, _terminalId);
                }
                else
                {
                    result = await _accountManager.ChangeTermianlInfoAsync(NewTerminalName, _recommendPosterName, _terminalId, true);
                }

                // Success and ChangedByOthers close the page after a hint, and Failed keeps it
                // open. Any other status does nothing visible.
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
            catch (Exception ex)
            {
                // Errors are only logged; the page stays open, and the finally block clears
                // IsBusy.
                Logger.WriteLineError($"Change terminal poster error {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
