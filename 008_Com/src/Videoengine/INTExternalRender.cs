/*
 * Binds a Java external-render interface whose implementer gives values to Java through a getter
 * property and two methods that each take an int, and receives two void notifications. Each
 * Register attribute ties a C# member to its Java name, JNI signature and a handler on the invoker
 * type.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Videoengine
{
	[Register ("com/videoengine/NTExternalRender", "", "Com.Videoengine.INTExternalRenderInvoker")]
	public interface INTExternalRender : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// Bound as a read-only C# property because the Java member is the getter
		/// getNTFrameFormat()I.
		/// </summary>
		int NTFrameFormat {
			[Register ("getNTFrameFormat", "()I", "GetGetNTFrameFormatHandler:Com.Videoengine.INTExternalRenderInvoker, miviVel.AndroidPlayerLibrary")] get;
		}

		[Register ("getNTPlaneByteBuffer", "(I)Ljava/nio/ByteBuffer;", "GetGetNTPlaneByteBuffer_IHandler:Com.Videoengine.INTExternalRenderInvoker, miviVel.AndroidPlayerLibrary")]
		global::Java.Nio.ByteBuffer? GetNTPlaneByteBuffer (int p0);

		[Register ("getNTPlanePerRowBytes", "(I)I", "GetGetNTPlanePerRowBytes_IHandler:Com.Videoengine.INTExternalRenderInvoker, miviVel.AndroidPlayerLibrary")]
		int GetNTPlanePerRowBytes (int p0);

		[Register ("onNTFrameSizeChanged", "(II)V", "GetOnNTFrameSizeChanged_IIHandler:Com.Videoengine.INTExternalRenderInvoker, miviVel.AndroidPlayerLibrary")]
		void OnNTFrameSizeChanged (int p0, int p1);

		[Register ("onNTRenderFrame", "(IIJ)V", "GetOnNTRenderFrame_IIJHandler:Com.Videoengine.INTExternalRenderInvoker, miviVel.AndroidPlayerLibrary")]
		void OnNTRenderFrame (int p0, int p1, long p2);
	}
}
