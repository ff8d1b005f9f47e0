/*
 * Rebuilds a one-row grid whenever the binding context becomes a GroupMemberLineViewModel. It
 * gives the grid ColumnNums columns and fills the leading ones with GroupMemberView cells taken
 * from Members. Any other context type leaves the grid as it was.
 */
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GroupMemberLineView:ContentView
	{
		public GroupMemberLineView()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			if(this.BindingContext is GroupMemberLineViewModel model)
			{
				// Clearing first keeps columns and cells from piling up when the context changes
				// again.
				Container.ColumnDefinitions.Clear();
				Container.Children.Clear();
				for (int i = 0; i < model.ColumnNums; i++)
				{
					Container.ColumnDefinitions.Add(new ColumnDefinition());
					// Columns past Members.Count stay empty; for example, ColumnNums 4 with 3
					// members leaves the last column blank.
					if (i < model.Members.Count)
					{
						var item = model.Members[i];
						if (item is GroupMemberViewModel vm)
						{
							var cell = new GroupMemberView()
							{
								BindingContext = vm,
								Command = vm.TappedCommand
							};
							Container.Children.Add(cell, i, 0);
						}
						if (item is GroupMemberButtonViewModel bm)
						{
							var cell = new GroupMemberView()
							{
								BindingContext = bm,
								Command = bm.TappedCommand
							};
							Container.Children.Add(cell, i, 0);
						}
					}
				}
			}
		}
	}
}
