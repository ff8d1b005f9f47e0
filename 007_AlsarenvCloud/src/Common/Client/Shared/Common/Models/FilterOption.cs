/*
 * Base for selectable filter entries that wrap a stored data item. Id comes from the item and
 * Description from the subclass. IsSelected starts true and raises SelectedChanged only when its
 * value actually changes.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Models
{
    public abstract class FilterOption<T> : IFilterOption where T : ILocalDbStorage
    {
        public event EventHandler SelectedChanged;

        public bool IsSelected
        {
            set
            {
                // Setting the same value again raises nothing, so handlers such as the filter's
                // organization handler run once per real change.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnSelectedChanged();
                }
            }
            get { return _isSelected; }
        }

        public string Id => Data.Id;

        protected T Data;

        public abstract string Description { get; }

        private bool _isSelected = true;

        protected FilterOption(T data)
        {
            Data = data;
        }

        private void OnSelectedChanged()
        {
            SelectedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
