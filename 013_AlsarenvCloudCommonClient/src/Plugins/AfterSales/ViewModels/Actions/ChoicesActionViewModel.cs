/*
 * Offers every key of the values map as a choice. Picking a different key starts the base busy
 * countdown and sends that key's value to the API with count 1. A pick made while the countdown
 * runs is stored but not sent.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class ChoicesActionViewModel : ActionViewModel
    {
        private readonly Dictionary<string, object> _valuesMap;

        private string _selectedItem;

        public List<string> ChoicesItems { get; private set; }

        public string SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    OnSelectedItemChanged();
                }
            }
        }

        public ChoicesActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap)
            : base(parent, valuesMap)
        {
            _valuesMap = valuesMap;
            ChoicesItems = _valuesMap.Keys.ToList();
            // The field is set directly here and in Update, so showing the server's value never
            // sends a request.
            _selectedItem = parent.DisplayValue;
        }

        private void OnSelectedItemChanged()
        {
            if (!IsProcessing)
            {
                DoProcessAction();
                object arg = _valuesMap[_selectedItem];
                TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, arg, 1));
            }
        }

        public override void Update()
        {
            base.Update();
            _selectedItem = Parent.DisplayValue;
            // Runs after base.Update has cleared IsProcessing, and the notification makes the view
            // show the re-read value.
            OnPropertyChanged(() => SelectedItem);
        }
    }
}
