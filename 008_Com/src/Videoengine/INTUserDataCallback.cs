/*
 * Binds a Java user data callback interface: the implementer returns a java.nio.ByteBuffer, or
 * null, for an int argument, and receives a void call with three ints and then three longs.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine
{
	[Register ("com/videoengine/NTUserDataCallback", "", "Com.Videoengine.INTUserDataCallbackInvoker")]
	public interface INTUserDataCallback : global::Android.Runtime.IJavaObject
	{
		[Register ("getUserDataByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetGetUserDataByteBuffer_IHandler:Com.Videoengine.INTUserDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetUserDataByteBuffer (int p0);

		[Register ("onUserDataCallback", "(IIIJJJ)V", "GetOnUserDataCallback_IIIJJJHandler:Com.Videoengine.INTUserDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		void OnUserDataCallback (int p0, int p1, int p2, long p3, long p4, long p5);
	}
}
