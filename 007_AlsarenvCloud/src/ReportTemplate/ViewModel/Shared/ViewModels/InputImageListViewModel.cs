/*
 * View model for an image-list input element, exposing layout settings (column count, image size,
 * border, background, gap) that write straight to the element and record undo operations. It
 * optionally wraps an ImageListElementValue, the entered images. When present, the constructor
 * calls the Initialize hook and subscribes to its list changes, and DoDispose unsubscribes. Images
 * is the collection for derived classes to fill; both hooks are empty here.
 * RequiredSettingFinished tells whether a tag and a positive column count are set.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Collections;
using Alsaren.IUS.Common.Processor;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class InputImageListViewModel : BlockViewModel<InputImageList>, IInputElementViewModel
    {
        private const double Tolerance = 0.0001;

        /// <summary>
        /// Null when the view model is built without a value; all value-related work is guarded on
        /// that.
        /// </summary>
        protected ImageListElementValue ElementValue { get; }

        #region public events

        /// <summary>
        /// Raised whenever the element reports a column change, whatever its source.
        /// </summary>
        public event EventHandler OnColumnChanged;
        #endregion

        public int Column
        {
            get => Element.Column;
            set
            {
                // Column, HasImageBorder, TransparentBackground and HasGap push an undo entry on
                // every change, whereas ImageWidth and ImageHeight skip the push while IsChanging
                // is true.
                if (Element.Column == value) return;
                IsChanged = true;
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.Column = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => Column);
            }
        }

        public double ImageWidth
        {
            get => Element.ImageWidth;
            set
            {
                // Uses the same 0.0001 tolerance as the other size properties, so tiny float
                // differences neither mark the view model changed nor record undo.
                if (Math.Abs(Element.ImageWidth - value) > Tolerance)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.ImageWidth = value;
                    if (!IsChanging)
                    {
                        operation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(operation);
                    }

                    OnPropertyChanged(() => ImageWidth);
                }
            }
        }

        public double ImageHeight
        {
            get => Element.ImageHeight;
            set
            {
                if (Math.Abs(Element.ImageHeight - value) > Tolerance)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.ImageHeight = value;
                    if (!IsChanging)
                    {
                        operation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(operation);
                    }

                    OnPropertyChanged(() => ImageHeight);
                }
            }
        }

        /// <summary>
        /// Created empty in the constructor before Initialize runs, so an overriding Initialize can
        /// add items to it.
        /// </summary>
        public ObservableCollection<ImageItemViewModel> Images { get; }

        public bool IsReadOnly { get; set; }

        public bool HasImageBorder
        {
            get => Element.HasImageBorder;
            set
            {
                if (Element.HasImageBorder == value) return;
                IsChanged = true;
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.HasImageBorder = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => HasImageBorder);
            }
        }

        public bool TransparentBackground
        {
            get => Element.TransparentBackground;
            set
            {
                if (Element.TransparentBackground == value) return;
                IsChanged = true;
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.TransparentBackground = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => TransparentBackground);
            }
        }

        public bool HasGap
        {
            get => Element.HasGap;
            set
            {
                if (Element.HasGap == value) return;
                IsChanged = true;
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.HasGap = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => HasGap);
            }
        }

        public InputImageListViewModel(InputImageList element, ImageListElementValue elementValue)
            : base(element)
        {
            // Marks that this input needs an element tag; RequiredSettingFinished checks for Tag
            // or MeasureTag.
            IsElementTagRequired = true;
            ElementValue = elementValue;
            Images = new ObservableCollection<ImageItemViewModel>();
            if (ElementValue != null)
            {
                // Initialize is virtual and runs from this base constructor, so an override
                // executes before any derived constructor body has set its own fields.
                Initialize();
                ElementValue.ListValueChanged += OnImageListValueChanged;
            }
            // This subscription is made whether or not a value was supplied, while the list
            // subscription above needs one.
            element.ColumnChanged += Element_ColumnChanged;
        }

        private void Element_ColumnChanged(object sender, EventArgs e)
        {
            OnColumnChanged?.Invoke(this, EventArgs.Empty);
        }

        public IElementValue GetElementValue()
        {
            return ElementValue;
        }

        public bool RequiredSettingFinished()
        {
            // Requires either tag and at least one column, e.g. a Tag with Column 0 returns false,
            // and MeasureTag with Column 2 returns true.
            return (Tag != null || MeasureTag != null) && Column > 0;
        }

        /// <summary>
        /// Empty hook called when the wrapped value's image list changes; derived classes override
        /// it to resync Images.
        /// </summary>
        protected virtual void OnImageListValueChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
        }

        protected virtual void Initialize()
        {
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Only unsubscribes when a value was supplied, matching the constructor's conditional
            // subscription.
            if (ElementValue != null)
            {
                ElementValue.ListValueChanged -= OnImageListValueChanged;
            }
        }
    }
}
