using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// A labelled value of a profile page (phone, region, hospital); the key is the label's
    /// translation key.
    /// </summary>
    public class KeyValueItemViewModel : ViewModel
    {
        private string _value;

        public string Key { get; }

        public string Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public KeyValueItemViewModel(string key, string value)
        {
            Key = key;
            _value = value;
        }
    }
}
