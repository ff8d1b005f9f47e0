/*
 * Edits a date/time input element, exposing its format and the read-only, real-time and
 * show-enabled flags stored on the element, plus a nullable value held locally and copied into an
 * optional IElementValue. Picking a format that contains the minutes pattern "mm" makes the
 * element read-only, real-time and not show-enabled; any other format reverses that. The
 * _isChanging flag folds those cascaded flag changes into the one undo step the format setter
 * pushes. When the element's tag changes, OnElementTagChanged resets format and flags according to
 * the chosen default tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
	public class DateTimeViewModel : AbstractTextViewModel<IDateTimeElement>, IInputElementViewModel
	{
		private readonly IElementValue _elementValue;
		private DateTime? _value;
		/// <summary>
		/// True only inside the DateTimeFormat setter, so IsRealTime and IsReadOnly skip pushing
		/// their own undo steps there.
		/// </summary>
		private bool _isChanging;

		public string DateTimeFormat
		{
			get { return Element.DateTimeFormat; }
			set
			{
				if (Element.DateTimeFormat != value)
				{
					IsChanged = true;
					UndoRedoOperation undoRedoOperation = CreateUpdateElementUndoRedo(Element);
					Element.DateTimeFormat = value;
					_isChanging = true;
					// Contains is case-sensitive: "yyyy-MM-dd HH:mm" has "mm" and becomes
					// read-only and real-time, while "yyyy-MM-dd" has only "MM" and stays
					// editable.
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
					// The snapshot is taken after the cascaded flags are set, so one undo restores
					// format and flags together.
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
			get { return Element.IsRealTime; }
			set
			{
				if (Element.IsRealTime != value)
				{
					IsChanged = true;
					UndoRedoOperation undoRedoOperation = CreateUpdateElementUndoRedo(Element);
					Element.IsRealTime = value;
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
			get { return _value; }
			set
			{
				if (_value != value)
				{
					IsChanged = true;
					_value = value;
					// The value is not part of undo; it is only written through to the element
					// value, if one was given.
					_elementValue?.SetValue(_value);
					OnPropertyChanged(() => Value);
				}
			}
		}

		public bool IsReadOnly
		{
			get { return Element.IsReadOnly; }
			set
			{
				if (Element.IsReadOnly != value)
				{
					IsChanged = true;
					UndoRedoOperation undoRedoOperation = CreateUpdateElementUndoRedo(Element);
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

		public bool ShowEnabled
		{
			get { return Element.ShowEnabled; }
			set
			{
				if (Element.ShowEnabled != value)
				{
					Element.ShowEnabled = value;
					OnPropertyChanged(() => ShowEnabled);
				}
			}
		}

		/// <summary>
		/// Chosen once from the language at construction; a later language change does not refresh
		/// it.
		/// </summary>
		public IEnumerable<string> DateTimeFormats { get; }

		public DateTimeViewModel(IDateTimeElement element, IElementValue elementValue = null) : base(element)
		{
			if (TranslateHelper.CurrentLanguage == "Chinese")
			{
				DateTimeFormats = new List<string>
				{
					"yyyy-MM-dd HH:mm",
					"yyyy年M月d日 HH:mm",
					"yyyy年M月d日",
					"yyyy-MM-dd",
					"yyyy/MM/dd",
					"yyyy.MM.dd",
				};
			}
			else
			{
				DateTimeFormats = new List<string>
				{
					"yyyy-MM-dd HH:mm",
					"MMM dd,yyyy HH:mm",
					"MMM dd,yyyy",
					"yyyy-MM-dd",
					"yyyy/MM/dd",
					"yyyy.MM.dd",
				};
			}

			IsElementTagRequired = true;
			_elementValue = elementValue;
			// Assigned to the field directly so construction neither marks the view model changed
			// nor writes back to the element value; other value kinds leave it null.
			if (_elementValue is DateTimeElementValue dateTimeElementValue)
			{
				_value = dateTimeElementValue.Value;
			}
		}

		public IElementValue GetElementValue()
		{
			return _elementValue;
		}

		public bool RequiredSettingFinished()
		{
			// Setup is complete once a tag or measure tag is set and a format is chosen.
			return (Tag != null || MeasureTag != null) && !string.IsNullOrEmpty(DateTimeFormat);
		}

		protected override void OnElementTagChanged()
		{
			base.OnElementTagChanged();
			// For default tags other than ReportTime, a format with minutes is replaced by
			// "yyyy-MM-dd" directly on the element, bypassing the setter's undo step and flag
			// cascade. _isChanging is false here, so each changed IsRealTime or IsReadOnly pushes
			// its own undo step.
			if (ElementTag.DefaultTags.Any(a =>Element.Tag != null && a.Id.Equals(Element.Tag.Id)) &&
			    !Equals(Element.Tag, ElementTag.ReportTime))
			{
				if (!string.IsNullOrEmpty(Element.DateTimeFormat)&&Element.DateTimeFormat.Contains("mm"))
				{
					Element.DateTimeFormat = "yyyy-MM-dd";
					ShowEnabled = true;
					OnPropertyChanged(() => DateTimeFormat);
				}
				if (Equals(Element.Tag, ElementTag.PatientExamDate))
				{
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

			// ReportTime uses the same minutes rule as the DateTimeFormat setter, applied to the
			// current format.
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
