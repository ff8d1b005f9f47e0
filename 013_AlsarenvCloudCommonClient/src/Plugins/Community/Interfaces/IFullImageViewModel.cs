namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Full-size image view of an image message; IsLoading reports whether the image is still
    /// loading.
    /// </summary>
    public interface IFullImageViewModel
    {
        /// <summary>
        /// 展示图
        /// </summary>
        byte[] DisplayImage { get; }

        /// <summary>
        /// 是否正在加载
        /// </summary>
        bool IsLoading { get; }
    }
}
