/*
 * A list view that always allows rows of differing height and carries two bindable integer column
 * counts, one for phones and one for tablets, each defaulting to 1; this class only stores them.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	public class LineListView : PrimaryListView
	{
		public static readonly BindableProperty PhoneColumnsProperty = BindableProperty.Create(
			nameof(PhoneColumns),
			typeof(int),
			typeof(LineListView), defaultValue: 1
		);

		public int TabletColumns
		{
			get { return (int)GetValue(TabletColumnsProperty); }
			set { SetValue(TabletColumnsProperty, value); }
		}

		public int PhoneColumns
		{
			get { return (int)GetValue(PhoneColumnsProperty); }
			set { SetValue(PhoneColumnsProperty, value); }
		}

		public LineListView()
		{
			// Each row sizes to its own content instead of sharing one fixed RowHeight.
			HasUnevenRows = true;
		}

		public static readonly BindableProperty TabletColumnsProperty = BindableProperty.Create(
			nameof(TabletColumns),
			typeof(int),
			typeof(LineListView), defaultValue: 1
		);
	}

}
