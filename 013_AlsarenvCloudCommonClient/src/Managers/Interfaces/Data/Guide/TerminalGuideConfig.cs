/*
 * Holds the ordered steps of the terminal-entry guide for one login source, plus a cursor over
 * them. For Pc the constructor builds four steps: start, add terminal, input terminal info and
 * finish. For Mobile it builds five: start, add terminal, select add mode, scan QR code and
 * finish. Each StepItem loads its image as it is created. GotoNextStep and GotoPreviousStep move
 * CurrentStep by list index, and stepping past either end raises OnFinished instead of moving off
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Guide
{
    /// <summary>
    /// 终端进入会诊引导
    /// </summary>
    public class TerminalGuideConfig
    {
        #region Members
        /// <summary>
        /// Starts null and stays null for a login source other than Pc or Mobile, because neither
        /// builder runs then.
        /// </summary>
        private StepItem _currentStep;
        private readonly List<StepItem> _steps;

        public event EventHandler OnFinished;

        private void OnFinishedTrigger(object obj, EventArgs args)
        {
            OnFinished?.Invoke(obj, args);
        }

        #endregion

        #region Constructor
        public TerminalGuideConfig(LoginSource source)
        {
            _steps = new List<StepItem>();
            // Any other source leaves _steps empty, so the navigation methods must only be called
            // for Pc or Mobile guides.
            if (LoginSource.Pc == source)
            {
                CreatePcGuideSteps();
            }
            else if (LoginSource.Mobile == source)
            {
                CreateMobileGuideSteps();
            }
        }
        #endregion

        #region Methods
        private void CreatePcGuideSteps()
        {
            var stepItem = new StepItem(StepType.StartGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.AddTerminalGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.InpuTerminalInfoGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.FinishGuide);
            _steps.Add(stepItem);

            // The cursor starts on the first step, StartGuide.
            CurrentStep = _steps.First();
        }

        private void CreateMobileGuideSteps()
        {
            var stepItem = new StepItem(StepType.StartGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.AddTerminalGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.SelectAddModeGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.ScanQrGuide);
            _steps.Add(stepItem);

            stepItem = new StepItem(StepType.FinishGuide);
            _steps.Add(stepItem);

            CurrentStep = _steps.First();
        }

        public void GotoNextStep()
        {
            // Leaving the finish step rewinds the cursor to the first step before OnFinished
            // fires, so a reused guide starts over.
            if (CurrentStep.StepType == StepType.FinishGuide)
            {
                CurrentStep = _steps.First();
                OnFinishedTrigger(this, EventArgs.Empty);
            }
            else
            {
                // IndexOf compares by reference against the stored items; for example, on Pc at
                // InpuTerminalInfoGuide (index 2) the cursor moves to index 3, FinishGuide.
                var index = _steps.IndexOf(_currentStep);
                CurrentStep = _steps[index + 1];
            }
        }

        public void GotoPreviousStep()
        {
            if (CurrentStep.StepType == StepType.StartGuide)
            {
                // Going back from the first step only raises OnFinished, and the cursor stays on
                // StartGuide.
                OnFinishedTrigger(this, EventArgs.Empty);
            }
            else
            {
                var index = _steps.IndexOf(_currentStep);
                CurrentStep = _steps[index - 1];
            }
        }
        #endregion

        #region Properties
        public StepItem CurrentStep
        {
            get => _currentStep;
            set
            {
                // A null value or the step already current is ignored, so the cursor can never be
                // set back to null.
                if (value != null && _currentStep != value)
                    _currentStep = value;
            }
        }
        #endregion
    }
}
