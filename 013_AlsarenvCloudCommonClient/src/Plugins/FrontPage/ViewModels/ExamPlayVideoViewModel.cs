/*
 * Holds the video address for a modal playback page. The constructor writes the field directly, so
 * no change notification fires, and later assignments notify only on a change.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public class ExamPlayVideoViewModel : ModalPageViewModel, IExamPlayVideoViewModel
	{
		private string _url;
		public string Url
		{
			get { return _url; }
			set
			{
				if (_url == value)
					return;

				_url = value;
				this.OnPropertyChanged(() => Url);
			}
		}


		public ExamPlayVideoViewModel(string url)
		{
			this._url = url;
		}
	}
}
