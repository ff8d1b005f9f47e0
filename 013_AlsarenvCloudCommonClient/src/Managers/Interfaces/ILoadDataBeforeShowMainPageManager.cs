namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
	/// <summary>
	/// Interface of manager that will do the loading things before show the main page.
	/// </summary>
	public interface ILoadDataBeforeShowMainPageManager
	{
		/// <summary>
		/// This member will do the loading before showing main page.
		/// </summary>
		void LoadDataBeforeShowMainPage();
	}
}
