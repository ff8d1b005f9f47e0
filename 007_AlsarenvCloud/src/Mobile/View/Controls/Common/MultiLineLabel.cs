/*
 * A Label with a bindable integer LineCount, defaulting to 1, which this class stores but never
 * applies to its text.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	public class MultiLineLabel : Label
	{
		public static readonly BindableProperty LineCountProperty = BindableProperty.Create(
			nameof(LineCount),
			typeof(int),
			typeof(MultiLineLabel),
			defaultValue: 1
		);

		public int LineCount
		{
			get { return (int)GetValue(LineCountProperty); }
			set { SetValue(LineCountProperty, value); }
		}

		public MultiLineLabel()
		{
		}
	}


}
