/*
 * Holds gallery picking constants: a count limit of 3 and a key string.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class GalleryConstant
    {
        public const int MaxSelectLimitCout=3;

        public const string MaxPickedImagesLimit="MaxPickedImagesLimit";
    }
}
