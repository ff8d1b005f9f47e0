/*
 * Edits a date/time element in a report template: its display format, real-time, read-only and
 * show flags, and a runtime value. Choosing a format with minutes switches the element into a
 * real-time, read-only state, and the format change together with the flag changes is recorded as
 * a single undo entry, which the _isChanging flag makes possible. The value is held locally and
 * written through to an optional IElementValue. When the element's tag changes, the flags and
 * sometimes the format are reset to suit the chosen tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class DateTimeViewModel : AbstractTextViewModel<IDateTimeElement>, IInputElementViewModel
    {
        private readonly IElementValue _elementValue;
        private DateTime? _value;
        /// <summary>
        /// Set only while DateTimeFormat changes the flags, so IsRealTime and IsReadOnly skip their
        /// own undo entries.
        /// </summary>
        private bool _isChanging;


        public string DateTimeFormat
        {
            get => Element.DateTimeFormat;
            set 
            {
                if (Element.DateTimeFormat != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.DateTimeFormat = value;
                    _isChanging = true;
                    // The case-sensitive "mm" test detects minutes and not months: "yyyy-MM-dd
                    // HH:mm" turns real-time and read-only on, while "yyyy-MM-dd" turns them off.
                    if (!string.IsNullOrEmpty(value) && value.Contains("mm"))
                    {
                        ShowEnabled = false;
                        IsReadOnly = true;
                        IsRealTime = true;
                    }
                    else 
                    {
                        ShowEnabled = true;
                        IsReadOnly = false;
                        IsRealTime = false;
                    }

                    // This snapshot is taken after the flags change, so undoing restores the
                    // format and all three flags in one step.
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => IsReadOnly);
                    OnPropertyChanged(() => IsRealTime);
                    OnPropertyChanged(() => ShowEnabled);
                    OnPropertyChanged(() => DateTimeFormat);
                    _isChanging = false;
                }
            }
        }

        public bool IsRealTime
        {
            get => Element.IsRealTime;
            set 
            {
                if (Element.IsRealTime != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.IsRealTime = value ;
                    // When the format setter is driving this change, its own undo entry already
                    // covers it.
                    if (!_isChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => IsRealTime);
                }
            }
        }

        public DateTime? Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    IsChanged = true;
                    _value = value;
                    // With no IElementValue supplied, the value is only kept in this view-model.
                    _elementValue?.SetValue(_value);
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public bool IsReadOnly
        {
            get => Element.IsReadOnly;
            set
            {
                if (Element.IsReadOnly != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.IsReadOnly = value;
                    if (!_isChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => IsReadOnly);
                }
            }
        }

        /// <summary>
        /// Changes here neither mark the element changed nor add an undo entry.
        /// </summary>
        public bool ShowEnabled {
            get => Element.ShowEnabled;
            set 
            {
                if (Element.ShowEnabled != value) 
                {
                    Element.ShowEnabled = value;
                    OnPropertyChanged(() => ShowEnabled);
                }
            }
        }

        public IEnumerable<string> DateTimeFormats { get; }

        public DateTimeViewModel(IDateTimeElement element, IElementValue elementValue = null) : base(element)
        {
            // Both lists have six entries in the same positions; only the second and third, the
            // month-name styles, depend on the UI language.
            if (Alsaren.IUS.Common.Utilities.TranslateHelper.CurrentLanguage == "Chinese")
            {
                DateTimeFormats = new List<string>()
                {
                    "yyyy-MM-dd HH:mm",
                    "yyyy年M月d日 HH:mm",
                    "yyyy年M月d日",
                    "yyyy-MM-dd",
                    "yyyy/MM/dd",
                    "yyyy.MM.dd"
                };
            }
            else
            {
                DateTimeFormats = new List<string>()
                {
                    "yyyy-MM-dd HH:mm",
                    "MMM dd,yyyy HH:mm",
                    "MMM dd,yyyy",
                    "yyyy-MM-dd",
                    "yyyy/MM/dd",
                    "yyyy.MM.dd"
                };
            }

            IsElementTagRequired = true;
            _elementValue = elementValue;
            if (_elementValue != null)
            {
                // Any other IElementValue type leaves the initial value null.
                if (elementValue is DateTimeElementValue dateTimeValue)
                    _value = dateTimeValue.Value;
            }
        }

        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        public bool RequiredSettingFinished()
        {
            // Needs either kind of tag and a non-empty format; an empty format fails even when a
            // tag is set.
            return (Tag != null || MeasureTag != null) && !string.IsNullOrEmpty(DateTimeFormat);
        }

        protected override void OnElementTagChanged()
        {
            base.OnElementTagChanged();
            // Applies to any tag in DefaultTags except ReportTime, and is false when Element.Tag
            // is null; tags outside DefaultTags fall through to the ReportTime check only.
            if (ElementTag.DefaultTags.Any(a => Element.Tag != null && a.Id.Equals(Element.Tag.Id)) && !Equals(Element.Tag, ElementTag.ReportTime))
            {
                if (!string.IsNullOrEmpty(Element.DateTimeFormat) && Element.DateTimeFormat.Contains("mm")) 
                {
                    // Written straight to the element, bypassing the DateTimeFormat setter, so
                    // this downgrade adds no undo entry and the flags are set by the tag branches
                    // below.
                    Element.DateTimeFormat = "yyyy-MM-dd";
                    ShowEnabled = true;
                    OnPropertyChanged(() => DateTimeFormat);
                }
                if (Equals(Element.Tag, ElementTag.PatientExamDate))
                {
                    // An exam date is shown as fixed, with no real-time update and no edits; these
                    // setters run with _isChanging false, so each change can add its own undo
                    // entry.
                    ShowEnabled = false;
                    IsRealTime = false;
                    IsReadOnly = true;
                }
                else if (Equals(Element.Tag, ElementTag.PatientBirthday))
                {
                    ShowEnabled = true;
                    IsRealTime = false;
                    IsReadOnly = false;
                }
                else 
                {
                    ShowEnabled = true;
                    IsRealTime = true;
                    IsReadOnly = false;
                }
                OnPropertyChanged(() => ShowEnabled);
            }
            // For the report time, the flags follow the current format exactly as the
            // DateTimeFormat setter sets them, but without changing the format itself.
            if (Equals(Element.Tag, ElementTag.ReportTime))
            {
                if (!string.IsNullOrEmpty(DateTimeFormat) && DateTimeFormat.Contains("mm")) 
                {
                    ShowEnabled = false;
                    IsReadOnly = true;
                    IsRealTime = true;
                }
                else 
                {
                    ShowEnabled = true;
                    IsReadOnly = false;
                    IsRealTime = false;
                }
                OnPropertyChanged(() => ShowEnabled);
            }
        }
    }
}
