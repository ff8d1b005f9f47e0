/*
 * Binds a Java SEI data callback interface that pairs a method returning a java.nio.ByteBuffer, or
 * null, for an int argument with a void notification carrying two ints and three longs.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine
{
	[Register ("com/videoengine/NTSEIDataCallback", "", "Com.Videoengine.INTSEIDataCallbackInvoker")]
	public interface INTSEIDataCallback : global::Android.Runtime.IJavaObject
	{
		[Register ("getSEIDataByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetGetSEIDataByteBuffer_IHandler:Com.Videoengine.INTSEIDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetSEIDataByteBuffer (int p0);

		[Register ("onSEIDataCallback", "(IIJJJ)V", "GetOnSEIDataCallback_IIJJJHandler:Com.Videoengine.INTSEIDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		void OnSEIDataCallback (int p0, int p1, long p2, long p3, long p4);
	}
}
