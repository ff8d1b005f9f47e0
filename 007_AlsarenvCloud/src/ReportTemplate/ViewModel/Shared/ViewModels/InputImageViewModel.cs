/*
 * View model for a single input image, combining element settings (comment, border, background)
 * with the image bytes held by an optional FileImageValue. Source mirrors the value's ImageBuffer
 * as a byte array; it is loaded in the constructor and refreshed in OnValueChanged when the value
 * raises ValueChanged. RemoveImageCommand clears the value's id, buffer and text, and DoDispose
 * removes the ValueChanged subscription.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class InputImageViewModel : ImageViewModel<InputImage>, IInputElementViewModel
    {
        /// <summary>
        /// Null when the view model is built without a value; RemoveImageCommand then does nothing.
        /// </summary>
        private readonly FileImageValue _elementValue;
        private byte[] _source;

        public string Comment
        {
            get => Element.Comment;
            set
            {
                if (Element.Comment != value)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.Comment = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// Holds image bytes only and never writes back to the element or the value, and records no
        /// undo entry.
        /// </summary>
        public byte[] Source
        {
            get => _source;
            set
            {
                // Compares array references, so a fresh array from GetBytes notifies even when the
                // contents are the same.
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
            get => Element.HasBorder;
            set
            {
                if (Element.HasBorder == value) return;
                IsChanged = true;
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.HasBorder = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => HasBorder);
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

        public bool IsReadOnly { get; set; }
        public ButtonCommand RemoveImageCommand { get; }

        public InputImageViewModel(InputImage element, FileImageValue elementValue = null) : base(element)
        {
            RemoveImageCommand = new ButtonCommand(OnRemoveImage);
            IsElementTagRequired = true;
            _elementValue = elementValue;
            if (_elementValue != null)
            {
                // Assigns the field directly, so loading the initial image neither sets IsChanged
                // nor raises PropertyChanged.
                _source = _elementValue.ImageBuffer?.GetBytes();
                _elementValue.ValueChanged += OnValueChanged;
            }
        }

        /// <summary>
        /// Unlike the image list, no size or column setting is required, only a tag or a measure
        /// tag.
        /// </summary>
        public bool RequiredSettingFinished() { return Tag != null || MeasureTag != null; }

        public IElementValue GetElementValue() { return _elementValue; }

        protected override void DoDispose()
        {
            base.DoDispose();
            if (_elementValue != null) _elementValue.ValueChanged -= OnValueChanged;
        }

        /// <summary>
        /// Clears the id, buffer and text on the value; Source is refreshed only if those changes
        /// make the value raise ValueChanged.
        /// </summary>
        private void OnRemoveImage(object obj)
        {
            if (_elementValue == null) return;
            _elementValue.ExamDataId = string.Empty;
            _elementValue.ImageBuffer = null;
            _elementValue.Value = string.Empty;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // Goes through the Source setter, so an image update from the value sets IsChanged and
            // notifies the view.
            Source = _elementValue.ImageBuffer?.GetBytes();
        }
    }
}
