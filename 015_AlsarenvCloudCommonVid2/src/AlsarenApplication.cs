/*
 * Holds one application's id, original id, name, category and user-defined flag as read-only
 * values, and converts them to and from a byte array. ToBytes writes the four strings and then the
 * flag through AlsarenStreamWriter. FromBytes reads them back with AlsarenStreamReader in exactly
 * the same order, so any change to one method must be made to the other as well.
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

        public AlsarenApplication(string applicationId, string applicationOriginalId, string applicationName, string applicationCategoryName,bool isUserDefined)
        {
            ApplicationId = applicationId;
            ApplicationOriginalId = applicationOriginalId;
            ApplicationName = applicationName;
            ApplicationCategoryName = applicationCategoryName;
            IsUserDefined = isUserDefined;
        }

        public byte[] ToBytes()
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                var writer = new AlsarenStreamWriter(ms);
                writer.WriteString(ApplicationId);
                writer.WriteString(ApplicationOriginalId);
                writer.WriteString(ApplicationName);
                writer.WriteString(ApplicationCategoryName);
                writer.WriteBool(IsUserDefined);
                // ToArray copies everything written so far, which is the four strings followed by
                // the flag.
                bytes = ms.ToArray();
            }

            return bytes;
        }

        public static AlsarenApplication FromBytes(byte[] bytes)
        {
            AlsarenApplication application;
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var reader = new AlsarenStreamReader(ms);
                var applicationId = reader.ReadString();
                var applicationOriginalId = reader.ReadString();
                var applicationName = reader.ReadString();
                var applicationCategoryName = reader.ReadString();
                // The flag is read last, matching ToBytes; any bytes after it are never read.
                var isUserDefined = reader.ReadBool();
                application = new AlsarenApplication(applicationId, applicationOriginalId, applicationName,
                    applicationCategoryName,isUserDefined);
            }

            return application;
        }
    }
}
