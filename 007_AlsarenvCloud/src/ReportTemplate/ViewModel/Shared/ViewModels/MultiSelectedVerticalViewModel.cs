/*
 * Binds a vertically laid out multi-select element to the editor. The element's item strings
 * become ItemViewModel objects, and ticking or unticking any of them rebuilds a semicolon-joined
 * SelectedValues string; when an element value was supplied, the selected names are also written
 * back into it. The constructor first reconciles a supplied string-list value with the items,
 * dropping stored values that match no item and pre-selecting the rest. Only then does it
 * subscribe to the items, so reconciliation does not trigger write-backs. Changes to Items go
 * through the undo manager, IsReadOnly is written straight to the element, and DoDispose detaches
 * the item handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class MultiSelectedVerticalViewModel : AbstractTextViewModel<MultiSelectedVertical>, ISelectorViewModel
    {
        public event EventHandler ItemsChanged;

        /// <summary>
        /// The attribute turns off automatic notification; the setter raises it itself only after a
        /// real change and marks the view model changed.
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

        /// <summary>
        /// Held only in this view model, not in the element, and the constructor sets
        /// ShowDisplayStyle to false for this layout.
        /// </summary>
        public SelectorDisplayStyle DisplayStyle { get; set; }

        /// <summary>
        /// Re-raises SelectedValues without recomputing it.
        /// </summary>
        public void UpdateText()
        {
            OnPropertyChanged(() => SelectedValues);
        }

        [PropertyChanged.DoNotNotify]
        public List<string> Items
        {
            get => Element.Items;
            set
            {
                // Compared by reference, so assigning a new list with the same contents still
                // records a change.
                if (Element.Items == value)
                {
                    return;
                }

                IsChanged = true;

                // The operation is created before the assignment and its NewValue comes from a
                // clone taken after it, so the entry spans exactly this change.
                var operation = CreateUpdateElementUndoRedo(Element);
                Element.Items = value;
                operation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(operation);

                OnPropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Built once from the element's items in the constructor; replacing Items later does not
        /// rebuild it.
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

        public MultiSelectedVerticalViewModel(MultiSelectedVertical element, IElementValue elementValue = null) : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;
            ItemViewModels = element.Items.Select(i => new ItemViewModel(i)).ToList();
            if (elementValue is StringListElementValue list)
            {
                // Iterates a copy because RemoveValue changes the list during the loop; e.g. items
                // A, B, C with stored values B and X removes X, selects B and leaves
                // SelectedValues "B".
                var removeValues = list.Value.ToList();
                foreach (var selectedValue in removeValues)
                {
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

                // Set through the field so no notification is raised; it stays null when no
                // string-list value was supplied.
                _selectedValues = string.Join(";", ItemViewModels.Where(i => i.IsSelected).Select(i => i.Name));
            }

            // Subscribed only after the initial selection so the handler does not rewrite the
            // element value during construction.
            foreach (var itemViewModel in ItemViewModels)
            {
                itemViewModel.PropertyChanged += OnItemViewModelPropertyChanged;
            }

            ShowDisplayStyle = false;
        }

        private void OnItemViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                // Rebuilt from every item in item order, so ticking C and then A still yields
                // "A;C".
                var selectedValues = ItemViewModels.Where(o => o.IsSelected).Select(o => o.Name).ToList();
                SelectedValues = string.Join(";", selectedValues);
                if (_elementValue != null)
                {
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
            // True only when a tag or measure tag is set and there is at least one item; null
            // Items give false.
            return (Tag != null || MeasureTag != null) && Items != null && Items.Any();
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            foreach (var itemViewModel in ItemViewModels)
            {
                itemViewModel.PropertyChanged -= OnItemViewModelPropertyChanged;
            }
        }
    }
}
