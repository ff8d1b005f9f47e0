/*
 * Text input view model over IInputText. IsReadOnly writes through to the element with an undo
 * record. Value is held locally, pushed to the optional IElementValue on every change, and
 * refreshed from it when it raises ValueChanged. A null stored value is shown as an empty string.
 */
using System;
using System.Linq.Expressions;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public  class InputTextViewModel : AbstractTextViewModel<IInputText>, IInputElementViewModel
    {
        private readonly IElementValue _elementValue;

        public bool IsReadOnly
        {
            get
            {
                return Element.IsReadOnly;
            }
            set
            {
                if (Element.IsReadOnly != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.IsReadOnly = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => IsReadOnly); 
                }
            }
        }
        private string _value;
        /// <summary>
        /// When OnValueChanged sets this, SetValue is called with the same string. Any re-entrant
        /// assignment of that string then stops at the inequality check, which ends the round trip.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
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
                // A null stored value becomes string.Empty; any other value is converted with
                // ToString.
                _value = _elementValue.GetValue() == null ? string.Empty : _elementValue.GetValue().ToString();
                _elementValue.ValueChanged += OnValueChanged;
            }
        }

        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        /// <summary>
        /// Requires a Tag or MeasureTag and a positive LineWidth. A tagged input with LineWidth 0
        /// is reported as unfinished.
        /// </summary>
        public bool RequiredSettingFinished()
        {
            return (Tag != null || MeasureTag != null) && LineWidth > 0;
        }

        protected override void OnElementTagChanged()
        {
            base.OnElementTagChanged();
            // A Report-type tag forces TextWrap on. Other tags, or a null tag, leave TextWrap as
            // it is and never turn it off.
            if (Tag!=null && Tag.ElementTagType == ElementTagType.Report)
            {
                this.TextWrap = true;
            }
        }
        
        protected override void DoDispose()
        {
            base.DoDispose();
            if (_elementValue != null)
            {
                _elementValue.ValueChanged -= OnValueChanged;
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            Value = _elementValue.GetValue()==null?string.Empty: _elementValue.GetValue().ToString();
        }
    }
}
