/*
 * Presents a multi-select element with an editable display style as ItemViewModel options
 * synchronized with an optional element value. The constructor restores the stored selection and
 * then subscribes to each item, after which any IsSelected change rebuilds the semicolon-joined
 * SelectedValues and pushes the selected names into the element value. Items and DisplayStyle
 * edits go to the element with an undo record; replacing Items also rebuilds and rewires the item
 * view models, and DoDispose unhooks the current ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class MultiSelectedViewModel : AbstractTextViewModel<MultiSelected>, ISelectorViewModel
    {
        private readonly IElementValue _elementValue;
        private string _selectedValues;

        public event EventHandler ItemsChanged;

        public MultiSelectedViewModel(MultiSelected element, IElementValue elementValue = null)
            : base(element)
        {
            IsElementTagRequired = true;
            _elementValue = elementValue;
            ItemViewModels = Element.Items
                .Select(i => new ItemViewModel(i))
                .ToList();

            // Restoring applies only to a StringListElementValue; otherwise nothing is preselected
            // and SelectedValues stays null.
            if (elementValue is StringListElementValue textListElementValue)
            {
                // Loops over a copy since stored entries with no matching item are removed during
                // the loop; stored A and Z against items A, B leave only A, and SelectedValues
                // becomes "A".
                foreach (var selectedValue in textListElementValue.Value.ToList())
                {
                    var selectedItem = ItemViewModels.FirstOrDefault(i => i.Name == selectedValue.Value);
                    if (selectedItem == null)
                    {
                        textListElementValue.RemoveValue(selectedValue);
                        continue;
                    }

                    selectedItem.IsSelected = true;
                }

                _selectedValues = string.Join(";",
                    ItemViewModels.Where(i => i.IsSelected).Select(i => i.Name));
            }

            // Subscribed only after restoring, so the IsSelected assignments above do not echo
            // back into the element value.
            foreach (var itemViewModel in ItemViewModels)
            {
                itemViewModel.PropertyChanged += OnItemViewModelPropertyChanged;
            }

            // Unlike the vertical variant, this selector offers its display style for editing.
            ShowDisplayStyle = true;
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

        public SelectorDisplayStyle DisplayStyle
        {
            get => Element.DisplayStyle;
            set
            {
                // Setting the style it already has adds no undo step and raises no notification.
                if (Element.DisplayStyle != value)
                {
                    IsChanged = true;
                    // The undo record is taken before the change and completed from a clone
                    // afterwards, so it covers the states on either side of this edit.
                    var undo = CreateUpdateElementUndoRedo(Element);
                    Element.DisplayStyle = value;
                    undo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undo);
                    OnPropertyChanged(() => DisplayStyle);
                }
            }
        }

        public void UpdateText()
        {
            OnPropertyChanged(() => SelectedValues);
        }

        public List<string> Items
        {
            get => Element.Items;
            set
            {
                // A reference comparison: reassigning the same list instance after editing it in
                // place is ignored.
                if (Element.Items != value)
                {
                    IsChanged = true;
                    var undo = CreateUpdateElementUndoRedo(Element);
                    Element.Items = value;
                    undo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undo);
                    foreach (var itemViewModel in ItemViewModels)
                    {
                        itemViewModel.PropertyChanged -= OnItemViewModelPropertyChanged;
                    }

                    // A null Items list yields an empty set of item view models, so later loops
                    // over ItemViewModels still run; all new items start unselected.
                    ItemViewModels = Element.Items?.Select(i => new ItemViewModel(i)).ToList()
                        ?? new List<ItemViewModel>();
                    foreach (var itemViewModel in ItemViewModels)
                    {
                        itemViewModel.PropertyChanged += OnItemViewModelPropertyChanged;
                    }

                    // Listeners learn of the rebuilt options through the Items notification and
                    // the ItemsChanged event.
                    OnPropertyChanged(() => Items);
                    ItemsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public IEnumerable<ItemViewModel> ItemViewModels { get; private set; }

        public string SelectedValues
        {
            get => _selectedValues;
            private set
            {
                _selectedValues = value;
                OnPropertyChanged(() => SelectedValues);
            }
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
                // Built from every item in list order, so the joined text does not depend on the
                // order of clicks.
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
            // Complete only when a Tag or MeasureTag is set and Items is a non-empty list.
            if (Tag != null || MeasureTag != null)
            {
                if (Items != null)
                {
                    return Items.Any();
                }
            }

            return false;
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Unhooks the items from the latest Items assignment; earlier ones were already
            // unhooked when they were replaced.
            foreach (var itemViewModel in ItemViewModels)
            {
                itemViewModel.PropertyChanged -= OnItemViewModelPropertyChanged;
            }
        }
    }
}
