/*
 * Holds one user's board contents as a JSON string. Assigning a different value to JsonData raises
 * JsonDataChanged and then PropertyChanged. UpdateLocalData stores a value and raises only
 * PropertyChanged, refreshing bindings without firing JsonDataChanged.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class InteractiveBoardViewModel : ViewModel
    {
        private string _jsonData;

        public string UserId { get; }

        public string JsonData
        {
            get => _jsonData;
            set
            {
                if (_jsonData != value)
                {
                    _jsonData = value;
                    JsonDataChanged?.Invoke(this, _jsonData);
                    OnPropertyChanged(() => JsonData);
                }
            }
        }

        public event EventHandler<string> JsonDataChanged;

        public InteractiveBoardViewModel(string userId, string jsonData)
        {
            UserId = userId;
            // The backing field is set directly, so construction raises neither event.
            _jsonData = jsonData;
        }
        
        public void UpdateLocalData(string value)
        {
            _jsonData = value;
            OnPropertyChanged(() => JsonData);
        }
    }
}
