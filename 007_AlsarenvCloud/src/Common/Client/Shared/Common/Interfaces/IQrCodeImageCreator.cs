/*
 * Renders text content as a QR code image stream of a given size.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IQrCodeImageCreator
    {
        Stream CreateImage(int width, int height, string content);
    }
}
