/*
 * Keeps each term view model's IsSelected flag in step with a Syncfusion list's selection: the
 * view starts with an empty selection, and each selection change sets added items true and removed
 * items false.
 */
using System.Linq;
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.DiagnoseTerm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermItemView : ContentView
    {
        public TermItemView()
        {
            InitializeComponent();
            // Starts the list with nothing selected; IsSelected on the view models is left
            // unchanged.
            TermItemList.SelectedItems.Clear();
        }

        private void OnSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            if (e.AddedItems.Any())
            {
                foreach (var item in e.AddedItems)
                {
                    // Items of any other type are skipped.
                    if (item is TermItemViewModel term)
                    {
                        term.IsSelected = true;
                    }
                }
            }

            // Removals run after additions, so an item in both lists ends up deselected.
            if (e.RemovedItems.Any())
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item is TermItemViewModel term)
                    {
                        term.IsSelected = false;
                    }
                }
            }
        }
    }
}
