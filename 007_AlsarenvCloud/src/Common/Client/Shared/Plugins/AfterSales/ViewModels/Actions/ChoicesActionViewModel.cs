/*
 * Fallback action for any values map the factory does not match. The map's keys become the list of
 * choices, and picking one sends that key's mapped value as an API call for the parent's path,
 * unless a call is still processing.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    /// <summary>
    /// The general view model for a values map
    /// </summary>
    public class ChoicesActionViewModel : ActionViewModel
    {
        private readonly Dictionary<string, object> _valuesMap;
        private string _selectedItem;

        /// <summary>
        /// Choices items
        /// </summary>
        public List<string> ChoicesItems { get; private set; }

        /// <summary>
        /// Selected item
        /// </summary>
        public string SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    OnSelectedItemChanged();
                }
            }
        }

        public ChoicesActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap) : base(parent, valuesMap)
        {
            _valuesMap = valuesMap;
            ChoicesItems = valuesMap.Keys.ToList();
            // Written to the field so that building the view model does not send an API call.
            _selectedItem = parent.DisplayValue;
        }

        private void OnSelectedItemChanged()
        {
            // While processing, the new selection is stored but nothing is sent.
            if (IsProcessing) return;
            DoProcessAction();
            // The dictionary indexer throws KeyNotFoundException if the selection is not one of
            // the map's keys.
            var value = _valuesMap[_selectedItem];
            TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, value, 1));
        }


        public override void Update()
        {
            base.Update();
            // Writing the field and notifying by hand refreshes the view from the parent's
            // DisplayValue without firing another call.
            _selectedItem = Parent.DisplayValue;
            OnPropertyChanged(()=> SelectedItem);
        }
    }
}
