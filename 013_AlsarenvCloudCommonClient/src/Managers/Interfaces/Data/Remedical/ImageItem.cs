namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Remedical
{
    /// <summary>
    /// An image of a record, by its token.
    /// </summary>
    public class ImageItem
    {
        public string Id { get; set; }
        public string Token { get; set; }
    }
}
