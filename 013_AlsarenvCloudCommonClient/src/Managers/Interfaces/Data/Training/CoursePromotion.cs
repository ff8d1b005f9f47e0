/*
 * Promotion material for a course: a link, plus a QR code and a poster as raw bytes, all fixed at
 * construction.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CoursePromotion
    {
        public string Link { get; }

        public byte[] QrCode { get; }

        public byte[] Poster { get; }

        public CoursePromotion(string link, byte[] qrCode, byte[] poster)
        {
            this.Link = link;
            this.QrCode = qrCode;
            this.Poster = poster;
        }
    }
}
