/*
 * Text input view model that adds an editable string Value, kept in sync both ways with an
 * optional IElementValue. Writing Value pushes the string into the element value, and the element
 * value's ValueChanged event writes its current text back into Value. The inequality check in the
 * setter stops that round trip after one pass. A DiagnosticEntry tag switches text wrapping on.
 */
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class InputTextViewModel : AbstractTextViewModel<IInputText>, IInputElementViewModel
    {
        private readonly IElementValue _elementValue;

        private string _value;

        /// <summary>
        /// Read-only state of the template element, recorded for undo on every change; it is
        /// separate from Value.
        /// </summary>
        public bool IsReadOnly
        {
            get => Element.IsReadOnly;
            set
            {
                if (Element.IsReadOnly == value) return;
                IsChanged = true;
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.IsReadOnly = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => IsReadOnly);
            }
        }

        public string Value
        {
            get => _value;
            set
            {
                // Breaks the feedback loop: setting "abc" calls SetValue("abc"); if the value then
                // raises ValueChanged, OnValueChanged reads "abc" back, the strings match and the
                // setter stops.
                if (_value != value)
                {
                    IsChanged = true;
                    _value = value;
                    _elementValue?.SetValue(_value);
                    OnPropertyChanged(() => Value);                   
                }
            }
        }

        public InputTextViewModel(IInputText element, IElementValue elementValue = null) : base(element)
        {
            _elementValue = elementValue;
            IsElementTagRequired = true;
            if (_elementValue != null)
            {
                // A null stored value becomes an empty string, so Value is never null after
                // construction from a value.
                _value = _elementValue.GetValue() == null ? string.Empty : _elementValue.GetValue().ToString();
                _elementValue.ValueChanged += OnValueChanged;
            }
        }

        public IElementValue GetElementValue() { return _elementValue; }

        /// <summary>
        /// Requires a tag or measure tag and a positive LineWidth; LineWidth 0 returns false even
        /// with a tag.
        /// </summary>
        public bool RequiredSettingFinished() { return (Tag != null || MeasureTag != null) && LineWidth > 0; }

        #region protected methods
        protected override void OnElementTagChanged()
        {
            base.OnElementTagChanged();
            // Only turns wrapping on; switching to another tag type leaves TextWrap as it was.
            if (Tag != null && Tag.ElementTagType == ElementTagType.DiagnosticEntry)
            {
                TextWrap = true;
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            if (_elementValue != null) _elementValue.ValueChanged -= OnValueChanged;
        }
        #endregion

        private void OnValueChanged(object sender, EventArgs e) { Value = _elementValue.GetValue() == null ? string.Empty : _elementValue.GetValue().ToString(); }
    }
}
