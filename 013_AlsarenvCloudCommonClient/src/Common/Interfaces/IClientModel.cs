namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Marks the client-side data models (chat messages, users, list entries).
    /// </summary>
    public interface IClientModel
    {
    }
}
