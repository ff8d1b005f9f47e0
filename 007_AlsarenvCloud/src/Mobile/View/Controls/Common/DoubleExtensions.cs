namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// The value kept within [min, max].
        /// </summary>
        public static double Clamp(this double value, double min, double max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}
