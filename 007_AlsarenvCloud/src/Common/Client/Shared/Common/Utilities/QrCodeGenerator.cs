/*
 * Asks the platform manager's QR code creator for a 300 by 300 image of the given content. It then
 * copies the returned stream into a byte array sized to the stream's length.
 */
using System.IO;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class QrCodeGenerator
    {
        public static byte[] GenerateImage(string content)
        {
            var pManager = AppManager.Instance.GetManager<IPlatformManager>();
            Stream stream = pManager.QrCodeImageCreator.CreateImage(300, 300, content);
            var data = new byte[stream.Length];

            stream.Read(data, 0, (int)stream.Length);
            
            return data;
        }
    }
}
