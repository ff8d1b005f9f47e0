/*
 * Declares a factory that returns an image Stream of a given width and height for a content
 * string.
 */
using System.IO;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IQrCodeImageCreator
    {
        Stream CreateImage(int width, int height, string content);
    }
}
