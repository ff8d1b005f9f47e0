/*
 * Tags one untyped value with a VideoDetailItemType, and GetValue<T> returns that value only when
 * it is a T.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class VideoDetailItem
    {
        private readonly object _value;

        public VideoDetailItemType VideoDetailItemType { get; }

        public VideoDetailItem(VideoDetailItemType videoItemType, object value)
        {
            _value = value;
            VideoDetailItemType = videoItemType;
        }

        /// <summary>
        /// Example: for a boxed int 5, GetValue&lt;int&gt;() gives 5 but GetValue&lt;long&gt;()
        /// gives 0, since no conversion is tried; a null value gives default(T).
        /// </summary>
        public T GetValue<T>()
        {
            if (_value is T t)
                return t;

            return default(T);
        }
    }
}
