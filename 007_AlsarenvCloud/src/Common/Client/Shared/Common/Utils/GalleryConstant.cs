/*
 * Holds two gallery constants: a selection cap of three and a lookup key.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Utils
{
    internal class GalleryConstant
    {
        public const int MaxSelectLimitCout = 3;

        public const string MaxPickedImagesLimit = "MaxPickedImagesLimit";
    }
}
