/*
 * A Grid whose first column can be collapsed to zero width and restored, driven by three bindable
 * booleans. Taps on the tap area or on the retract and expand items set IsRetract, and its change
 * handler swaps which item shows and sets the column width. Taps and retract changes do nothing
 * unless IsCollapsible is true. Turning IsCollapsible off hides both items and restores the
 * column.
 */
using System;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VideoViewContainer : Grid
	{
		#region Binding property
		public bool IsCollapsible
		{
			get { return (bool)GetValue(IsCollapsibleProperty); }
			set { SetValue(IsCollapsibleProperty, value); }
		}

		public bool IsButtonVisible
		{
			get { return (bool)GetValue(IsButtonVisibleProperty); }
			set { SetValue(IsButtonVisibleProperty, value); }
		}

		public bool IsRetract
		{
			get { return (bool)GetValue(IsRetractProperty); }
			set { SetValue(IsRetractProperty, value); }
		}

		/// <summary>
		/// All three properties are TwoWay, so values the handlers write back, such as IsRetract,
		/// reach a bound source.
		/// </summary>
		public static readonly BindableProperty IsButtonVisibleProperty =
			BindableProperty.Create(nameof(IsButtonVisible),
									typeof(bool),
									typeof(VideoViewContainer),
									false,
									BindingMode.TwoWay,
									propertyChanged: IsButtonVisiblePropertyChanged
									);

		public static readonly BindableProperty IsRetractProperty =
			BindableProperty.Create(nameof(IsRetract),
									typeof(bool),
									typeof(VideoViewContainer),
									false,
									BindingMode.TwoWay,
									propertyChanged: OnIsRetractPropertyChanged
									);

		public static readonly BindableProperty IsCollapsibleProperty =
			BindableProperty.Create(nameof(IsCollapsible),
									typeof(bool),
									typeof(VideoViewContainer),
									false,
									BindingMode.TwoWay,
									propertyChanged: OnIsCollapsiblePropertyChanged
									);
		#endregion

		readonly ClickHelper _clickHelper = new ClickHelper();

		public VideoViewContainer()
		{
			InitializeComponent();
			// The tap area and both items start hidden and appear only through the
			// property-changed handlers.
			TapGrid.IsVisible = false;
			ExpandItem.IsVisible = false;
			RetractItem.IsVisible = false;
			RetractItem.Click += OnTapped;
			ExpandItem.Click += OnTapped;
			TapGrid.Tapped += OnTapped;
		}

		#region Event
		private void OnTapped(object sender, EventArgs e)
		{
			if (!IsCollapsible)
				return;
			if (_clickHelper.IsDoubleClick())
				return;
			// The new value comes from which item is showing. If RetractItem is visible, IsRetract
			// becomes true, and the handler then shows ExpandItem and zeroes the column; the next
			// tap reverses this.
			IsRetract = RetractItem.IsVisible;
		}


		static void IsButtonVisiblePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is VideoViewContainer container)
			{
				if (!container.IsCollapsible)
					return;
				bool isVisible = (bool)newvalue;
				container.TapGrid.IsVisible = isVisible;
				// At most one of the two items shows, chosen by IsRetract; both are hidden when
				// isVisible is false.
				container.RetractItem.IsVisible = isVisible && !container.IsRetract;
				container.ExpandItem.IsVisible = isVisible && container.IsRetract;
			}
		}


		static void OnIsRetractPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (bindable is VideoViewContainer container)
			{
				if (!container.IsCollapsible)
					return;
				bool isRetract = (bool)newValue;
				if (isRetract)
				{
					container.RetractItem.IsVisible = false;
					container.ExpandItem.IsVisible = true;
					ColumnDefinition columnDefinition = container.ColumnDefinitions[0];
					// Width 0 hides the first column, and Star below gives it back its share of
					// space.
					columnDefinition.Width = 0;
				}
				else
				{
					container.RetractItem.IsVisible = true;
					container.ExpandItem.IsVisible = false;
					ColumnDefinition columnDefinition = container.ColumnDefinitions[0];
					columnDefinition.Width = GridLength.Star;
				}
			}
		}

		static void OnIsCollapsiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (bindable is VideoViewContainer container)
			{
				bool isCollapsible = (bool)newValue;
				if (isCollapsible)
				{
					container.RetractItem.IsVisible = true;
					container.ExpandItem.IsVisible = false;
				}
				else
				{
					container.RetractItem.IsVisible = false;
					container.ExpandItem.IsVisible = false;
					// IsCollapsible is already false here, so OnIsRetractPropertyChanged returns
					// early; that is why the width is restored on the next line.
					container.IsRetract = false;
					container.ColumnDefinitions[0].Width = GridLength.Star;
				}
			}
		}
		#endregion
	}
}
