namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// An image the carotid AI measurement produced, with its kind.
    /// </summary>
    public class CarotidAIImage
    {
        public CarotidAIImageType AIImageType { get; set; }
        public string AIImageToken { get; set; }
    }
}
