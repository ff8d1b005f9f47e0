/*
 * Wraps the file name that TokenConvertHelper extracts from a token string, fixed at construction.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Common.Storage;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class FileToken
    {
        public string FileName { get; }

        public FileToken(string fileToken)
        {
            this.FileName = TokenConvertHelper.GetFileTokenValue(fileToken);
        }

        public override string ToString()
        {
            // A null FileName prints as an empty string.
            return this.FileName ?? "";
        }
    }
}
