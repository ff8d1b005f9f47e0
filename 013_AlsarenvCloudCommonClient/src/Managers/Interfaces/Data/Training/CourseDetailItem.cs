/*
 * Pairs a CourseDetailItemType tag with an untyped value that readers take out through
 * GetValue<T>.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseDetailItem
    {
        private readonly object _value;

        public CourseDetailItemType CourseDetailItemType { get; }

        public CourseDetailItem(CourseDetailItemType courseItemType, object value)
        {
            _value = value;
            this.CourseDetailItemType = courseItemType;
        }

        public T GetValue<T>()
        {
            // A type mismatch or a null value gives default(T) instead of throwing; for example a
            // stored int read as string gives null, and read as long gives 0, since a boxed int is
            // not a long.
            if (_value is T)
            {
                return (T)_value;
            }

            return default(T);
        }
    }
}
