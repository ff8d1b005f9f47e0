/*
 * Holds the identity fields of an application entry and converts them to and from a flat byte
 * block, which AlsarenProbe embeds as a length-prefixed section. ToBytes and FromBytes must handle
 * the fields in the same order: four strings, each written as a byte count followed by UTF-16
 * text, and then a one-byte flag.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenApplication
    {
        public string ApplicationId { get; }

        public string ApplicationOriginalId { get; }

        public string ApplicationName { get; }

        public string ApplicationCategoryName { get; }

        public bool IsUserDefined { get; }

        public AlsarenApplication(string applicationId,
            string applicationOriginalId,
            string applicationName,
            string applicationCategoryName,
            bool isUserDefined)
        {
            ApplicationId = applicationId;
            ApplicationOriginalId = applicationOriginalId;
            ApplicationName = applicationName;
            ApplicationCategoryName = applicationCategoryName;
            IsUserDefined = isUserDefined;
        }

        /// <summary>
        /// Serializes into a MemoryStream and copies the result out with ToArray before the stream
        /// is disposed, so the caller owns the returned array.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(stream);
                writer.WriteString(ApplicationId);
                writer.WriteString(ApplicationOriginalId);
                writer.WriteString(ApplicationName);
                writer.WriteString(ApplicationCategoryName);
                writer.WriteBool(IsUserDefined);
                bytes = stream.ToArray();
            }

            return bytes;
        }

        /// <summary>
        /// Reads the fields back in exactly the order ToBytes wrote them; reordering either method
        /// breaks every stored probe block that contains an application.
        /// </summary>
        public static AlsarenApplication FromBytes(byte[] bytes)
        {
            AlsarenApplication application;
            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                var reader = new AlsarenStreamReader(stream);
                var applicationId = reader.ReadString();
                var applicationOriginalId = reader.ReadString();
                var applicationName = reader.ReadString();
                var applicationCategoryName = reader.ReadString();
                var isUserDefined = reader.ReadBool();
                application = new AlsarenApplication(applicationId,
                    applicationOriginalId,
                    applicationName,
                    applicationCategoryName,
                    isUserDefined);
            }

            return application;
        }
    }
}
