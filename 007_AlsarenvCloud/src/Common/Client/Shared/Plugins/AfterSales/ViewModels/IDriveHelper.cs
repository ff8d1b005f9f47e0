/*
 * Returns a list of DriverInfo entries for the given path.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public interface IDriveHelper
    {
        List<DriverInfo> GetDriverInfos(string path);
    }
}
