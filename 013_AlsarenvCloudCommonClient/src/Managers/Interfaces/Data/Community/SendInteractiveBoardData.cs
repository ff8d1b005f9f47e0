namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    /// <summary>
    /// The user drew on the whiteboard: the drawing as JSON.
    /// </summary>
    public class SendInteractiveBoardData : BoardInteractionInfo
    {
        public string JsonData { get; set; }
    }
}
