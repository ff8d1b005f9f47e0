/*
 * Pairs a course detail type with an untyped value that callers read back through GetValue.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseDetailItem
    {
        private readonly object _value;

        public CourseDetailItemType CourseDetailItemType { get; }

        public CourseDetailItem(CourseDetailItemType courseItemType, object value)
        {
            _value = value;
            CourseDetailItemType = courseItemType;
        }

        public T GetValue<T>()
        {
            // A value of another type gives default(T): for example, a boxed int read as long
            // gives 0, because unboxing needs the exact type. A null value also gives default(T).
            return _value is T ? (T)_value : default(T);
        }
    }
}
