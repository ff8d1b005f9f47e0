/*
 * Binds a single-choice selector element to an optional stored value. The constructor builds one
 * item view model per entry of Element.Items and preselects the entry that matches the stored
 * value; each later selection writes the chosen name back through the IElementValue. Elements
 * tagged as patient gender are normalised in both directions: a stored "Male" or "Female" maps to
 * whichever gender term the item list contains, and a chosen term is stored as that English word
 * when the UI language is not Chinese. Display-style and item-list edits are recorded on the undo
 * stack, while selection and read-only changes are not.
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
    // 单选选择器ViewModel
    public class SingleSelectedViewModel : AbstractTextViewModel<ISingleSelected>, ISelectorViewModel, IInputElementViewModel
    {
        /// <summary>
        /// Optional value store for the element; every use is null-conditional, so when none is
        /// supplied a selection only updates the view model.
        /// </summary>
        private readonly IElementValue _elementValue;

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

        public bool ShowDisplayStyle
        {
            get;
            set;
        }

        public SelectorDisplayStyle DisplayStyle
        {
            get => Element.DisplayStyle;
            set
            {
                if (Element.DisplayStyle != value)
                {
                    IsChanged = true;

                    // The undo operation is created before the assignment and completed with a
                    // clone taken after it, so one step brackets the old and new display style.
                    var undoRedoOp = CreateUpdateElementUndoRedo(Element);

                    Element.DisplayStyle = value;
                    undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOp);

                    OnPropertyChanged(() => DisplayStyle);
                }
            }
        }

        public List<string> Items
        {
            get => Element.Items;

            set
            {
                // The check compares list references, so assigning a new list with the same
                // entries still counts as a change and records an undo step.
                if (Element.Items != value)
                {
                    IsChanged = true;

                    var undoRedoOp = CreateUpdateElementUndoRedo(Element);

                    Element.Items = value;
                    undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOp);

                    OnPropertyChanged(() => Items);
                }
            }
        }

        public IEnumerable<ItemViewModel> ItemViewModels
        {
            get;
            private set;
        }

        /// <summary>
        /// Canonical gender values written to the store when the UI language is not Chinese;
        /// TranslateGenderValueToSelecteItem maps them back to an item label.
        /// </summary>
        private const string Female = "Female";
        private const string Male = "Male";

        private ItemViewModel _selectedItemViewModel;

        public ItemViewModel SelectedItemViewModel
        {
            get => _selectedItemViewModel;

            set
            {
                if (_selectedItemViewModel != value)
                {
                    _selectedItemViewModel = value;

                    // A null selection on a gender-tagged element falls through to the else branch
                    // and clears the stored value to an empty string, as it does for any other
                    // tag.
                    if (ElementTag.PatientGender.Equals(Tag) && _selectedItemViewModel != null)
                    {
                        var translatedGender = TranslateGenderValue(_selectedItemViewModel.Name);
                        _elementValue?.SetValue(translatedGender);
                    }
                    else
                    {
                        if (_selectedItemViewModel != null)
                        {
                            _elementValue?.SetValue(_selectedItemViewModel.Name);
                        }
                        else
                        {
                            _elementValue?.SetValue(string.Empty);
                        }
                    }

                    OnPropertyChanged(() => SelectedItemViewModel);
                }
            }
        }

        public SingleSelectedViewModel(ISingleSelected element, IElementValue elementValue = null) : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;

            // Item view models are built once, from the items present at construction.
            ItemViewModels = Element.Items.Select(i => new ItemViewModel(i)).ToList();

            //获取元素之前保存的值
            var currentElementValue = elementValue?.GetValue();
            if (currentElementValue != null)
            {
                // For gender, the stored value is normalised and written back first, then mapped
                // to an item label. For example, with a non-Chinese UI and a stored Chinese male
                // term, "Male" is stored and the first male term found in Items becomes the
                // candidate.
                if (ElementTag.PatientGender.Equals(Tag))
                {
                    //性别进行单独处理
                    var translatedGender = TranslateGenderValue(currentElementValue.ToString());
                    _elementValue?.SetValue(translatedGender);
                    currentElementValue = TranslateGenderValueToSelecteItem(currentElementValue.ToString());
                }

                //如果Items中包含此值，则默认使用此id
                if (((IEnumerable<object>)Items).Contains(currentElementValue))
                {
                    // The backing field is set directly, so construction neither rewrites the
                    // store nor raises a property change; a value not found in Items leaves
                    // nothing selected.
                    _selectedItemViewModel = ItemViewModels.FirstOrDefault(i => i.Name == currentElementValue.ToString());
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
        /// Setup counts as complete when the element has a Tag or a MeasureTag and at least one
        /// item.
        /// </summary>
        public bool RequiredSettingFinished()
        {
            return (Tag != null || MeasureTag != null) && Items != null && Items.Any();
        }

        /// <summary>
        /// Chinese terms recognised as male and female, used by both translation directions.
        /// </summary>
        private readonly IEnumerable<string> _maleList = new List<string> { "男", "雄", "公", "雄性" };
        private readonly IEnumerable<string> _femaleList = new List<string> { "女", "雌", "母", "雌性" };

        /// <summary>
        /// With a non-Chinese UI, a male or female term becomes "Male" or "Female" and any other
        /// value passes through unchanged; with a Chinese UI, the value is handed to
        /// TranslateHelper.Translate instead.
        /// </summary>
        private string TranslateGenderValue(string value)
        {
            if (TranslateHelper.CurrentLanguage != "Chinese")
            {
                if (_maleList.Contains(value))
                {
                    return Male;
                }

                if (_femaleList.Contains(value))
                {
                    return Female;
                }
            }
            else
            {
                return TranslateHelper.Translate(value);
            }

            return value;
        }

        /// <summary>
        /// Reverses the mapping against the actual item list: "Male" becomes the first item that is
        /// a male term and "Female" the first female term. If Items has no such term, or the value
        /// is neither word, it is returned unchanged.
        /// </summary>
        private string TranslateGenderValueToSelecteItem(string value)
        {
            if (value == Male)
            {
                var translated = Items.FirstOrDefault(i => _maleList.Contains(i));
                if (!string.IsNullOrEmpty(translated))
                {
                    return translated;
                }
            }

            if (value == Female)
            {
                var translated = Items.FirstOrDefault(i => _femaleList.Contains(i));
                if (!string.IsNullOrEmpty(translated))
                {
                    return translated;
                }
            }

            return value;
        }
    }
}
