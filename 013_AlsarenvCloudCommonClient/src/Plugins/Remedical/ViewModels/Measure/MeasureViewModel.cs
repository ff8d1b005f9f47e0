using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    /// <summary>
    /// The measure buttons of the image display (FeaturesViewModel's, shown in Mobile's
    /// MeasureButtonsView): a straight line or a traced area is drawn through its DrawingViewModel, which lists the
    /// measures (MeasureInfosView); undo / clear remove measure shapes; save asks the owner to save the drawn frame;
    /// exit leaves measuring.
    /// </summary>
    public class MeasureViewModel : ImageBaseViewModel<IDrawingShape>
    {
        private bool _isLineSelected;
        private bool _isAreaSelected;
        private bool _isMeasuring;

        public MeasureViewModel()
        {
            DrawLineCommand = new ButtonCommand(o => Select(typeof(StraightLine)), "Line");
            DrawAreaCommand = new ButtonCommand(o => Select(typeof(TraceArea)), "Area");
            UndoCommand = new ButtonCommand(o => DrawManager.Undo<IDrawingShape>(), "Undo");
            ClearCommand = new ButtonCommand(o => DrawManager.UndoAll<IDrawingShape>(), "Clear");
            SaveCommand = new ButtonCommand(o => SaveSelected?.Invoke(this, EventArgs.Empty), "Save");
            ExitCommand = new ButtonCommand(o => Exit(), "Exit");
        }

        /// <summary>The measures drawn on the image, and the next one of a kind once one is finished.</summary>
        public ImageDrawingViewModel DrawingViewModel { get; } = new ImageDrawingViewModel();

        /// <summary>The user leaves measuring.</summary>
        public event EventHandler ExitMeasure;

        /// <summary>The user asks to save the measured frame.</summary>
        public event EventHandler SaveSelected;

        public ButtonCommand DrawLineCommand { get; }
        public ButtonCommand DrawAreaCommand { get; }
        public ButtonCommand UndoCommand { get; }
        public ButtonCommand ClearCommand { get; }
        public ButtonCommand SaveCommand { get; }
        public ButtonCommand ExitCommand { get; }

        public bool IsLineSelected
        {
            get => _isLineSelected;
            set { if (_isLineSelected != value) { _isLineSelected = value; OnPropertyChanged(() => IsLineSelected); } }
        }

        public bool IsAreaSelected
        {
            get => _isAreaSelected;
            set { if (_isAreaSelected != value) { _isAreaSelected = value; OnPropertyChanged(() => IsAreaSelected); } }
        }

        public bool IsMeasuring
        {
            get => _isMeasuring;
            set { if (_isMeasuring != value) { _isMeasuring = value; OnPropertyChanged(() => IsMeasuring); } }
        }

        /// <summary>Measuring starts: a straight line is the first tool.</summary>
        public void OnMeasure()
        {
            IsMeasuring = true;
            Select(typeof(StraightLine));
        }

        private void Select(Type shapeType)
        {
            IsLineSelected = shapeType == typeof(StraightLine);
            IsAreaSelected = shapeType == typeof(TraceArea);
            StartNewDrawingShape(shapeType);
        }

        protected override void CreateShape(Type type)
        {
            DrawingViewModel.StartNewDrawingShape(type);
        }

        private void Exit()
        {
            DrawManager.ClearCurrentShape<IDrawingShape>();
            IsLineSelected = false;
            IsAreaSelected = false;
            IsMeasuring = false;
            ExitMeasure?.Invoke(this, EventArgs.Empty);
        }

        protected override void DoDispose()
        {
            DrawingViewModel.Dispose();
            base.DoDispose();
        }
    }
}
