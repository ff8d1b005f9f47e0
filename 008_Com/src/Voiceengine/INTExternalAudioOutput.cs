/*
 * Binds a Java external audio output interface: the implementer returns a java.nio.ByteBuffer, or
 * null, for an int argument, and receives a void call carrying five ints.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Voiceengine
{
	[Register ("com/voiceengine/NTExternalAudioOutput", "", "Com.Voiceengine.INTExternalAudioOutputInvoker")]
	public interface INTExternalAudioOutput : global::Android.Runtime.IJavaObject
	{
		[Register ("getPcmByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetGetPcmByteBuffer_IHandler:Com.Voiceengine.INTExternalAudioOutputInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetPcmByteBuffer (int p0);

		[Register ("onGetPcmFrame", "(IIIII)V", "GetOnGetPcmFrame_IIIIIHandler:Com.Voiceengine.INTExternalAudioOutputInvoker, miviVel.AndroidPlayerLibrary")]
		void OnGetPcmFrame (int p0, int p1, int p2, int p3, int p4);
	}
}
