namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
	/// <summary>
	/// Interface of manager that will do the loading things after show the main page.
	/// </summary>
    public interface ILoadDataAfterShowMainPageManager
    {
        /// <summary>
        /// This member will do the loading after showing main page.
        /// </summary>
        void LoadDataAfterShowMainPage();
    }
}
