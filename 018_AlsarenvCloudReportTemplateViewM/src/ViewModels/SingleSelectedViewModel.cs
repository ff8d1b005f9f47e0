/*
 * Presents a single-choice selector: the element's Items become ItemViewModels, and choosing one
 * writes its name into the optional IElementValue. The setters for DisplayStyle and Items mark the
 * model changed and push an undo entry holding clones of the element from before and after the
 * change. When Tag is PatientGender, values are mapped between the two gender word lists and the
 * constants Male and Female. This mapping runs both when the constructor reads the stored value
 * and when a selection is written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class SingleSelectedViewModel : AbstractTextViewModel<ISingleSelected>, ISelectorViewModel
    {
        private readonly IElementValue _elementValue;
        private const string Female = "Female";
        private const string Male = "Male";
        private ItemViewModel _selectedItemViewModel;

        public bool IsReadOnly
        {
            get => Element.IsReadOnly;
            set
            {
                if (Element.IsReadOnly != value)
                {
                    // Unlike DisplayStyle and Items, this change marks the model changed but
                    // records no undo entry.
                    IsChanged = true;
                    Element.IsReadOnly = value;
                    OnPropertyChanged(() => IsReadOnly);
                }
            }
        }

        public bool ShowDisplayStyle { get; set; }

        public SelectorDisplayStyle DisplayStyle
        {
            get => Element.DisplayStyle;
            set
            {
                if (Element.DisplayStyle != value)
                {
                    IsChanged = true;
                    // The undo entry is created before the assignment so it captures the old
                    // state; NewValue is a clone taken after it.
                    var undoOperations = CreateUpdateElementUndoRedo(Element);
                    Element.DisplayStyle = value;
                    undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoOperations);
                    OnPropertyChanged(() => DisplayStyle);
                }
            }
        }

        public List<string> Items
        {
            get => Element.Items;
            set
            {
                // This is a reference comparison: assigning the same list instance does nothing,
                // and editing the list in place records no undo entry.
                if (Element.Items != value)
                {
                    IsChanged = true;
                    var undoOperations = CreateUpdateElementUndoRedo(Element);
                    Element.Items = value;
                    undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoOperations);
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
                    // For PatientGender the item name is translated before it is stored; for
                    // example, outside Chinese mode, selecting an entry of _femaleList stores
                    // "Female". Clearing the selection stores an empty string.
                    if (_selectedItemViewModel != null && ElementTag.PatientGender.Equals(Tag))
                    {
                        var genderValue = TranslateGenderValue(_selectedItemViewModel.Name);
                        _elementValue?.SetValue(genderValue);
                    }
                    else if (_selectedItemViewModel != null)
                        _elementValue?.SetValue(_selectedItemViewModel.Name);
                    else
                        _elementValue?.SetValue(string.Empty);
                    OnPropertyChanged(() => SelectedItemViewModel);
                }
            }
        }

        private readonly IEnumerable<string> _maleList = new List<string>() { "男", "雄", "公", "雄性" };
        private readonly IEnumerable<string> _femaleList = new List<string>() { "女", "雌", "母", "雌性" };

        public SingleSelectedViewModel(ISingleSelected element, IElementValue elementValue = null) : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;
            // Built once from the element's items; assigning Items later does not rebuild this
            // sequence.
            ItemViewModels = element.Items.Select(i => new ItemViewModel(i)).ToList();
            object value = _elementValue?.GetValue();
            if (value != null)
            {
                // Outside Chinese mode, a stored _maleList entry is written back as "Male" but
                // kept as is for matching. A stored "Male" stays "Male" and is mapped to the first
                // _maleList entry in Items for selection.
                if (ElementTag.PatientGender.Equals(Tag))
                {
                    var translatedValue = TranslateGenderValue(value.ToString());
                    _elementValue?.SetValue(translatedValue);
                    value = TranslateGenderValueToSelecteItem(value.ToString());
                }
                if (Items.Cast<object>().Contains(value))
                {
                    // The field is set directly rather than through the property, so the initial
                    // selection writes nothing back and raises no change notification.
                    _selectedItemViewModel = ItemViewModels.FirstOrDefault(i => i.Name == value?.ToString());
                }
            }

            ShowDisplayStyle = true;
        }

        private void DisplayStyle_OnChanged(object sender, EventArgs e)
        {
            DisplayStyle = Element.DisplayStyle;
            OnPropertyChanged(() => DisplayStyle);
        }
        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        /// <summary>
        /// Complete only when at least one of MeasureTag or Tag is set and Items holds at least one
        /// entry.
        /// </summary>
        public bool RequiredSettingFinished()
        {
            if ((MeasureTag == null) && (Tag == null))
                return false;
            if (Items != null)
                return Items.Any();
            return false;
        }

        private string TranslateGenderValue(string value)
        {
            // Outside Chinese mode, words from the two lists become the English constants and any
            // other text passes through unchanged. In Chinese mode the value goes through
            // TranslateHelper.Translate instead.
            if (TranslateHelper.CurrentLanguage != "Chinese")
            {
                if (_maleList.Contains(value))
                    return Male;
                if (_femaleList.Contains(value))
                    return Female;
            }
            else
            {
                return TranslateHelper.Translate(value);
            }
            return value;
        }

        /// <summary>
        /// Reverses the mapping above: "Male" or "Female" becomes the first entry of Items found in
        /// the matching list. If no entry matches, or the value is anything else, it is returned
        /// unchanged.
        /// </summary>
        private string TranslateGenderValueToSelecteItem(string value)
        {
            if (value == Male)
            {
                string item = Items.FirstOrDefault(i => _maleList.Contains(i));
                if (!string.IsNullOrEmpty(item))
                {
                    return item;
                }
            }
            if (value == Female)
            {
                string item = Items.FirstOrDefault(i => _femaleList.Contains(i));
                if (!string.IsNullOrEmpty(item))
                {
                    return item;
                }
            }
            return value;
        }
    }
}
