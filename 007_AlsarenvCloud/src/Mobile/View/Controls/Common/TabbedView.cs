/*
 * Turns any content view into a tap target: one tap gesture recognizer calls OnTapped, which
 * raises Click first and then runs Command with CommandParameter. Subclasses supply the Content
 * and may override OnTapped.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A content view that reacts to a tap: raises Click and runs Command with CommandParameter.
    /// </summary>
    public class TabbedView : ContentView
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TabbedView));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TabbedView));

        public event EventHandler Click;

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public TabbedView()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnTapped();
            GestureRecognizers.Add(tap);
        }

        protected virtual void OnTapped()
        {
            Click?.Invoke(this, EventArgs.Empty);
            // Click is raised even when the command is absent or refuses; the command runs only
            // when CanExecute returns true for the current parameter.
            if (Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }
    }
}
