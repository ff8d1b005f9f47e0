/*
 * Adds stroke color and thickness editing for shape elements, each change going to the element
 * with an undo record. The constructor is protected, so only subclasses for concrete shapes create
 * it.
 */
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class ShapeViewModel<T> : InlineElementViewModel<T> where T : class, IShape
    {
        private const double Tolerance = 0.0001d;
        public RTColor Stroke
        {
            get => Element.Stroke;
            set
            {
                // Equals decides whether the color differs; an equal color adds no undo step.
                if (!Element.Stroke.Equals(value))
                {
                    var undo = CreateUpdateElementUndoRedo(Element);
                    Element.Stroke = value;
                    undo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undo);
                    OnPropertyChanged(() => Stroke);
                }
            }
        }
        public double Thickness
        {
            get => Element.Thickness;
            set
            {
                // Thickness changes under 0.0001 are ignored, so 1.0 to 1.00005 adds nothing to
                // the undo stack.
                if (Math.Abs(Element.Thickness - value) > Tolerance)
                {
                    var undo = CreateUpdateElementUndoRedo(Element);
                    Element.Thickness = value;
                    undo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undo);
                    OnPropertyChanged(() => Thickness);
                }
            }
        }

        protected ShapeViewModel(T element) : base(element)
        {
        }
    }
}
