namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    /// <summary>
    /// The user cleared the whiteboard.
    /// </summary>
    public class ClearInteractiveBoardData : BoardInteractionInfo
    {
    }
}
