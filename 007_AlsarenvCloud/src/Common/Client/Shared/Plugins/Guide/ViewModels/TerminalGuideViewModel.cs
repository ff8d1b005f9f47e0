/*
 * Drives a step-by-step terminal guide. The shared TerminalGuideConfig owns the current step, and
 * the Next and Previous button commands move it forward or back before copying its CurrentStep
 * into SelectedItem. Each change of SelectedItem relabels the two buttons and sets IsFirstStep
 * from the step type. The first time Next is pressed on the QR scan or terminal-info step, a demo
 * terminal is added through the guide manager while IsBusy is raised. The Ignore flag mirrors the
 * IgnoreGuide user parameter and saves user settings whenever it changes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Guide;
using Alsaren.vCloud.Diagnosis;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Guide.ViewModels
{
    public class TerminalGuideViewModel : ViewModel
    {
        private readonly TerminalGuideConfig _guideConfig;
        private readonly ITerminalGuideManager _guideManager;
        private readonly IPlatformManager _platformManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// The IgnoreGuide user parameter. It is null when the system manager returns none, and
        /// then Ignore lives only in memory.
        /// </summary>
        private readonly BoolParameter _ingoreGuide;
        /// <summary>
        /// Set once AddDemoTerminal completes, so the demo terminal is requested again only after a
        /// failure. A throwing call leaves it false, so a later Next retries.
        /// </summary>
        private bool _demoAdded;
        private bool _isBusy;
        private StepItem _selectItem;
        private bool _finished;
        private bool _ignore;
        private bool _isFirstStep;

        public StepItem SelectedItem
        {
            get => _selectItem;
            set
            {
                // The field is assigned before OnStepChanged because that method reads
                // SelectedItem. Setting the same step again does not relabel the buttons.
                if (_selectItem != value)
                {
                    _selectItem = value;
                    OnStepChanged();
                    OnPropertyChanged(() => SelectedItem);
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public bool Ignore
        {
            get => _ignore;
            set
            {
                if (_ignore != value)
                {
                    _ignore = value;
                    OnPropertyChanged(() => Ignore);
                    // When the parameter exists, each change writes it and saves the user
                    // settings.
                    if (_ingoreGuide != null)
                    {
                        _ingoreGuide.Value = _ignore;
                        _systemManager.SaveUserSetting();
                    }
                }
            }
        }

        public bool IsFirstStep
        {
            get => _isFirstStep;
            set
            {
                if (value != _isFirstStep)
                {
                    _isFirstStep = value;
                    OnPropertyChanged(() => IsFirstStep);
                }
            }
        }

        public bool Finished
        {
            get => _finished;
            set
            {
                if (value != _finished)
                {
                    _finished = value;
                    OnPropertyChanged(() => Finished);
                }
            }
        }

        private void OnStepChanged()
        {
            // Step types not listed here leave the button labels and visibility as they were.
            switch (SelectedItem.StepType)
            {
                case StepType.StartGuide:
                    IsFirstStep = true;
                    NextCommand.Description = "Next";
                    // On the first step the Previous button is shown with the SkipGuide label, but
                    // its command still calls GotoPreviousStep on the config.
                    PreviousCommand.Description = "SkipGuide";
                    PreviousCommand.IsVisible = true;
                    break;

                case StepType.FinishGuide:
                    {
                        IsFirstStep = false;
                        NextCommand.Description = "Finish";
                        PreviousCommand.Description = "Previous";
                        PreviousCommand.IsVisible = false;
                    }
                    break;

                // Middle steps hide the Previous button, so Next is the only visible way to move
                // on from them.
                case StepType.AddTerminalGuide:
                case StepType.ScanQrGuide:
                case StepType.InpuTerminalInfoGuide:
                    IsFirstStep = false;
                    NextCommand.Description = "Next";
                    PreviousCommand.Description = "Previous";
                    PreviousCommand.IsVisible = false;
                    break;
            }
        }

        public bool IsShowGuide { get; set; }

        public ButtonCommand NextCommand { get; }

        public ButtonCommand PreviousCommand { get; }

        public TerminalGuideViewModel(TerminalGuideConfig guideConfig)
        {
            _guideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();
            _guideConfig = guideConfig;
            // TerminalGuidePageViewModel subscribes to the same config event, so finishing
            // refreshes this view model and also closes the page.
            _guideConfig.OnFinished += OnGuideFinished;
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _ingoreGuide = _systemManager.GetParameter<BoolParameter>("IgnoreGuide");
            // This goes through the property setter, so a stored true value raises the change
            // notification and is written and saved back once.
            Ignore = _ingoreGuide != null && _ingoreGuide.Value;
            // Both commands must exist before SelectedItem is set below, because OnStepChanged
            // writes their Description and IsVisible.
            NextCommand = new ButtonCommand(OnNextStep, "Next");
            PreviousCommand = new ButtonCommand(OnPreviousStep, "Skip");
            SelectedItem = _guideConfig.CurrentStep;
            Finished = true;
        }

        /// <summary>
        /// Re-reads CurrentStep on completion so the buttons match whatever step the config ends
        /// on.
        /// </summary>
        private void OnGuideFinished(object sender, EventArgs e)
        {
            Finished = true;
            SelectedItem = _guideConfig.CurrentStep;
        }

        /// <summary>
        /// Example: on ScanQrGuide with no demo yet, Next waits for AddDemoTerminal and then
        /// advances. A later Next on InpuTerminalInfoGuide skips the call because _demoAdded is
        /// true. Exceptions from the add are swallowed so navigation still proceeds.
        /// </summary>
        private async void OnNextStep(object obj)
        {
            if ((SelectedItem.StepType == StepType.InpuTerminalInfoGuide ||
                SelectedItem.StepType == StepType.ScanQrGuide) && !_demoAdded)
            {
                try
                {
                    IsBusy = true;
                    await _guideManager.AddDemoTerminal();
                    _demoAdded = true;
                }
                catch (Exception) { _demoAdded = false; }
                finally { IsBusy = false; }
            }
            // Runs whether or not the demo terminal was added, so a failed add never blocks the
            // guide.
            _guideConfig.GotoNextStep();
            SelectedItem = _guideConfig.CurrentStep;
        }

        private void OnPreviousStep(object obj)
        {
            // The config decides which step counts as previous. On the first step this same path
            // serves the SkipGuide button.
            _guideConfig.GotoPreviousStep();
            SelectedItem = _guideConfig.CurrentStep;
        }
    }
}
