/*
 * Holds a rectangle's four edges plus a separate Width and Height, which are stored as given and
 * never computed from the edges. Both constructors take left, right, top, bottom in that order
 * rather than left, top.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;

namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class VcloudRectangle
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public VcloudRectangle() { }

        /// <summary>
        /// Width and Height stay 0 with this overload.
        /// </summary>
        public VcloudRectangle(double left, double right, double top, double bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        /// <summary>
        /// Height comes before width; the converter below passes them in that same order.
        /// </summary>
        public VcloudRectangle(double left, double right, double top, double bottom,double height,double width)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Height = height;
            Width = width;
        }
        public static VcloudRectangle ConvertFromRectangleInfoMessage(RectangleInfoMessage rectangleInfoMessage)
        {
            return new VcloudRectangle(rectangleInfoMessage.Left,
                rectangleInfoMessage.Right,
                rectangleInfoMessage.Top,
                rectangleInfoMessage.Bottom,
                rectangleInfoMessage.Height,
                rectangleInfoMessage.Width);
        }
    }
}
