/*
 * Binds a Java video data callback interface with the same shape as the other data callbacks: a
 * ByteBuffer getter that takes an int, plus a void notification.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine
{
	[Register ("com/videoengine/NTVideoDataCallback", "", "Com.Videoengine.INTVideoDataCallbackInvoker")]
	public interface INTVideoDataCallback : global::Android.Runtime.IJavaObject
	{
		[Register ("getVideoByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetGetVideoByteBuffer_IHandler:Com.Videoengine.INTVideoDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetVideoByteBuffer (int p0);

		/// <summary>
		/// The JNI signature (IIIIJIIJ)V fixes the order as four ints, a long, two ints and a long.
		/// </summary>
		[Register ("onVideoDataCallback", "(IIIIJIIJ)V", "GetOnVideoDataCallback_IIIIJIIJHandler:Com.Videoengine.INTVideoDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		void OnVideoDataCallback (int p0, int p1, int p2, int p3, long p4, int p5, int p6, long p7);
	}
}
