/*
 * Binds a Java audio record callback with one void method that receives a java.nio.ByteBuffer,
 * which may be null in C#, followed by four ints.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Voiceengine
{
	[Register ("com/voiceengine/NTAudioRecordV2Callback", "", "Com.Voiceengine.INTAudioRecordV2CallbackInvoker")]
	public interface INTAudioRecordV2Callback : global::Android.Runtime.IJavaObject
	{
		[Register ("onNTAudioRecordV2Frame", "(Ljava/nio/ByteBuffer;IIII)V", "GetOnNTAudioRecordV2Frame_Ljava_nio_ByteBuffer_IIIIHandler:Com.Voiceengine.INTAudioRecordV2CallbackInvoker, miviVel.AndroidPlayerLibrary")]
		void OnNTAudioRecordV2Frame (global::Java.Nio.ByteBuffer? p0, int p1, int p2, int p3, int p4);
	}
}
