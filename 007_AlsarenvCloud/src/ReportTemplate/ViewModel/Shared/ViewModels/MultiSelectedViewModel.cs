/*
 * Connects a multi-select element to the editor by turning its item strings into ItemViewModel
 * objects. Their IsSelected changes are collected into a semicolon-joined SelectedValues string
 * and, if an element value was given, pushed into it as text values. On construction a supplied
 * string-list value is matched against the items: entries without a matching item are removed from
 * that value, and matching ones pre-select their item. Only after that are the item handlers
 * attached. Items and DisplayStyle edits are recorded on the undo stack before notifying, while
 * IsReadOnly is set on the element without an undo entry. Here the display style lives on the
 * element and ShowDisplayStyle is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class MultiSelectedViewModel : AbstractTextViewModel<MultiSelected>, ISelectorViewModel
    {
        public event EventHandler ItemsChanged;

        /// <summary>
        /// The attribute suppresses automatic notification; notification and IsChanged happen only
        /// when the value differs.
        /// </summary>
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

        public SelectorDisplayStyle DisplayStyle
        {
            get => Element.DisplayStyle;
            set
            {
                if (Element.DisplayStyle == value)
                {
                    return;
                }

                IsChanged = true;

                // Created before the element is changed and completed with a clone taken
                // afterwards, so the undo entry covers exactly this change.
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.DisplayStyle = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);
                OnPropertyChanged(() => DisplayStyle);
            }
        }

        public void UpdateText()
        {
            OnPropertyChanged(() => SelectedValues);
        }

        /// <summary>
        /// Automatic notification is suppressed here; the setter raises Items itself.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        public List<string> Items
        {
            get => Element.Items;
            set
            {
                // Reference comparison: a different list instance with equal contents still counts
                // as a change.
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

        /// <summary>
        /// Created once in the constructor from element.Items and not rebuilt when Items is
        /// replaced.
        /// </summary>
        public IEnumerable<ItemViewModel> ItemViewModels { get; private set; }

        private string _selectedValues;
        public string SelectedValues
        {
            get => _selectedValues;
            private set
            {
                _selectedValues = value;
                OnPropertyChanged(() => SelectedValues);
            }
        }

        private readonly IElementValue _elementValue;

        public MultiSelectedViewModel(MultiSelected element, IElementValue elementValue = null) : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;
            ItemViewModels = element.Items.Select(i => new ItemViewModel(i)).ToList();
            if (elementValue is StringListElementValue list)
            {
                // Copied first because RemoveValue alters the list being examined; with items A, B
                // and stored values A and Z, Z is dropped and A is selected.
                var removeValues = list.Value.ToList();
                foreach (var selectedValue in removeValues)
                {
                    // Matches by exact name; with duplicate item names only the first is selected.
                    var item = ItemViewModels.FirstOrDefault(i => i.Name == selectedValue.Value);
                    if (item == null)
                    {
                        list.RemoveValue(selectedValue);
                    }
                    else
                    {
                        item.IsSelected = true;
                    }
                }

                // Written to the field, so no notification; left null when the value is not a
                // string list.
                _selectedValues = string.Join(";", ItemViewModels.Where(i => i.IsSelected).Select(i => i.Name));
            }

            // Attached after pre-selection so construction does not call SetValue.
            foreach (var itemViewModel in ItemViewModels)
            {
                itemViewModel.PropertyChanged += OnItemViewModelPropertyChanged;
            }

            ShowDisplayStyle = true;
        }

        private void DisplayStyle_OnChanged(object sender, EventArgs e)
        {
            DisplayStyle = Element.DisplayStyle;
            OnPropertyChanged(() => DisplayStyle);
        }

        private void OnItemViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                // Recomputed from all items rather than from the sender, in item order; e.g.
                // ticking B then A among items A, B, C gives "A;B".
                var selectedValues = ItemViewModels.Where(o => o.IsSelected).Select(o => o.Name).ToList();
                SelectedValues = string.Join(";", selectedValues);
                if (_elementValue != null)
                {
                    // Each name becomes a TextElementValue; an empty selection passes an empty
                    // sequence.
                    var values = selectedValues.Select(v => new TextElementValue(v));
                    _elementValue.SetValue(values);
                }
            }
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

        protected override void DoDispose()
        {
            base.DoDispose();

            // Detaches from the same item instances created in the constructor.
            foreach (var itemViewModel in ItemViewModels)
            {
                itemViewModel.PropertyChanged -= OnItemViewModelPropertyChanged;
            }
        }
    }
}
