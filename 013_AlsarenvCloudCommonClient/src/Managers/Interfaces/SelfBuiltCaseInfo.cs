/*
 * Describes one self-built case; ImageData is typed object, so its content type is not fixed here.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class SelfBuiltCaseInfo
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string AiType { get; set; }
        public object ImageData { get; set; }
        public bool IsVideo { get; set; }
    }
}
