/*
 * Resource dictionary of theme styles for the card view, loaded from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.Cards
{
    public partial class SfCardViewStyles : ResourceDictionary
    {
        public SfCardViewStyles()
        {
            InitializeComponent();
        }
    }
}
