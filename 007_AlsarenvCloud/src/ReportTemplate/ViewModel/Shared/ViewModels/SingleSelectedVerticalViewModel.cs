/*
 * Binds a vertically laid out single-choice element to the editor. Items become ItemViewModel
 * objects, and SelectedItemViewModel holds the one chosen item, whose name is written to the
 * element value on each change. When the tag is the patient gender tag, names are translated
 * between the item wording and the "Male"/"Female" values. On selection, a male or female term
 * becomes "Male" or "Female" unless the current language is "Chinese". In the constructor, a
 * stored "Male" or "Female" is mapped back to the first item holding a matching term. Items edits
 * go through the undo stack, while IsReadOnly is set directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class SingleSelectedVerticalViewModel : AbstractTextViewModel<SingleSelectedVertical>, ISelectorViewModel
    {
        private readonly IElementValue _elementValue;

        [PropertyChanged.DoNotNotify]
        public bool IsReadOnly
        {
            get => Element.IsReadOnly;
            set
            {
                if (Element.IsReadOnly == value)
                {
                    return;
                }

                IsChanged = true;
                Element.IsReadOnly = value;
                OnPropertyChanged(() => IsReadOnly);
            }
        }

        public bool ShowDisplayStyle { get; set; }

        public SelectorDisplayStyle DisplayStyle { get; set; }

        [PropertyChanged.DoNotNotify]
        public List<string> Items
        {
            get => Element.Items;
            set
            {
                if (Element.Items == value)
                {
                    return;
                }

                IsChanged = true;

                var operation = CreateUpdateElementUndoRedo(Element);
                Element.Items = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);

                OnPropertyChanged(() => Items);
            }
        }

        private const string Female = "Female";
        private const string Male = "Male";
        /// <summary>
        /// Terms for each gender that the translation helpers recognise among item names.
        /// </summary>
        private readonly IEnumerable<string> _maleList = new List<string> { "男", "雄", "公", "雄性" };
        private readonly IEnumerable<string> _femaleList = new List<string> { "女", "雌", "母", "雌性" };

        public IEnumerable<ItemViewModel> ItemViewModels
        {
            get;
            private set;
        }

        private ItemViewModel _selectedItemViewModel;

        public ItemViewModel SelectedItemViewModel
        {
            get => _selectedItemViewModel;
            set
            {
                if (_selectedItemViewModel == value)
                {
                    return;
                }

                _selectedItemViewModel = value;

                // Checked on every change, so the current Tag decides whether translation happens.
                if (ElementTag.PatientGender.Equals(Tag))
                {
                    // A cleared selection becomes an empty string before translation, which
                    // returns it unchanged.
                    var innerGenderValue = TranslateGenderValue(_selectedItemViewModel?.Name ?? string.Empty);
                    _elementValue?.SetValue(innerGenderValue);
                }
                else
                {
                    if (_selectedItemViewModel != null)
                    {
                        _elementValue?.SetValue(_selectedItemViewModel.Name);
                    }
                    else
                    {
                        // Clearing writes an empty string rather than leaving the previous value
                        // in place.
                        _elementValue?.SetValue(string.Empty);
                    }
                }
                OnPropertyChanged(() => SelectedItemViewModel);
            }
        }

        public SingleSelectedVerticalViewModel(SingleSelectedVertical element, IElementValue elementValue = null) : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;
            ItemViewModels = element.Items.Select(i => new ItemViewModel(i)).ToList();
            // Read once; a null element value or a null value leaves nothing selected.
            var value = elementValue?.GetValue();
            if (value != null)
            {
                if (ElementTag.PatientGender.Equals(Tag))
                {
                    // E.g. items "男" and "女" with a stored "Female" gives "女".
                    value = TranslateGenderValueToSelecteItem(value.ToString());
                }
                // Items is viewed as a sequence of objects, and strings still compare by content;
                // a value outside Items selects nothing.
                if (((IEnumerable<object>)Items).Contains(value))
                {
                    // Set through the field so the constructor neither writes the value back nor
                    // notifies.
                    _selectedItemViewModel = ItemViewModels.FirstOrDefault(i => i.Name == value?.ToString());
                }
            }

            ShowDisplayStyle = false;
        }

        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        public bool RequiredSettingFinished()
        {
            // Needs a tag or measure tag plus a non-empty Items list.
            return (Tag != null || MeasureTag != null) && Items != null && Items.Any();
        }

        /// <summary>
        /// 根据本地化语言翻译性别
        /// </summary>
        /// <param name="value">值</param>
        private string TranslateGenderValue(string value)
        {
            // E.g. with English active, "雄" returns "Male"; under "Chinese", or for any other
            // name, the input comes back unchanged.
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

        /// <summary>
        /// 根据本地化语言翻译选择的值
        /// </summary>
        private string TranslateGenderValueToSelecteItem(string value)
        {
            if (value == Male)
            {
                // Picks the first item in Items order that is a male term; if there is none, it
                // falls through and returns "Male" itself.
                var singleSelectItem = Items.FirstOrDefault(i => _maleList.Contains(i));
                if (!string.IsNullOrEmpty(singleSelectItem))
                {
                    return singleSelectItem;
                }
            }

            if (value == Female)
            {
                var singleSelectItem = Items.FirstOrDefault(i => _femaleList.Contains(i));
                if (!string.IsNullOrEmpty(singleSelectItem))
                {
                    return singleSelectItem;
                }
            }
            return value;
        }
    }
}
