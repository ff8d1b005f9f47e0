/*
 * Internal class with one manager field and an empty constructor; it defines no behavior of its
 * own.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    class NewAddVideoViewModel
    {
        private IvCloudClientManager _vCloudClientManager;

        public NewAddVideoViewModel()
        {
        }
    }
}
