/*
 * Read-only access to settings, extended for user settings with write and delete.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface ISettingHelper
    {
        ISetting Read();
    }

    public interface IUserSettingHelper : ISettingHelper
    {
        void Write(ISetting param);

        void Delete();
    }
}
