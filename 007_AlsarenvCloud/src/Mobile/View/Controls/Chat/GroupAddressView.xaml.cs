/*
 * A tabbed contact-group view whose code-behind only loads its compiled XAML layout in the
 * constructor, leaving layout to the markup and behavior to the TabbedView base.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    /// <summary>
    /// 通讯录群组View
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupAddressView : TabbedView
    {
        /// <summary>
        /// 初始化通讯录群组View
        /// </summary>
        public GroupAddressView()
        {
            InitializeComponent();
        }
    }
}
