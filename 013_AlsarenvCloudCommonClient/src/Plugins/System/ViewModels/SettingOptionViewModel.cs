/*
 * Generic base for the option view models. It holds the parameter, labels the option with the
 * parameter's name, starts with AutoSave on, and decides which settings store a save goes to.
 * Subclasses override SetToSavedValue to revert; the base version does nothing.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	/// <summary>
	/// 配置选项ViewModel
	/// </summary>
	public abstract class SettingOptionViewModel<T> : ViewModel, ISettingOptionViewModel
	where T: IParameter
	{
		/// <summary>
		/// 参数类
		/// </summary>
		protected T Parameter;

		#region 构造方法

		protected SettingOptionViewModel(T parameter)
		{
			AutoSave = true;
			Parameter = parameter;
			// The null-conditional leaves Description null for a null parameter instead of
			// throwing here.
			Description = parameter?.Name;
		}

		#endregion

		#region ISettingOptionViewModel 成员

		/// <summary>
		/// 是否模型改变的时候自动保存
		/// </summary>
		public bool AutoSave { get; set; }

		/// <summary>
		/// 保存选项值
		/// </summary>
		public void SaveValue()
		{
			ISystemManager systemManager = AppManager.Instance.GetManager<ISystemManager>();

			// DeviceInfo, UserCommonSetting and SystemDeviceInfo sections go to the common
			// settings and are then marked as saved. StartupAutoRun also goes to the common
			// settings but is not marked, and everything else goes to the per-user settings.
			if (Parameter.Section == "DeviceInfo" || Parameter.Section== "UserCommonSetting"  || Parameter.Section == "SystemDeviceInfo")
			{
				systemManager.SaveUserCommonSetting();

				Parameter.ChangeSavedValue();
			}
			else if (Parameter.Name == "StartupAutoRun")
			{
				systemManager.SaveUserCommonSetting();
			}
			else
			{
				systemManager.SaveUserSetting();
			}
		}

		/// <summary>
		/// 刷新ViewModel的值为已保存过的参数值
		/// </summary>
		public virtual void SetToSavedValue()
		{			
		}

		/// <summary>
		/// 更新已保存值为现在的值
		/// </summary>
		public void UpdateSavedValue()
		{
			Parameter.ChangeSavedValue();
		}

		#endregion
	}
}
