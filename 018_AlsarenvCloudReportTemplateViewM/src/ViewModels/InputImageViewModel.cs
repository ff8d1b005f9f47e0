/*
 * View model for a single image input. It extends ImageViewModel with comment, border and
 * transparent-background settings, each recorded for undo. It mirrors an optional FileImageValue's
 * buffer into Source: first in the constructor, then on every ValueChanged. RemoveImageCommand
 * raises ImageRemove with the current value and then clears the value's fields. DoDispose detaches
 * the ValueChanged handler.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public  class InputImageViewModel : ImageViewModel<InputImage>, IInputElementViewModel
    {
        private readonly FileImageValue _elementValue;

        /// <summary>
        /// Bytes shown for the image. Null when there is no element value or its buffer is null.
        /// </summary>
        private byte[] _source;

        public string Comment
        {
            get
            {
                return Element.Comment;
            }
            set
            {
                if (Element.Comment != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.Comment = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// False only when the tag name, lower-cased, equals "digitalsignature". A null Tag or Name
        /// yields null, which differs from the string, so the button stays active.
        /// </summary>
        public bool IsRemoveButtonActive => Tag?.Name?.ToLower() != "digitalsignature";

        /// <summary>
        /// Changes only the local bytes and never writes back to the element value. The comparison
        /// is by array reference.
        /// </summary>
        public byte[] Source
        {
            get { return _source; }
            set
            {
                if (_source != value)
                {
                    IsChanged = true;
                    _source = value;
                    OnPropertyChanged(() => Source);
                }
            }
        }

        public bool HasBorder
        {
            get { return Element.HasBorder; }
            set
            {
                if (Element.HasBorder != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.HasBorder = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => HasBorder);
                }
            }
        }

        public bool TransparentBackground
        {
            get { return Element.TransparentBackground; }
            set
            {
                if (Element.TransparentBackground != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.TransparentBackground = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => TransparentBackground);
                }
            }
        }

        /// <summary>
        /// Plain flag with no notification, and it is not stored on the element.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public ButtonCommand RemoveImageCommand { get; }
        /// <summary>
        /// Raised with the boxed value true as sender, not this view model. The argument is the
        /// element value's Value taken before it is cleared.
        /// </summary>
        public event EventHandler<string> ImageRemove;

        public InputImageViewModel(InputImage element, FileImageValue elementValue = null) : base(element)
        {
            RemoveImageCommand = new ButtonCommand(OnRemoveImage, "", null);
            IsElementTagRequired = true;
            _elementValue = elementValue;
            if (_elementValue != null)
            {
                // Assigned to the field rather than through Source, so construction neither sets
                // IsChanged nor raises notification.
                _source = _elementValue.ImageBuffer?.GetBytes();
                _elementValue.ValueChanged += OnValueChanged;
            }
        }

        public bool RequiredSettingFinished()
        {
            return Tag != null || MeasureTag != null;
        }

        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            if (_elementValue != null)
            {
                _elementValue.ValueChanged -= OnValueChanged;
            }
        }

        private void OnRemoveImage(object obj)
        {
            if (_elementValue == null) return;
            // Raised before the fields are cleared, so handlers still receive the old Value.
            // Nothing happens when there is no element value.
            ImageRemove?.Invoke(true, _elementValue.Value);
            _elementValue.ExamDataId = string.Empty;
            _elementValue.ImageBuffer = null;
            _elementValue.Value = string.Empty;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // Becomes null when the value no longer has an image buffer.
            Source = _elementValue.ImageBuffer?.GetBytes();
        }
    }
}
