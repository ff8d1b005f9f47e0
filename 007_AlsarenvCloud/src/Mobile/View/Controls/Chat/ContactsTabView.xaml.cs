/*
 * Builds the contacts tab and groups its address list: the constructor loads the XAML, then
 * registers a group descriptor whose key comes from CustomSelector and whose group order comes
 * from CustomGroupComparer.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Resources;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Rg.Plugins.Popup.Services;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactsTabView : ContentView
    {


        public ContactsTabView()
        {
            // This must run first, because AddressListView is created by the XAML load.
            InitializeComponent();

            AddressListView.DataSource.GroupDescriptors.Add(new GroupDescriptor()
            {
              
                PropertyName = "DisplayName",
                KeySelector = CustomSelector,
                Comparer = new CustomGroupComparer(),
            });


        }

        //Groups contacts by the first letter of their pinyin name
        public object CustomSelector(object obj)
        {
            var detail = obj as Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.UserAddressViewModel;
            if (detail != null)
            {
                if (!String.IsNullOrWhiteSpace(detail.DisplayPinYinName))
                {
                    // The key is a char, so "zhang" yields 'Z'.
                    return detail.DisplayPinYinName.ToUpper()[0];
                }
            }
            // Items that are not UserAddressViewModel, and names that are blank or whitespace, all
            // share the string key "#".
            return "#";
        }

    }
}
