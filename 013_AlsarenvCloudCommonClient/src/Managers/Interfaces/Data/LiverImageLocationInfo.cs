namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// A liver image and its position.
    /// </summary>
    public class LiverImageLocationInfo : ImageLocationInfo
    {
        public string Position { get; }
        public LiverImageLocationInfo(string position)
        {
            Position = position;
        }
    }
}
