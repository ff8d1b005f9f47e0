namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tags for display channels and their images.
    /// This block starts at 200001; members after the first count on by one,
    /// so new tags are appended at the end only.
    /// </summary>
    internal enum DisplayTagId
    {
        BasicData = 200001,
        CloseDisplayChannel,
        CreateDisplayChannel,
        CreateDisplayChannelSuccess,
        CreateThridVidDisplayChannelSuccess,
        DataType,
        DisplayChannelId,
        ExtendedData,
        FileToken,
        GetImage,
        GetImageSuccess,
        GetImages,
        GetImagesSuccess,
        Image,
        ImageCount,
        ImageIndex,
        Images,
        Requests,
    }
}
