/*
 * Binds a Java audio data callback interface whose implementer answers two ByteBuffer queries,
 * each taking an int, and receives a void notification from Java.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Voiceengine
{
	[Register ("com/voiceengine/NTAudioDataCallback", "", "Com.Voiceengine.INTAudioDataCallbackInvoker")]
	public interface INTAudioDataCallback : global::Android.Runtime.IJavaObject
	{
		[Register ("getAudioByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetGetAudioByteBuffer_IHandler:Com.Voiceengine.INTAudioDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetAudioByteBuffer (int p0);

		[Register ("getAudioParameterInfo", "(I)Ljava/nio/ByteBuffer;", "GetGetAudioParameterInfo_IHandler:Com.Voiceengine.INTAudioDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetAudioParameterInfo (int p0);

		/// <summary>
		/// Parameters follow (IIIIJIIIJ)V: four ints, a long, three ints and a long, so p4 and p8
		/// are the only longs.
		/// </summary>
		[Register ("onAudioDataCallback", "(IIIIJIIIJ)V", "GetOnAudioDataCallback_IIIIJIIIJHandler:Com.Voiceengine.INTAudioDataCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		void OnAudioDataCallback (int p0, int p1, int p2, int p3, long p4, int p5, int p6, int p7, long p8);
	}
}
