/*
 * Picks the data template for an address list item by its view model type, returning one of three
 * templates set from outside.
 */
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat 
{
    internal class AddressTemplateSelector : DataTemplateSelector
    {
        public DataTemplate UserAddressTemplate { get; set; }
        public DataTemplate GroupAddressTemplate { get; set; }
        public DataTemplate MultiLineUserAddressTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Tested before UserAddressViewModel so a FindUserAddressViewModel gets the multi-line
            // template even if it would also match that later check.
            if (item is FindUserAddressViewModel)
            {
                return MultiLineUserAddressTemplate;
            }
            else if (item is UserAddressViewModel)
            {
                return UserAddressTemplate;
            }
            else if (item is GroupAddressViewModel)
            {
                return GroupAddressTemplate;
            }

            return null;
        }
    }
}
