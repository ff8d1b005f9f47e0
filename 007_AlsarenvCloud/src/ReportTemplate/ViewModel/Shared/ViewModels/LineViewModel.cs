/*
 * View model for a line shape, exposing width and border style bound to the Line element with undo
 * recording. Width ignores changes under 0.0001 and, like the image sizes, pushes undo only when
 * IsChanging is false. BorderStyle pushes an undo entry on every change.
 */
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class LineViewModel : ShapeViewModel<Line>
    {
        private const double Tolerance = 0.0001;

        public double Width
        {
            get => Element.Width;
            set
            {
                if (System.Math.Abs(Element.Width - value) > Tolerance)
                {
                    // The operation is created before the mutation so it captures the old width;
                    // the cloned element after the change becomes NewValue.
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.Width = value;
                    if (!IsChanging)
                    {
                        operation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(operation);
                    }

                    OnPropertyChanged(() => Width);
                }
            }
        }

        public RTBorderStyle BorderStyle
        {
            get => Element.BorderStyle;
            set
            {
                // No tolerance is needed here because border styles compare exactly.
                if (value != Element.BorderStyle)
                {
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.BorderStyle = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => BorderStyle);
                }
            }
        }

        public LineViewModel(Line element) : base(element) { }
    }
}
