/*
 * Holds the URL shown by a modal CRM page; the value is set once in the constructor.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.CRM
{
    public class CrmViewModel : ModalPageViewModel, ICrmViewModel
    {
        private string _crmUrl;

        public string CrmUrl
        {
            get => _crmUrl;
            set
            {
                // Raising the change after storing the value lets a bound view load the new URL.
                _crmUrl = value;
                OnPropertyChanged(() => CrmUrl);
            }
        }

        public CrmViewModel(string url)
        {
            CrmUrl = url;
        }
    }
}
