/*
 * Wraps one report path entry for editing. IsDefault and Path write straight into the given
 * ReportPathInfo object and immediately persist the user settings through the system manager;
 * there is no AutoSave switch. OrganizationName is read-only. Only a changed Path raises a
 * property change, and it does so after the save.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	/// <summary>
	/// 报告路径信息ViewModel
	/// </summary>
	public class ReportPathInfoViewModel : ViewModel
	{
		private readonly ReportPathInfo _reportPathInfo;

		#region 构造方法

		public ReportPathInfoViewModel(ReportPathInfo reportPathInfo)
		{
			_reportPathInfo = reportPathInfo;
		}

		#endregion

		#region Public

		public bool IsDefault
		{
			get => _reportPathInfo.IsDefault;
			set
			{
				if (_reportPathInfo.IsDefault != value)
				{
					_reportPathInfo.IsDefault = value;

					SaveValue();
				}
			}
		}

		public string OrganizationName => _reportPathInfo.OrganizationName;

		public string Path
		{
			get => _reportPathInfo.Path;
			set
			{
				if (_reportPathInfo.Path != value)
				{
					_reportPathInfo.Path = value;

					SaveValue();

					OnPropertyChanged(() => Path);
				}
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// 保存选项值
		/// </summary>
		private void SaveValue()
		{
			AppManager.Instance.GetManager<ISystemManager>().SaveUserSetting();
		}

		#endregion
	}
}
