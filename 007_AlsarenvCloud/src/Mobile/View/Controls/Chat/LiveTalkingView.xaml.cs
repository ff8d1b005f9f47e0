/*
 * Shows a two-pane video call: frames from the local member go to SmallView and frames from the
 * remote member go to BigView. Touching the pane whose id is in _moveableId swaps which pane fills
 * the grid and which sits inset in one cell. Binding a ChatRoomViewModel wires the frame and mode
 * events, and LiveTalkingMode decides whether either pane is visible. SetRemoteViewOnly puts the
 * panes back in the default layout and can hide the local pane and turn swapping off.
 */
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LiveTalkingView
	{
		private bool _isSwitched;
		/// <summary>
		/// Id of the pane whose touch triggers a swap; an empty string matches no pane, so touches
		/// never swap.
		/// </summary>
		private string _moveableId;
		/// <summary>
		/// Margin of the inset pane, so it stands off the grid edges.
		/// </summary>
		const int Distance = 10;
		public LiveTalkingView()
		{
			InitializeComponent();
			SmallView.IsMoveAble    = true;
			BigView.IsMoveAble 		= false;
			_moveableId             = SmallView.Id.ToString();
			SmallView.Margin		= new Thickness(Distance);
			SmallView.ViewTouched   += OnViewTouch;
			BigView.ViewTouched     += OnViewTouch;
		}

		void OnViewTouch(object sender, string id)
		{
			// Every touch is forwarded to the control, but only a touch on the pane in _moveableId
			// swaps the layout.
			LiveTalkingControl.TouchScreen();
			if (id == _moveableId)
			{
				SwitchControl();
			}
		}

	    public void SetRemoteViewOnly(bool isRemoteOnly)
	    {
		    if(_viewModel ==null)
			    return;
		    
		    if(_viewModel.LiveTalkingMode== LiveTalkingMode.None)
			    return;

			// Clearing the id stops touches from swapping. Otherwise touching SmallView still
			// swaps, even with both IsMoveAble flags off.
			_moveableId=isRemoteOnly?string.Empty:SmallView.Id.ToString();
		    SmallView.IsMoveAble = false;
		    BigView.IsMoveAble   = false;
		    // ResetView(true) is the default layout, with SmallView inset and BigView filling the
		    // grid. _isSwitched is then cleared so the next swap starts from that layout.
		    ResetView(true);
		    _isSwitched=false;
		    SmallView.IsVisible =!isRemoteOnly;
		    LiveTalkingControl.ChangeSwitchButtonVisible(isRemoteOnly);
	    }
		
		ChatRemoteMemberViewModel 	_remoteViewModel;
		ChatLocalMemberViewModel 	_localViewModel;
		ChatRoomViewModel    		_viewModel;

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Handlers on the previous view models are detached first, so an old context no longer
			// pushes frames into this view.
			if (_remoteViewModel != null)
			{
				_remoteViewModel.PreviewImageReceived -= OnRemoteImageReceived;
				_remoteViewModel = null;
			}
			
			if (_localViewModel != null)
			{
				_localViewModel.PreviewImageReceived -= OnLocalImageReceived;
				_localViewModel = null;
			}
			
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged -= OnPropertyChanged;
			}

			_viewModel = BindingContext as ChatRoomViewModel;

			if (!(_viewModel is null))
			{
				// Members are fixed by position: index 1 is the remote member and index 2 is the
				// local member.
				_remoteViewModel = _viewModel.ChatMemberCollection[1] as ChatRemoteMemberViewModel;
				_localViewModel  = _viewModel.ChatMemberCollection[2] as ChatLocalMemberViewModel;

				_remoteViewModel.PreviewImageReceived += OnRemoteImageReceived;
				_localViewModel.PreviewImageReceived += OnLocalImageReceived;
				_viewModel.PropertyChanged += OnPropertyChanged;
			}
		}

		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// nameof gives "LiveTalkingMode", so this matches only changes to that property.
			if (e.PropertyName == nameof(_viewModel.LiveTalkingMode))
			{
				if (_viewModel.LiveTalkingMode == LiveTalkingMode.Video)
				{
					SmallView.IsVisible = true;
					BigView.IsVisible =true;
				}
				else
				{
					SmallView.IsVisible = false;
					BigView.IsVisible =false;
				}
			}
		}

		void OnLocalImageReceived(object sender, VideoFrameData e)
		{
            SmallView.SetCurrentFrame(e);
		}

		void OnRemoteImageReceived(object sender, VideoFrameData e)
		{
			BigView.SetCurrentFrame(e);
		}

		void SwitchControl()
		{
			// The layout is built from the state before the toggle. From the start (false),
			// SmallView fills the grid, BigView goes inset and becomes the swap target. The next
			// swap (true) restores the default layout.
			ResetView(_isSwitched);

			if (_isSwitched)
			{
				BigView.IsMoveAble = false;
				SmallView.IsMoveAble = true;
				_moveableId = SmallView.Id.ToString();
			}
			else
			{
				SmallView.IsMoveAble = false;
				BigView.IsMoveAble = true;
				_moveableId = BigView.Id.ToString();
			}

			_isSwitched = !_isSwitched;
		}

		void ResetView(bool isSwitched)
		{
			SmallView.TranslationX = 0;
			SmallView.TranslationY = 0;
			BigView.TranslationX = 0;
			BigView.TranslationY = 0;

			// The pane that fills both rows and columns is lowered in the child order, so the
			// inset pane draws on top of it.
			if (isSwitched)
			{
				SmallView.SetValue(Grid.ColumnProperty, 1);
				SmallView.SetValue(Grid.RowSpanProperty, 1);
				SmallView.SetValue(Grid.ColumnSpanProperty, 1);
				SmallView.Margin = new Thickness(Distance);
				BigView.SetValue(Grid.ColumnProperty, 0);
				BigView.SetValue(Grid.RowSpanProperty, 2);
				BigView.SetValue(Grid.ColumnSpanProperty, 2);
				BigView.Margin = new Thickness(0);
				LowerChild(BigView);
			}
			else
			{
				SmallView.SetValue(Grid.ColumnProperty, 0);
				SmallView.SetValue(Grid.RowSpanProperty, 2);
				SmallView.SetValue(Grid.ColumnSpanProperty, 2);
				SmallView.Margin = new Thickness(0);
				BigView.SetValue(Grid.ColumnProperty, 1);
				BigView.SetValue(Grid.RowSpanProperty, 1);
				BigView.SetValue(Grid.ColumnSpanProperty, 1);
				BigView.Margin = new Thickness(Distance);
				LowerChild(SmallView);
			}
		}
	}
}
