/*
 * Presents a vertical single-select element as ItemViewModel options and mirrors the chosen option
 * into an optional element value. The constructor preselects the option matching the stored value,
 * and each later SelectedItemViewModel assignment writes the chosen name, or an empty string when
 * cleared, back to that value. For elements tagged PatientGender the two gender helpers map
 * between the stored "Male"/"Female" codes and the option texts listed in _maleList and
 * _femaleList, so options written in those texts still match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class SingleSelectedVerticalViewModel : AbstractTextViewModel<SingleSelectedVertical>, ISelectorViewModel
    {
        private readonly IElementValue _elementValue;
        private const string Female = "Female";
        private const string Male = "Male";
        /// <summary>
        /// Option texts treated as male or female when the element is tagged PatientGender; they
        /// are compared as exact strings.
        /// </summary>
        private readonly IEnumerable<string> _maleList = new List<string>() {"男", "雄", "公", "雄性"};
        private readonly IEnumerable<string> _femaleList = new List<string>() {"女", "雌", "母", "雌性"};
        private ItemViewModel _selectedItemViewModel;

        public SingleSelectedVerticalViewModel(SingleSelectedVertical element, IElementValue elementValue = null)
            : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;
            ItemViewModels = Element.Items
                .Select(i => new ItemViewModel(i))
                .ToList();

            object value = elementValue?.GetValue();
            if (value != null)
            {
                // For gender-tagged elements a stored "Male" or "Female" is first mapped to the
                // option text it corresponds to.
                if (Tag != null && Tag.Equals(ElementTag.PatientGender))
                {
                    value = TranslateGenderValueToSelecteItem(value.ToString());
                }
                // A stored value that matches no option leaves nothing selected. The field is set
                // directly so that restoring does not write the value back.
                if (Items.Contains(value))
                {
                    _selectedItemViewModel = ItemViewModels.FirstOrDefault(i => i.Name == value?.ToString());
                }
            }
            
            ShowDisplayStyle = false;
        }

        public bool IsReadOnly
        {
            get => Element.IsReadOnly;
            set
            {
                if (Element.IsReadOnly != value)
                {
                    IsChanged = true;
                    Element.IsReadOnly = value;
                    OnPropertyChanged(() => IsReadOnly);
                }
            }
        }
        public bool ShowDisplayStyle { get; set; }
        public SelectorDisplayStyle DisplayStyle { get; set; }

        public List<string> Items
        {
            get => Element.Items;
            set
            {
                // Only a different list instance is recorded; the option view models are built
                // once in the constructor and are not rebuilt here.
                if (Element.Items != value)
                {
                    IsChanged = true;
                    var undo = CreateUpdateElementUndoRedo(Element);
                    Element.Items = value;
                    undo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undo);
                    OnPropertyChanged(() => Items);
                }
            }
        }

        public IEnumerable<ItemViewModel> ItemViewModels { get; private set; }

        public ItemViewModel SelectedItemViewModel
        {
            get => _selectedItemViewModel;
            set
            {
                if (_selectedItemViewModel != value)
                {
                    _selectedItemViewModel = value;
                    // Gender-tagged selections go through TranslateGenderValue, so outside the
                    // "Chinese" language the stored value becomes "Male" or "Female"; clearing the
                    // selection stores an empty string, and with no element value nothing is
                    // stored.
                    if (_selectedItemViewModel != null && Tag != null && Tag.Equals(ElementTag.PatientGender))
                    {
                        var itemValue = TranslateGenderValue(_selectedItemViewModel.Name);
                        _elementValue?.SetValue(itemValue);
                    }
                    else if (_selectedItemViewModel != null)
                    {
                        _elementValue?.SetValue(_selectedItemViewModel.Name);
                    }
                    else
                    {
                        _elementValue?.SetValue(string.Empty);
                    }
                    OnPropertyChanged(() => SelectedItemViewModel);
                }
            }
        }

        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        public bool RequiredSettingFinished()
        {
            // Complete only when a Tag or MeasureTag is set and Items has at least one entry.
            if (Tag != null || MeasureTag != null)
            {
                if (Items != null)
                {
                    return Items.Any();
                }
            }

            return false;
        }

        private string TranslateGenderValue(string value)
        {
            // An option text found in neither list, or any text while the language is "Chinese",
            // is returned unchanged.
            if (_maleList.Contains(value) && TranslateHelper.CurrentLanguage != "Chinese")
            {
                return Male;
            }

            if (_femaleList.Contains(value) && TranslateHelper.CurrentLanguage != "Chinese")
            {
                return Female;
            }
            return value;
        }

        private string TranslateGenderValueToSelecteItem(string value)
        {
            if (value == Male)
            {
                // Picks the first option present in _maleList; if the options contain none, "Male"
                // is returned as is and selects nothing unless an option is literally "Male".
                var selecteItem = Items.FirstOrDefault(i => _maleList.Contains(i));
                if (!string.IsNullOrEmpty(selecteItem))
                {
                    return selecteItem;
                }
            }

            if (value == Female)
            {
                var selecteItem = Items.FirstOrDefault(i => _femaleList.Contains(i));
                if (!string.IsNullOrEmpty(selecteItem))
                {
                    return selecteItem;
                }
            }
            return value;
        }
    }
}
