namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	/// <summary>
	/// 系统设置相关的常量
	/// </summary>
	internal class SystemSettingConstant
	{
		/// <summary>
		/// 密码修改字段
		/// </summary>
		public const string AlterPassword = "AlterPassword";

		/// <summary>
		/// 清除缓存的字段
		/// </summary>
		public const string ClearCache = "ClearCache";

		/// <summary>
		/// 更新新版本的字段
		/// </summary>
		public const string UpdateNewVersion = "UpdateNewVersion";

		/// <summary>
		/// 退出操作字段
		/// </summary>
		public const string Quit = "Quit";
	}
}
