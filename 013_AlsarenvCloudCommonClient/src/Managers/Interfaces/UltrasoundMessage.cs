/*
 * Status code wrapping an UltrasoundContent that holds a server address, a unique id and a user
 * name.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class UltrasoundMessage
    {
        public int Status { get; set; }

        public UltrasoundContent Content { get; set; }
    }

    public class UltrasoundContent
    {
        public string ServerAddress { get; set; }

        public string UniqueId { get; set; }

        public string UserName { get; set; }
    }

}
