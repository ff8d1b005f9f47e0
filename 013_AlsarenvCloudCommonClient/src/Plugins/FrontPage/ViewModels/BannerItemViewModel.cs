/*
 * Holds the bindable fields of one front-page banner, copied once from a BannerInfo in the
 * constructor. Each setter compares with the stored value and raises a change notification only on
 * a real change, so repeated equal assignments do not refresh the view. Subclasses decide whether
 * the banner can be clicked through CanClickIn, which starts false.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
	public abstract class BannerItemViewModel: ViewModel
	{
		#region field
		private string _id;
		private OperationType _operationType;
		private  string _name;
		private string _bindingID;
		private byte[] _imageData;
		private bool _canClickIn;

		#endregion

		#region property
		public string Id
		{
			get { return _id; }
			set
			{
				if (_id == value)
					return;

				_id = value;
				this.OnPropertyChanged(() => Id);
			}
		}

		public OperationType OperationType
		{
			get { return _operationType; }
			set
			{
				if (_operationType == value)
					return;

				_operationType = value;
				this.OnPropertyChanged(() => OperationType);
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (_name == value)
					return;

				_name = value;
				this.OnPropertyChanged(() => Name);
			}
		}
		public string BindingID
		{
			get { return _bindingID; }
			set
			{
				if (_bindingID == value)
					return;

				_bindingID = value;
				this.OnPropertyChanged(() => BindingID);
			}
		}
		/// <summary>
		/// Comparison is by array reference, so assigning a new array with the same bytes still
		/// raises a notification.
		/// </summary>
		public byte[] ImageData
		{
			get { return _imageData; }
			set
			{
				if (_imageData == value)
					return;

				_imageData = value;
				this.OnPropertyChanged(() => ImageData);
			}
		}
		public bool CanClickIn
		{
			get { return _canClickIn; }
			set
			{
				if (_canClickIn == value)
					return;

				_canClickIn = value;
				this.OnPropertyChanged(() => CanClickIn);
			}
		}
		/// <summary>
		/// Sort and ShowCommand are plain auto-properties and raise no change notification when
		/// set.
		/// </summary>
		public int Sort { get; set; }
		public ICommand ShowCommand { get; set; }
		#endregion

		public BannerItemViewModel(BannerInfo bannerInfo): base()
		{
			this.Id = bannerInfo.Id;
			this.OperationType = bannerInfo.Type;
			this.Name = bannerInfo.Name;
			this.BindingID = bannerInfo.BindingId;
			// Stays null when the banner carries no Data object.
			this.ImageData = bannerInfo.Data?.ImageDatas;
			this.Sort = bannerInfo.Sort;
		}
	}
}
