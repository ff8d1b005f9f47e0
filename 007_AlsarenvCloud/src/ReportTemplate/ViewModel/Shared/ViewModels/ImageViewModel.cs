/*
 * Base view model for image elements, exposing stretch mode, width and height bound to the wrapped
 * IImage. Width and Height capture the element's state in an undo operation before changing it,
 * and push the operation only when IsChanging is false. While IsChanging is true, changes are
 * still applied and notified but leave no undo entry.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Collections;
using Alsaren.IUS.Common.Processor;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;


namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public abstract class ImageViewModel<T> : InlineElementViewModel<T>, IImageViewModel where T : class, IImage
    {
        /// <summary>
        /// Size changes smaller than this are ignored, e.g. setting Width from 100 to 100.00005
        /// does nothing.
        /// </summary>
        const double Tolerance = 0.0001;

        public ImageStretch Stretch
        {
            get => Element.Stretch;
            set
            {
                // Stretch does not set IsChanged or record undo, unlike Width and Height.
                if (Element.Stretch == value) return;
                Element.Stretch = value;
                OnPropertyChanged(() => Stretch);
            }
        }

        public double Width
        {
            get => Element.Width;
            set
            {
                if (Math.Abs(Element.Width - value) > Tolerance)
                {
                    IsChanged = true;
                    // The undo operation must be created before the element is mutated so that it
                    // holds the old value; the clone set as NewValue holds the new one.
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

        public double Height
        {
            get => Element.Height;
            set
            {
                if (Math.Abs(Element.Height - value) > Tolerance)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.Height = value;
                    if (!IsChanging)
                    {
                        operation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(operation);
                    }

                    OnPropertyChanged(() => Height);
                }
            }
        }

        protected ImageViewModel(T element) : base(element)
        {
        }
    }
    /// <summary>
    /// Pass-through generic layer for inline elements; its protected constructor means only derived
    /// classes can create it.
    /// </summary>
    public class InlineElementViewModel<T> : ElementViewModel<T>
        where T : class, IInLineElemnt
    {
        protected InlineElementViewModel(T element) : base(element)
        {
        }
    }
}
