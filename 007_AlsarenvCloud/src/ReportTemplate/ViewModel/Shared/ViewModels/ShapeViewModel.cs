/*
 * Base for shape element view models, exposing stroke colour and line thickness. Each real change
 * is recorded as an undo operation that is built before the element is modified and completed
 * after it, then announced.
 */
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class ShapeViewModel<T> : InlineElementViewModel<T> where T : class, IShape
    {
        //相等容差
        private const double Tolerance = 0.0001;

        public RTColor Stroke
        {
            get => Element.Stroke;
            set
            {
                // Compared with Equals, so assigning an equal colour records no undo entry.
                if (Element.Stroke.Equals(value))
                {
                    return;
                }

                var operation = CreateUpdateElementUndoRedo(Element);
                Element.Stroke = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => Stroke);
            }
        }

        public double Thickness
        {
            get => Element.Thickness;
            set
            {
                // Differences under 0.0001 are ignored, so changing 2.0 to 2.00005 records
                // nothing.
                if (Math.Abs(Element.Thickness - value) < Tolerance)
                {
                    return;
                }

                var operation = CreateUpdateElementUndoRedo(Element);
                Element.Thickness = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => Thickness);
            }
        }

        /// <summary>
        /// Protected, so only derived shape view models construct it.
        /// </summary>
        protected ShapeViewModel(T element) : base(element)
        {
        }
    }
}
