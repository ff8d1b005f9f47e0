/*
 * An Entry subclass that adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	public class NoBorderEntry : Entry
	{
		public NoBorderEntry()
		{
		}
	}
}
