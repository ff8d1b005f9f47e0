/*
 * Holds two point pairs and their pixel lengths for a lesion; the lengths are plain properties and
 * are not computed from the points.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    /// <summary>
    /// 病灶横向纵向的尺寸信息
    /// </summary>
    public class AILesionSizeInfo
    {
        //横向信息点
        public VcloudPoint HorizontalPoint1 { get; set; }
        public VcloudPoint HorizontalPoint2 { get; set; }
        public int HorizontalLengthInPixel { get; set; }
        //纵向信息点
        public VcloudPoint VerticalPoint1 { get; set; }
        public VcloudPoint VerticalPoint2 { get; set; }
        public int VerticalLengthInPixel { get; set; }
    }
}
