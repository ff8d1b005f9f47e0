namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Whether a new client version may be skipped or must be installed.
    /// </summary>
    public enum UpgradeTypeEnum
    {
        Optional,
        Force,
        // The name the Android head uses.
        Forced = Force,
    }
}
