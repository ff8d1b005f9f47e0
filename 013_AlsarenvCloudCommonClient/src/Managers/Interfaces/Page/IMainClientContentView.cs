using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Page
{
    /// <summary>
    /// A page shown as the main content of the client (a main menu entry's page); showing another
    /// page there first asks its view model whether it can be left.
    /// </summary>
    public interface IMainClientContentView : IPage
    {
    }
}
