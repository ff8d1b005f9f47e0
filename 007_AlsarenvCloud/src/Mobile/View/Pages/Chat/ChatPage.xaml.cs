using System;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Buttons;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatPage : TabItemView, IMainTabItem
	{
		bool _isClickSelf;
		bool _isFirstInit;
		bool _isIOS;
		BadgeSetting CustomBadgeSetting;

		Label ChatText;

		public PluginType PluginType => PluginType.MobileCommunity;

		public ChatPage()
		{
			var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			Logger.WriteLineInfo("ChatPage construct begin");
			InitializeComponent();
			Logger.WriteLineInfo("ChatPage construct InitializeComponent");
			SetChatTabViewVisible();
			Logger.WriteLineInfo("ChatPage construct end");
			BindingContextChanged += OnBindingContextChanged;
			var osType = platformManager.OSType;
			_isIOS = osType == OSType.IOS;
			if (osType == OSType.Android)
			{
				_isFirstInit = true;
				HeaderContent = GetHeadContent(BadgeIcon.None);
			}
			else
			{
				ImageSource = ImageResourceHelper.GetImageSource("BlackCommunity", true);
			}
		}

		private Xamarin.Forms.View GetHeadContent(BadgeIcon badgeIcon, bool isSelected = false)
		{
			var grid = new Grid
			{
				RowSpacing = 2,
				Padding = _isFirstInit ? new Thickness(8, 4, 9, 0) : isSelected ? new Thickness(0, 2, 12, 2) : new Thickness(0, 4, 14, 0),
				Margin = _isFirstInit ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 8, 0),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			var badgeView = new SfBadgeView
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(0, 0, 0, 0)
			};
			CustomBadgeSetting = new BadgeSetting
			{
				BadgeType = BadgeType.None,
				BadgeAlignment = BadgeAlignment.End,
				BackgroundColor = Color.FromHex("#FF6565"),
				BadgeIcon = badgeIcon,
				BadgePosition = BadgePosition.BottomLeft
			};
			badgeView.BadgeSettings = CustomBadgeSetting;
			var image = new Image
			{
				Source = ImageResourceHelper.GetImageSource(isSelected ? "BlueCommunity" : "BlackCommunity", true),
				HeightRequest = 30,
				WidthRequest = 30
			};
			_isFirstInit = false;
			image.HorizontalOptions = LayoutOptions.Center;
			image.VerticalOptions = LayoutOptions.Center;
			badgeView.Content = image;
			ChatText = new Label
			{
				Text = TranslateHelper.Translate("Community"),
				FontSize = 12,
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			if (isSelected)
			{
				ChatText.TextColor = Color.FromHex("#7BC3FF");
				ChatText.Margin = new Thickness(0, 2, 2, 0);
			}
			Grid.SetRow(ChatText, 1);
			grid.Children.Add(badgeView);
			grid.Children.Add(ChatText);
			return grid;
		}

		private void OnBindingContextChanged(object sender, EventArgs e)
		{
			var messageManager = AppManager.Instance.GetManager<IMessageManager>();
			var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
			var groupManager = AppManager.Instance.GetManager<IGroupManager>();
			messageManager.NotificationMessagePushed -= OnNotificationMessagePushed;
			contactsManager.ApplyBeFriendReceived -= OnApplyBeFriendReceived;
			groupManager.JoinInGroupReceived -= OnNewMesssageReceived;
			if (BindingContext != null)
			{
				messageManager.NotificationMessagePushed += OnNotificationMessagePushed;
				contactsManager.ApplyBeFriendReceived += OnApplyBeFriendReceived;
				groupManager.JoinInGroupReceived += OnNewMesssageReceived;
			}
		}

		private void OnNewMesssageReceived(object sender, ApplyJoinInGroupEventArgs e)
		{
			ShowUnReadDot();
		}

		private void OnApplyBeFriendReceived(object sender, ApplyBeFriendEventArgs e)
		{
			ShowUnReadDot();
		}

		private void OnNotificationMessagePushed(object sender, NotificationMessageData e)
		{
			ShowUnReadDot();
		}

		private void ShowUnReadDot()
		{
			if (_isClickSelf)
			{
				return;
			}
			var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			platformManager.MainDispatcher.Invoke(new Action(() =>
			{
				if (_isIOS)
				{
					ImageSource = ImageResourceHelper.GetImageSource("UnReadCommunity", true);
				}
				else
				{
					HeaderContent = GetHeadContent(BadgeIcon.Dot);
				}
			}));
		}

		private void OnChatMenuTapped(object sender, EventArgs e)
		{
			FunctionDialog.IsVisible = !FunctionDialog.IsVisible;
		}

		private void OnChatTitleClick(object sender, EventArgs e)
		{
			FunctionDialog.IsVisible = !FunctionDialog.IsVisible;
		}

		private void OnGridTapped(object sender, EventArgs e)
		{
			FunctionDialog.IsVisible = false;
		}

		private void OnContactsTabButtonClicked(object sender, EventArgs e)
		{
			SetContactsTabViewVisible();
		}

		private void OnChatTabButtonClicked(object sender, EventArgs e)
		{
			SetChatTabViewVisible();
		}

		private void SetContactsTabViewVisible()
		{
			ChangeButtonState(ContactsTabButton, true);
			ChangeButtonState(ChatTabButton, false);
			ContactsTabView.IsVisible = true;
			ChatTabView.IsVisible = false;
		}

		private void SetChatTabViewVisible()
		{
			ChangeButtonState(ContactsTabButton, false);
			ChangeButtonState(ChatTabButton, true);
			ChatTabView.IsVisible = true;
			ContactsTabView.IsVisible = false;
		}

		private void OnSancResult(object sender, ScanAccountQrCodeArgs e)
		{
			if (BindingContext is ChatPageViewModel viewModel)
			{
				viewModel.OnScanAccountQrcode(e.AccountId, e.AccountName);
			}
		}

		private void OnTerminalScanResult(object sender, ScanTerminalQrCodeArgs e)
		{
			if (BindingContext is ChatPageViewModel viewModel)
			{
				viewModel.OnScanTerminalQrCode(e.TerminalName);
			}
		}

		public override void ClickTabItem()
		{
			ClickTabItem(true);
			OnGridTapped(this, EventArgs.Empty);
			var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
			base.ClickTabItem();
		}

		public void ClickTabItem(bool isClickSelf)
		{
			_isClickSelf = isClickSelf;
			if (isClickSelf)
			{
				if (_isIOS)
				{
					ImageSource = ImageResourceHelper.GetImageSource("BlueCommunity", true);
				}
				else
				{
					HeaderContent = GetHeadContent(BadgeIcon.None, isClickSelf);
				}
				TitleFontColor = Color.FromHex("#7BC3FF");
			}
			else
			{
				if (_isIOS)
				{
					ImageSource = ImageResourceHelper.GetImageSource("BlackCommunity", true);
				}
				else
				{
					HeaderContent = GetHeadContent(BadgeIcon.None);
				}
				TitleFontColor = Color.Black;
			}
		}

		private void ChangeButtonState(SfButton button, bool isChecked)
		{
			button.IsChecked = isChecked;
			button.TextColor = isChecked ? Color.White : Color.Black;
		}

		public override void LeaveTabItem()
		{
			base.LeaveTabItem();
			ClickTabItem(false);
		}
	}
}
