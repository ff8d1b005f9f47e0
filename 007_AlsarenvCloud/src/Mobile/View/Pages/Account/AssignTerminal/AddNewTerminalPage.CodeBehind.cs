/*
 * Page code behind for adding a terminal that switches the soft keyboard to AdjustResize while the
 * page is shown and back to Default once it disappears. It also forwards two input events to the
 * bound AddNewTerminalViewModel. When the entry loses focus, its SearchCommand runs, and focusing
 * TerminalUniqueIdTextBox resets its TerminalUniquedIdNotExist flag.
 */
#pragma warning disable 1591
namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal {
	
	
	public partial class AddNewTerminalPage : global::Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage {
		
		/// <summary>
		/// Obtained once from AppManager in the constructor and used only for the keyboard mode.
		/// </summary>
		private readonly Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager _platformManager;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::Alsaren.vCloud.Mobile.View.Controls.Common.NoBorderEntry TerminalUniqueIdTextBox;
		
		public AddNewTerminalPage() {
			this._platformManager = global::Alsaren.vCloud.Common.Client.Managers.AppManager.Instance.GetManager<global::Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>();
			this.InitializeComponent();
		}
		
		protected override void OnAppearing() {
			// The mode is set before the base appearing logic and reset after the base
			// disappearing logic.
			this._platformManager.KeyboardHelper.SetInputMode(global::Alsaren.vCloud.Common.Client.Common.Interfaces.SoftInputMode.AdjustResize);
			base.OnAppearing();
		}
		
		protected override void OnDisappearing() {
			base.OnDisappearing();
			this._platformManager.KeyboardHelper.SetInputMode(global::Alsaren.vCloud.Common.Client.Common.Interfaces.SoftInputMode.Default);
		}
		
		private void PrimaryEntryWithButton_OnEntryUnFocused(object sender, global::System.EventArgs e) {
			// If BindingContext is null or another type, the cast gives null and nothing runs.
			global::Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal.AddNewTerminalViewModel viewModel = this.BindingContext as global::Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal.AddNewTerminalViewModel;
			if ((viewModel != null)) {
				viewModel.SearchCommand.Execute(null);
			}
		}
		
		private void TerminalUniqueIdTextBox_OnFocused(object sender, global::Xamarin.Forms.FocusEventArgs e) {
			// The flag is cleared on every focus, whatever text the box holds.
			global::Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal.AddNewTerminalViewModel viewModel = this.BindingContext as global::Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal.AddNewTerminalViewModel;
			if ((viewModel != null)) {
				viewModel.TerminalUniquedIdNotExist = false;
			}
		}
	}
}
