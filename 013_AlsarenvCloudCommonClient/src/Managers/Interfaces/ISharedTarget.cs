namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Marks what a message or a terminal video can be shared to: a user or a group address.
    /// </summary>
    public interface ISharedTarget
    {
    }
}
