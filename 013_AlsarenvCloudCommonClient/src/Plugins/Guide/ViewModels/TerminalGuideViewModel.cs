/*
 * Runs a step-by-step terminal guide, showing the config's current step with Next and Previous
 * buttons. The config owns the step sequence. Each button calls GotoNextStep or GotoPreviousStep
 * on it and then copies CurrentStep into SelectedItem, whose setter relabels the buttons for that
 * step type. Before leaving the scan-QR or terminal-info step, the guide manager is asked to add a
 * demo terminal, and this succeeds at most once. Ignore mirrors the IgnoreGuide user setting and
 * saves it when it changes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Guide;

namespace Alsaren.vCloud.Common.Client.Plugins.Guide.ViewModels
{
    public class TerminalGuideViewModel : ViewModel
    {
        private readonly TerminalGuideConfig _guideConfig;
        private readonly ITerminalGuideManager _guideManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Set only after AddDemoTerminal completes without throwing, so a failed attempt is tried
        /// again on the next Next press from a scan or input step.
        /// </summary>
        private bool _demoAdded;
        private readonly ISystemManager _systemManager;
        private readonly BoolParameter _ingoreGuide;
        /// <summary>
        /// A real change runs OnStepChanged before notifying, so the button labels are already
        /// updated when the view sees the new step. OnStepChanged reads StepType, so a new value
        /// must not be null.
        /// </summary>
        public StepItem SelectedItem
        {
            get => _selectItem;
            set
            {
                if (_selectItem != value)
                {
                    _selectItem = value;
                    OnStepChanged();
                    OnPropertyChanged(()=>SelectedItem);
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
                    OnPropertyChanged(()=>IsBusy);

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
                    OnPropertyChanged(()=>_ignore);
                    if (_ingoreGuide != null)
                    {
                        _ingoreGuide.Value = _ignore;
                        _systemManager.SaveUserSetting();
                    }
                }
            }
        }

        private bool _isBusy;
        private StepItem _selectItem;
        private bool _finished;

        /// <summary>
        /// Sets the first-step flag and button captions for each step type. For example, on
        /// StartGuide, Previous reads SkipGuide and is visible, while on FinishGuide, Next reads
        /// Finish and Previous is hidden. A step type not listed leaves all of these as they were.
        /// </summary>
        private void OnStepChanged()
        {
            switch (SelectedItem.StepType)
            {
                case StepType.StartGuide:

                    IsFirstStep = true;
                    NextCommand.Description = "Next";
                    PreviousCommand.Description = "SkipGuide";
                    PreviousCommand.IsVisible = true;
                    break;
                case StepType.AddTerminalGuide:
                case StepType.ScanQrGuide:
                case StepType.InpuTerminalInfoGuide:
                    IsFirstStep = false;
                    NextCommand.Description = "Next";
                    PreviousCommand.Description = "Previous";
                    PreviousCommand.IsVisible = false;
                    break;
                
                case StepType.FinishGuide:
                    IsFirstStep = false;
                    NextCommand.Description = "Finish";
                    PreviousCommand.Description = "Previous";
                    PreviousCommand.IsVisible = false;
                    break;

            }

        }

        private bool _ignore;
        private bool _isFirstStep;

        public bool IsFirstStep
        {
            get => _isFirstStep;
            set
            {
                if (_isFirstStep != value)
                {
                    _isFirstStep = value;
                    OnPropertyChanged(()=>IsFirstStep);
                }
            }
        }

        public bool Finished
        {
            get => _finished;
            set
            {
                if (_finished != value)
                {
                    _finished = value;
                    OnPropertyChanged(()=>Finished);
                }
            }
        }

        public bool IsShowGuide { get; set; }

        public ButtonCommand NextCommand { get; }

        public ButtonCommand PreviousCommand { get; }

        public TerminalGuideViewModel(TerminalGuideConfig guideConfig)
        {
            _guideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();
            _guideConfig = guideConfig;
            _guideConfig.OnFinished += OnGuideFinished;
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _ingoreGuide = _systemManager.GetParameter<BoolParameter>("IgnoreGuide");
            // A missing parameter counts as false, and a later change to Ignore is then not
            // stored.
            Ignore = _ingoreGuide != null && _ingoreGuide.Value;

            // Both commands must exist before SelectedItem is assigned below, because its setter
            // runs OnStepChanged, which writes their Description and IsVisible.
            NextCommand = new ButtonCommand(OnNextStep,"Next");

            PreviousCommand = new ButtonCommand(OnPreviousStep, "Skip");
            SelectedItem = _guideConfig.CurrentStep;
            Finished = true;
        }

        /// <summary>
        /// Runs when the config reports the guide finished, and picks up whatever step the config
        /// now holds as current.
        /// </summary>
        private void OnGuideFinished(object sender, EventArgs e)
        {
            Finished = true;
            SelectedItem = _guideConfig.CurrentStep;

        }

        /// <summary>
        /// The guide moves forward even when adding the demo terminal fails, because the exception
        /// is swallowed and the step change runs after the try.
        /// </summary>
        private async void OnNextStep(object obj)
        {
            if (SelectedItem.StepType == StepType.InpuTerminalInfoGuide ||
                SelectedItem.StepType == StepType.ScanQrGuide)
            {
                if (!_demoAdded)
                {
                    try
                    {
                        // IsBusy is true only while the call is awaited; the finally clears it on
                        // success and on failure.
                        IsBusy = true;
                        await _guideManager.AddDemoTerminal();
                        _demoAdded = true;

                    }
                    catch (Exception)
                    {
                        _demoAdded = false;
                    }
                    finally
                    {

                        IsBusy = false;
                    }
                }
            }
            _guideConfig.GotoNextStep();
            SelectedItem = _guideConfig.CurrentStep;
        }
        /// <summary>
        /// Moves back with no extra work; GotoPreviousStep alone decides which step becomes
        /// current.
        /// </summary>
        private void OnPreviousStep(object obj)
        {
            _guideConfig.GotoPreviousStep();
            SelectedItem = _guideConfig.CurrentStep;

        }

        
    }
}
