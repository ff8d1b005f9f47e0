/*
 * Gives a Grid the same tap handling as TabbedView, so its children can be laid out in rows and
 * columns: a tap raises Tapped, then runs Command if it accepts CommandParameter. The logic sits
 * in the constructor's lambda, so subclasses cannot change it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A grid that raises Tapped and runs Command with CommandParameter when tapped.
    /// </summary>
    public class TapGrid : Grid
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGrid));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGrid));

        public event EventHandler Tapped;

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public TapGrid()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                Tapped?.Invoke(this, EventArgs.Empty);
                // With a null Command the comparison yields null rather than true, so nothing
                // runs; Tapped has still fired.
                if (Command?.CanExecute(CommandParameter) == true)
                    Command.Execute(CommandParameter);
            };
            GestureRecognizers.Add(tap);
        }
    }
}
