/*
 * Integer point used for contour and lesion positions.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public class VcloudPoint
    {
        public int X { get; set; }
        public int Y { get; set; }

        public VcloudPoint() { }

        public VcloudPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
