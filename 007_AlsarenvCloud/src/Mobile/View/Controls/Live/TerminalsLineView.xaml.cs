/*
 * Rebuilds a one-row grid from a TerminalsLineViewModel whenever the binding context changes,
 * giving it ColumnNums equal-width columns and filling the leading ones with TerminalColumnCell
 * views bound to the line's terminals.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Live
{
    using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalsLineView : ContentView
    {
        public TerminalsLineView()
        {
            this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (this.BindingContext is TerminalsLineViewModel terminalsLine)
            {
                // Clearing first keeps a rebind from stacking new columns and cells onto those of
                // the previous context.
                this.Container.ColumnDefinitions.Clear();
                this.Container.Children.Clear();
                for (int i = 0; i < terminalsLine.ColumnNums; i++)
                {
                    this.Container.ColumnDefinitions.Add(new ColumnDefinition());
                    // With ColumnNums 4 and 3 terminals, the last column stays empty; terminals
                    // beyond ColumnNums get no cell.
                    if (i < terminalsLine.Terminals.Count)
                    {
                        var cell = new TerminalColumnCell
                        {
                            BindingContext = terminalsLine.Terminals[i]
                        };
                        this.Container.Children.Add(cell, i, 0);
                    }
                }
            }
        }
    }
}
