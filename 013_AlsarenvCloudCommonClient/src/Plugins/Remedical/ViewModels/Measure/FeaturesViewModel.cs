/*
 * Coordinates the image tool bar. Comment, measure and evaluate modes are mutually exclusive
 * flags, and IsShowProgress is off while commenting or measuring. The comment and measure commands
 * pause playback, end any open comment, and ask ImageCanDrawChecked whether the image can be drawn
 * on before switching mode. Save pauses playback, saves the drawn image through the draw manager
 * and resumes. The child MeasureViewModel reports exit and save requests through events, and both
 * children are disposed with this object.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public class FeaturesViewModel : ViewModel
    {
        /// <summary>
        /// GetDrawableStatus raises this with a null sender; handlers set CanDrawable on the args
        /// to allow or refuse drawing.
        /// </summary>
        public event EventHandler<DrawableEventArgs> ImageCanDrawChecked;

        private readonly IDrawManager _drawManager;
        private readonly IUIManager _uiManager;
        private PlayImageViewModel _playImageViewModel;
        private bool _isInComment;
        private bool _isInMeasure;
        private bool _isInEvaluate;
        private bool _isShowProgress;

        public bool IsInComment
        {
            get { return _isInComment; }
            set
            {
                if (_isInComment == value)
                {
                    return;
                }
                _isInComment = value;
                OnPropertyChanged(nameof(IsInComment));
            }
        }

        public bool IsInMeasure
        {
            get { return _isInMeasure; }
            set
            {
                if (_isInMeasure == value)
                {
                    return;
                }
                _isInMeasure = value;
                OnPropertyChanged(nameof(IsInMeasure));
            }
        }

        public bool IsInEvaluate
        {
            get { return _isInEvaluate; }
            set
            {
                if (_isInEvaluate == value)
                {
                    return;
                }
                _isInEvaluate = value;
                OnPropertyChanged(nameof(IsInEvaluate));
            }
        }

        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set
            {
                if (_isShowProgress == value)
                {
                    return;
                }
                _isShowProgress = value;
                OnPropertyChanged(nameof(IsShowProgress));
            }
        }

        public ICommand MeasureCommand { get; }
        public ICommand SaveCommand { get; }
        public ICommand EvaluateCommand { get; }
        public ICommand WriteCommentCommand { get; }
        public MeasureViewModel MeasureViewModel { get; }
        public CommentsViewModel CommentsViewModel { get; }



        public FeaturesViewModel(PlayImageViewModel playViewModel)
        {
            _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            WriteCommentCommand = new RelayCommand(OnExecuteComment);
            MeasureCommand = new RelayCommand(OnExecuteMeasure);
            SaveCommand = new RelayCommand(OnExecuteSave);
            EvaluateCommand = new RelayCommand(OnExecuteEvaluate);

            MeasureViewModel = new MeasureViewModel();
            MeasureViewModel.ExitMeasure += OnExitMeasure;
            MeasureViewModel.SaveSelected += OnSaveSelected;

            CommentsViewModel = new CommentsViewModel();
            _playImageViewModel = playViewModel;

            // Progress starts visible because no tool mode is active yet.
            IsShowProgress = true;

        }

        private void OnSaveSelected(object sender, EventArgs e)
        {
            OnExecuteSave();
        }

        public void ClearMeasures()
        {
            _drawManager?.Clear();
        }

        private void OnExitMeasure(object sender, EventArgs e)
        {
            // Measure mode ends from the child view model, and progress is shown again.
            IsInMeasure = false;
            IsShowProgress = true;
        }

        private void OnExecuteSave()
        {
            // Nothing is saved while PlayIndex is negative.
            if (_playImageViewModel.PlayIndex < 0)
            {
                return;
            }
            _drawManager.ClearCurrentShape<IDrawingShape>();

            // Whether playback was running is read before pausing, so only a save that interrupted
            // playback restarts it.
            bool isPlaying = false;
            if (_playImageViewModel.IsPlaying)
            {
                isPlaying = true;
                Pause();
            }
            _drawManager.SaveDrawedImage();
            if (isPlaying)
            {
                _playImageViewModel.PlayCommand.Execute(null);
            }

        }

        private void OnExecuteComment()
        {
            try
            {
                Pause();
                // The command toggles. A second press leaves comment mode, completes the comment
                // and shows progress again, without the drawable check.
                if (IsInComment)
                {
                    IsInComment = false;
                    CommentsViewModel.CompleteComment();
                    IsShowProgress = true;
                    return;
                }

                // Entering comment mode needs approval from the handlers; when refused, a hint is
                // shown and no state changes.
                if (!GetDrawableStatus())
                {
                    _uiManager.ShowHintMessage("DoNotSupportCommentKind");
                    return;
                }

                // Text is refreshed before SetCommentState, which here flips IsInComment from
                // false to true.
                CommentsViewModel.RefreshText();
                SetCommentState();
            }
            catch
            {
                // Solve the problem for not stopping the screen when it click on a button during the preview.
            }
        }

        private void OnExecuteMeasure()
        {
            Pause();
            // An open comment is completed even if the drawable check below then refuses
            // measuring.
            if (IsInComment)
            {
                IsInComment = false;
                CommentsViewModel.CompleteComment();
            }

            if (!GetDrawableStatus())
            {
                _uiManager.ShowHintMessage("DoNotSupportMeasureKind");
                return;
            }
            SetMeasureState(true);
            MeasureViewModel.OnMeasure();
        }

        /// <summary>
        /// The result is CanDrawable after all handlers have run; with no handlers, it is the
        /// initial value of the args.
        /// </summary>
        private bool GetDrawableStatus()
        {
            DrawableEventArgs e = new DrawableEventArgs();
            ImageCanDrawChecked?.Invoke(null, e);
            if (!e.CanDrawable)
            {
                return false;
            }
            return true;
        }

        private void OnExecuteEvaluate()
        {
            SetEvaluateState(true);
        }

        /// <summary>
        /// Toggles comment mode and sets progress visibility to the opposite; entering comment mode
        /// clears the other two modes.
        /// </summary>
        private void SetCommentState()
        {
            IsInComment = !IsInComment;
            IsShowProgress = !IsInComment;
            if (IsInComment)
            {
                IsInMeasure = false;
                IsInEvaluate = false;
            }
        }

        private void SetMeasureState(bool state)
        {
            // After this call, progress is shown exactly when measuring is off; turning measuring
            // on clears comment and evaluate modes.
            IsInMeasure = state;
            IsShowProgress = !state;

            if (state)
            {
                IsInComment = false;
                IsInEvaluate = false;
            }
        }

        /// <summary>
        /// Unlike the other mode setters, this one leaves IsShowProgress as it is.
        /// </summary>
        private void SetEvaluateState(bool state)
        {
            IsInEvaluate = state;
            if (state)
            {
                IsInComment = false;
                IsInMeasure = false;
            }
        }

        private void Pause()
        {
            _playImageViewModel.PauseCommand.Execute(null);
        }

        protected override void DoDispose()
        {
            // Handlers are removed before the children are disposed.
            MeasureViewModel.ExitMeasure -= OnExitMeasure;
            MeasureViewModel.SaveSelected -= OnSaveSelected;
            CommentsViewModel.Dispose();
            MeasureViewModel.Dispose();
            base.DoDispose();
        }
    }
}
