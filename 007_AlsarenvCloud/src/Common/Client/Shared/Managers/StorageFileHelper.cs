/*
 * Moves file bytes to and from remote storage through StorageHelper, using the TcpCreator the
 * caller passes in. A path upload reads the whole file into memory and passes the bytes to the
 * byte-array upload, which returns a token. A download uses that token to fetch the bytes.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Common.Storage;


namespace Alsaren.vCloud.Common.Client.Managers
{
    class StorageFileHelper
    {
        public static string Upload(string filePath, TcpCreator tcpCreator)
        {
            using ( var fileStream = File.Open(filePath, FileMode.Open))
            {
                using ( var memoryStream = new MemoryStream() )
                {
                    fileStream.CopyTo(memoryStream);
                    return Upload(memoryStream.ToArray(), tcpCreator);
                }
            }
        }

        public static string Upload(byte[] imageData, TcpCreator tcpCreator)
        {
            // A null array skips storage and returns an empty string instead of a token.
            if (imageData != null)
            {
                return StorageHelper.UploadFile(tcpCreator, imageData);
            }

            return string.Empty;
        }

   

        public static byte[] DownloadFile(string fileToken, TcpCreator tcpCreator)
        {
            // A null or empty token returns a zero-length array without contacting storage.
            if ( !string.IsNullOrEmpty(fileToken) )
            {               
                return StorageHelper.GetFile(tcpCreator, fileToken).GetBytes();
            }

            return new byte[0];                   
        }

    }
}
