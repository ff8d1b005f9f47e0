/*
 * A Xamarin.Forms view that holds a page address and a referer as bindable properties and raises
 * events when a page starts and finishes loading, through public methods that other code calls.
 */
using System;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	public class PaymentWebView : Xamarin.Forms.View
	{
		public event EventHandler<string> PageFinished;
		public event EventHandler<string> PageStarted;
		
		/// <summary>
		/// Two-way binding, so a value written to Url also flows back to the bound source.
		/// </summary>
		public static readonly BindableProperty UrlProperty =
			BindableProperty.Create("Url", typeof(string), typeof(PaymentWebView), string.Empty,
				BindingMode.TwoWay);

		public string Url
		{
			get => (string)GetValue(UrlProperty);
			set => SetValue(UrlProperty, value);
		}

		/// <summary>
		/// Unlike Url, the referer starts with a non-empty default.
		/// </summary>
		public static readonly BindableProperty RefererProperty =
			BindableProperty.Create("Referer", typeof(string), typeof(PaymentWebView),
				"http://www.shop.example", BindingMode.TwoWay);

		public string Referer
		{
			get => (string)GetValue(RefererProperty);
			set => SetValue(RefererProperty, value);
		}

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		public void OnPageFinished(string url)
		{
			PageFinished?.Invoke(this, url);
		}

		public void OnPageStarted(string url)
		{
			PageStarted?.Invoke(this, url);
		}
	}
}
