/*
 * Boolean option for allowing carotid measurement. Turning it on first shows a warning message
 * box, and any change is then applied to the parameter and saved with the user's common settings.
 * Turning it off saves without a warning.
 */
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	internal class AllowCarotidMeasureOptionViewModel : BoolOptionViewModel
	{
		public AllowCarotidMeasureOptionViewModel(BoolParameter parameter)
			: base(parameter)
		{
		}

		protected override void OnValueChanged()
		{
			if (base.Parameter.Value)
			{
				AppManager.Instance.GetManager<IUIManager>().ShowMessageBox("Warning", "CarotidMeasureWarnning", MessageBoxButtonEnum.OK);
			}

			base.OnValueChanged();
			base.Parameter.ChangeParameterValue(base.Parameter);
			AppManager.Instance.GetManager<ISystemManager>().SaveUserCommonSetting();
		}
	}
}
