/*
 * Pairs a XAML-compiled page, whose constructor only loads its markup, with a read-only holder
 * that binds a group member view to its icon bytes.
 */
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteGroupMemberPage : PrimaryContentPage
    {
        public DeleteGroupMemberPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }

    public class MemberImage
    {
        public GroupMemberView MemberView { get; }
        public byte[] Icon { get; }

        /// <summary>
        /// Stores both arguments as given; nulls are not checked.
        /// </summary>
        public MemberImage(GroupMemberView memberView, byte[] icon)
        {
            MemberView = memberView;
            Icon = icon;
        }
    }
}
