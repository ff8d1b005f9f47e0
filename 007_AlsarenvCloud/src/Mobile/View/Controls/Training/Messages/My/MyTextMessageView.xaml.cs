/*
 * Code-behind for a view that extends MyMessageView and adds no logic; its content comes from
 * compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTextMessageView : MyMessageView
	{
        /// <summary>
        /// constructor
        /// </summary>
        public MyTextMessageView() : base()
        {
            // Runs after the base constructor, so the XAML content loads on top of whatever the
            // base view has set up.
            InitializeComponent();
        }
    }
}
