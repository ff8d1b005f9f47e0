/*
 * Immutable template descriptor whose Id, Name and Url are all set by the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class TemplateInfo
    {
        public string Id { get; }
        public string Name { get; }
        public string Url { get; }
        public TemplateInfo(string id, string name, string url)
        {
            Id = id;
            Name = name;
            Url = url;
        }
    }
}
