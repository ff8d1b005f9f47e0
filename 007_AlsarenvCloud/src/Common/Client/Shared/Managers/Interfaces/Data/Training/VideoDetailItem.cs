/*
 * Pairs a video detail type with an untyped value that callers read back through GetValue.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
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

        public T GetValue<T>()
        {
            // Returns the value only if it is of type T; null or any other type, such as a boxed
            // int read as double, gives default(T).
            return _value is T ? (T)_value : default(T);
        }
    }
}
