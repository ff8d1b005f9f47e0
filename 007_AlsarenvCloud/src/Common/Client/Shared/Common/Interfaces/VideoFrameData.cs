/*
 * Holds one video frame as a width, a height and the byte array passed in; the array reference is
 * stored as given, so its bytes can still change.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
   public class VideoFrameData
   {
      public int Width { get; }

      public int Height { get; }

      public byte[] Data { get; }

      public VideoFrameData(int width, int height, byte[] data)
      {
         this.Width = width;
         this.Height = height;
         this.Data = data;
      }
   }
}
