using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// A settings file read or written by the setting helpers (Setting.conf, UserCommonSetting.conf); a file record,
    /// kept by LocalDataManager's SettingStorage.
    /// </summary>
    public interface ISetting : IFileStorage
    {
    }
}
