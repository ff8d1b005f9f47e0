
/*
 * Internal contract for an object holding settable raw image bytes.
 */
namespace Alsaren.vCloud.Common.Vid2
{
    internal interface IImageDataContainer
    {
        byte[] ImageData { get; set; }
    }
}
