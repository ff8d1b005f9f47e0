/*
 * Parses a file token of the form "<storage type>!U$<rest>" into a storage type, a URL and a token
 * id, and logs a warning instead of throwing when the token has the wrong shape. Only Url can
 * change after construction, through UpdateUrl.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Storage
{
    public class FileTokenInfo
    {
        /// <summary>
        /// ServerUploadHelper and ObjectStorageUploader use this same separator to add and strip
        /// the type prefix on object-storage URLs, so the three must stay in step.
        /// </summary>
        public static string[] TokenSplitor = new string[] { "!U$" };
        public StorageType StorageType
        {
            get;
        }

        public string TokenId
        {
            get;
        }

        public string Url { get; private set; }

        public FileTokenInfo(string fileTokenString)
        {
            string[] tokenStrings = fileTokenString?.Split(TokenSplitor, StringSplitOptions.None);
            if (tokenStrings != null && tokenStrings.Length == 2)
            {
                // TryParse also accepts the numeric form "(int)StorageType" that
                // ServerUploadHelper writes; if parsing fails, StorageType keeps its default
                // value.
                if (Enum.TryParse(tokenStrings[0], out StorageType storageType))
                {
                    StorageType = storageType;
                }
                if (StorageType == StorageType.CloudStorage)
                {
                    this.Url = tokenStrings[1];

                    var lastPart = string.Empty;
                    // TokenId is the text before the first '.' in the last '_' segment, so
                    // ".../yyyyMMdd_HH_abc.dat" gives "abc"; with no '_' or no '.', TokenId stays
                    // null.
                    var lastPartList = this.Url.Split('_');
                    var lastPartLength = lastPartList.Length;
                    if (lastPartLength > 1)
                    {
                        lastPart = lastPartList[lastPartLength - 1];
                    }
                    var splitList = lastPart.Split('.');
                    if (splitList.Length > 1)
                    {
                        this.TokenId = splitList[0];
                    }
                }
                else
                {
                    // Any other type needs exactly two non-empty '/' segments, "url/id"; otherwise
                    // Url and TokenId stay null.
                    string[] tokens = tokenStrings[1].Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length == 2)
                    {
                        Url = tokens[0];
                        TokenId = tokens[1];
                    }
                    else
                    {
                        Logger.WriteLineWarn("Invalid file token string " + fileTokenString);
                    }
                }
            }
            else
            {
                Logger.WriteLineWarn("Invalid file token string em " + fileTokenString);
            }

        }

        public void UpdateUrl(string newUrl)
        {
            this.Url = newUrl;
        }
    }
}
