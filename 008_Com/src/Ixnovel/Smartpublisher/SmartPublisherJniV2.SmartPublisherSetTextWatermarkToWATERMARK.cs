/*
 * Exposes members of a Java publisher class to .NET as virtual int-returning methods, and lets
 * Java call back into managed overrides. Each Java method has up to three parts: a Get…Handler
 * that builds and caches a delegate, an n_ stub that Java native calls land on, and a public
 * virtual method that packs arguments and calls the Java method through _members. A call from Java
 * goes through the stub, which finds the managed peer and calls the virtual method. A managed
 * override can run its own code, and a base call still reaches Java. String arguments become JNI
 * local references that are freed after each call. The nested WATERMARK class mirrors a Java class
 * of int constants.
 */
using Android.Runtime;
using Com.Ixnovel.Smartpublisher;
using Android.Graphics;
using System;
using Java.Interop;

namespace Com.Ixnovel.Smartpublisher
{
    public partial class SmartPublisherJniV2 : Java.Lang.Object
    {
		/// <summary>
		/// Binds the Java class name to this managed type; every virtual method below resolves its
		/// Java method through this one cache, by name plus JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/ixnovel/smartpublisher/SmartPublisherJniV2", typeof(SmartPublisherJniV2));

		/// <summary>
		/// Java native entry point for SmartPublisherSetTextWatermark: turns raw JNI handles back
		/// into managed values, then dispatches through the virtual method so any managed override
		/// runs.
		/// </summary>
		static int n_SmartPublisherSetTextWatermark_JLjava_lang_String_IIIII(IntPtr jnienv, IntPtr native__this, long handle, IntPtr native_WatermarkContent, int position, int distanceToXedge, int distanceToYedge, int color, int fontSize)
		{
			// DoNotTransfer because the incoming references belong to the JNI call frame; the
			// managed wrappers must not delete them.
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a .NET string; a null Java reference should come back as
			// null.
			String WatermarkContent = JNIEnv.GetString(native_WatermarkContent, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherSetTextWatermark(handle, WatermarkContent, position, distanceToXedge, distanceToYedge, color, fontSize);
		}

		[Register("SmartPublisherSetTextWatermark", "(JLjava/lang/String;IIIII)I", "GetSmartPublisherSetTextWatermark_JLjava_lang_String_IIIIIHandler")]
		public virtual unsafe int SmartPublisherSetTextWatermark(long handle, String WatermarkContent, int position, int distanceToXedge, int distanceToYedge, int color, int fontSize)
		{ 
			// Creates a JNI local reference holding the text; it must be released in the finally
			// below, or local references build up across repeated calls.
			IntPtr native_WatermarkContent = JNIEnv.NewString(WatermarkContent);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[7];
				args[0] = new JniArgumentValue(handle);
				// The string goes in as its JNI reference, not as .NET text.
				args[1] = new JniArgumentValue(native_WatermarkContent);
				args[2] = new JniArgumentValue(position);
				args[3] = new JniArgumentValue(distanceToXedge);
				args[4] = new JniArgumentValue(distanceToYedge);
				args[5] = new JniArgumentValue(color);
				args[6] = new JniArgumentValue(fontSize);
				// Calls the Java method on this object's Java peer and returns its int result
				// unchanged; this code gives that value no meaning.
				return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherSetTextWatermark.(JLjava/lang/String;IIIII)I", this, args);
			}
			finally
			{
				// Runs even if the Java call throws, so the local reference from NewString is
				// always released.
				JNIEnv.DeleteLocalRef(native_WatermarkContent);
			}
		}

		/// <summary>
		/// Builds the delegate on first request and keeps it in the cb_ field, so later lookups
		/// reuse one delegate instance.
		/// </summary>
		static Delegate GetSmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_Handler()
		{
			// The cached delegate must stay referenced for as long as native code may call it;
			// storing it in a static field does that.
			if (cb_SmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_ == null)
				cb_SmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJL_I(n_SmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_));
			return cb_SmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_;
		}

		/// <summary>
		/// Java native entry point for the font-file setter; unwraps the peer and the file-name
		/// string, then calls the virtual method.
		/// </summary>
		static int n_SmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_(IntPtr jnienv, IntPtr native__this, long handle, IntPtr native_WatermarkFontFileName)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			String WatermarkFontFileName = JNIEnv.GetString(native_WatermarkFontFileName, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherSetTextWatermarkFontFileName(handle, WatermarkFontFileName);
		}

		[Register("SmartPublisherSetTextWatermarkFontFileName", "(JLjava/lang/String;)I", "GetSmartPublisherSetTextWatermarkFontFileName_JLjava_lang_String_Handler")]
		public virtual unsafe int SmartPublisherSetTextWatermarkFontFileName(long handle, String WatermarkFontFileName)
		{
			// Same local-reference lifetime rule as the watermark text: created here, deleted in
			// the finally.
			IntPtr native_WatermarkFontFileName = JNIEnv.NewString(WatermarkFontFileName);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(handle);
				args[1] = new JniArgumentValue(native_WatermarkFontFileName);
				// Two slots in the same order as (JLjava/lang/String;)I: the long handle first,
				// then the string reference.
				return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherSetTextWatermarkFontFileName.(JLjava/lang/String;)I", this, args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_WatermarkFontFileName);
			}
		}

		/// <summary>
		/// Lazily caches the delegate for the URL setter, built the same way as the other handlers.
		/// </summary>
		static Delegate GetSmartPublisherSetURL_JLjava_lang_String_Handler()
		{
			if (cb_SmartPublisherSetURL_JLjava_lang_String_ == null)
				cb_SmartPublisherSetURL_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJL_I(n_SmartPublisherSetURL_JLjava_lang_String_));
			return cb_SmartPublisherSetURL_JLjava_lang_String_;
		}

		/// <summary>
		/// Converts the native URL string and passes it to the virtual SmartPublisherSetURL
		/// together with the long handle.
		/// </summary>
		static int n_SmartPublisherSetURL_JLjava_lang_String_(IntPtr jnienv, IntPtr native__this, long handle, IntPtr native_rtmpUrl)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			String rtmpUrl = JNIEnv.GetString(native_rtmpUrl, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherSetURL(handle, rtmpUrl);
		}

		[Register("SmartPublisherSetURL", "(JLjava/lang/String;)I", "GetSmartPublisherSetURL_JLjava_lang_String_Handler")]
		public virtual unsafe int SmartPublisherSetURL(long handle, String rtmpUrl)
		{
			// The URL string is passed as a JNI local reference and released after the call.
			IntPtr native_rtmpUrl = JNIEnv.NewString(rtmpUrl);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(handle);
				args[1] = new JniArgumentValue(native_rtmpUrl);
				return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherSetURL.(JLjava/lang/String;)I", this, args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_rtmpUrl);
			}
		}

		/// <summary>
		/// Handler for the encoded-data callback setter; it shares a marshal delegate type with the
		/// string setters because both take a long and one object reference.
		/// </summary>
		static Delegate GetSmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_Handler()
		{
			if (cb_SmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_ == null)
				cb_SmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJL_I(n_SmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_));
			return cb_SmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_;
		}

		/// <summary>
		/// Java native entry point that receives an arbitrary Java object as the callback and wraps
		/// it before calling the virtual method.
		/// </summary>
		static int n_SmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_(IntPtr jnienv, IntPtr native__this, long handle, IntPtr native_callbackHandle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Gets or creates a managed wrapper for the incoming Java object without taking
			// ownership of its reference.
			Java.Lang.Object callbackHandle = Java.Lang.Object.GetObject<Java.Lang.Object>(native_callbackHandle, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherSetVideoEncodedDataCallback(handle, callbackHandle);
		}

		[Register("SmartPublisherSetVideoEncodedDataCallback", "(JLjava/lang/Object;)I", "GetSmartPublisherSetVideoEncodedDataCallback_JLjava_lang_Object_Handler")]
		public virtual unsafe int SmartPublisherSetVideoEncodedDataCallback(long handle, Java.Lang.Object callbackHandle)
		{
			// No JNI reference is created here, so the finally only keeps the managed wrapper
			// alive.
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(handle);
				// A null callback is sent to Java as a null reference (IntPtr.Zero); otherwise the
				// wrapper's existing JNI handle is passed.
				args[1] = new JniArgumentValue(callbackHandle == null ? IntPtr.Zero : callbackHandle.Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherSetVideoEncodedDataCallback.(JLjava/lang/Object;)I", this, args);
			}
			finally
			{
				// Stops the garbage collector from finalizing callbackHandle, and so freeing its
				// handle, while Java is still using that raw handle during the call.
				GC.KeepAlive(callbackHandle);
			}
		}

		/// <summary>
		/// Handler for the start-output call, which takes only the long handle.
		/// </summary>
		static Delegate GetSmartPublisherStartOutputEncodedData_JHandler()
		{
			if (cb_SmartPublisherStartOutputEncodedData_J == null)
				cb_SmartPublisherStartOutputEncodedData_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_SmartPublisherStartOutputEncodedData_J));
			return cb_SmartPublisherStartOutputEncodedData_J;
		}

		/// <summary>
		/// Native entry for starting encoded-data output; it only resolves the peer and forwards
		/// the handle.
		/// </summary>
		static int n_SmartPublisherStartOutputEncodedData_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherStartOutputEncodedData(handle);
		}

		[Register("SmartPublisherStartOutputEncodedData", "(J)I", "GetSmartPublisherStartOutputEncodedData_JHandler")]
		public virtual unsafe int SmartPublisherStartOutputEncodedData(long handle)
		{
			// A single long argument needs no cleanup, so there is no try/finally; the stack
			// buffer is gone when the method returns.
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherStartOutputEncodedData.(J)I", this, args);
		}

		/// <summary>
		/// Caches the delegate for the start-publisher entry point.
		/// </summary>
		static Delegate GetSmartPublisherStartPublisher_JHandler()
		{
			if (cb_SmartPublisherStartPublisher_J == null)
				cb_SmartPublisherStartPublisher_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_SmartPublisherStartPublisher_J));
			return cb_SmartPublisherStartPublisher_J;
		}

		/// <summary>
		/// Resolves the managed peer and forwards to the virtual SmartPublisherStartPublisher.
		/// </summary>
		static int n_SmartPublisherStartPublisher_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherStartPublisher(handle);
		}

		[Register("SmartPublisherStartPublisher", "(J)I", "GetSmartPublisherStartPublisher_JHandler")]
		public virtual unsafe int SmartPublisherStartPublisher(long handle)
		{
			// One slot for the J parameter of signature (J)I.
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherStartPublisher.(J)I", this, args);
		}

		/// <summary>
		/// Caches the delegate for the start-recorder entry point.
		/// </summary>
		static Delegate GetSmartPublisherStartRecorder_JHandler()
		{
			if (cb_SmartPublisherStartRecorder_J == null)
				cb_SmartPublisherStartRecorder_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_SmartPublisherStartRecorder_J));
			return cb_SmartPublisherStartRecorder_J;
		}

		static int n_SmartPublisherStartRecorder_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherStartRecorder(handle);
		}

		[Register("SmartPublisherStartRecorder", "(J)I", "GetSmartPublisherStartRecorder_JHandler")]
		public virtual unsafe int SmartPublisherStartRecorder(long handle)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherStartRecorder.(J)I", this, args);
		}

		/// <summary>
		/// Caches the delegate for the stop-output entry point.
		/// </summary>
		static Delegate GetSmartPublisherStopOutputEncodedData_JHandler()
		{
			if (cb_SmartPublisherStopOutputEncodedData_J == null)
				cb_SmartPublisherStopOutputEncodedData_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_SmartPublisherStopOutputEncodedData_J));
			return cb_SmartPublisherStopOutputEncodedData_J;
		}

		static int n_SmartPublisherStopOutputEncodedData_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherStopOutputEncodedData(handle);
		}

		[Register("SmartPublisherStopOutputEncodedData", "(J)I", "GetSmartPublisherStopOutputEncodedData_JHandler")]
		public virtual unsafe int SmartPublisherStopOutputEncodedData(long handle)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherStopOutputEncodedData.(J)I", this, args);
		}

		static Delegate GetSmartPublisherStopPublisher_JHandler()
		{
			// Caches the delegate for the stop-publisher entry point.
			if (cb_SmartPublisherStopPublisher_J == null)
				cb_SmartPublisherStopPublisher_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_SmartPublisherStopPublisher_J));
			return cb_SmartPublisherStopPublisher_J;
		}

		static int n_SmartPublisherStopPublisher_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherStopPublisher(handle);
		}

		[Register("SmartPublisherStopPublisher", "(J)I", "GetSmartPublisherStopPublisher_JHandler")]
		public virtual unsafe int SmartPublisherStopPublisher(long handle)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherStopPublisher.(J)I", this, args);
		}

		static Delegate GetSmartPublisherStopRecorder_JHandler()
		{
			// Caches the delegate for the stop-recorder entry point.
			if (cb_SmartPublisherStopRecorder_J == null)
				cb_SmartPublisherStopRecorder_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_SmartPublisherStopRecorder_J));
			return cb_SmartPublisherStopRecorder_J;
		}

		static int n_SmartPublisherStopRecorder_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.SmartPublisherStopRecorder(handle);
		}

		[Register("SmartPublisherStopRecorder", "(J)I", "GetSmartPublisherStopRecorder_JHandler")]
		public virtual unsafe int SmartPublisherStopRecorder(long handle)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("SmartPublisherStopRecorder.(J)I", this, args);
		}

		/// <summary>
		/// Handler for StartPushRtsp, which takes a long plus an int, so it uses a different
		/// marshal delegate type from the handle-only methods.
		/// </summary>
		static Delegate GetStartPushRtsp_JIHandler()
		{
			if (cb_StartPushRtsp_JI == null)
				cb_StartPushRtsp_JI = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJI_I(n_StartPushRtsp_JI));
			return cb_StartPushRtsp_JI;
		}

		/// <summary>
		/// Native entry point that forwards both the handle and the port unchanged; the port value
		/// is not checked here.
		/// </summary>
		static int n_StartPushRtsp_JI(IntPtr jnienv, IntPtr native__this, long handle, int port)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.StartPushRtsp(handle, port);
		}

		[Register("StartPushRtsp", "(JI)I", "GetStartPushRtsp_JIHandler")]
		public virtual unsafe int StartPushRtsp(long handle, int port)
		{
			// Two slots matching (JI)I: the long handle, then the int port.
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(handle);
			args[1] = new JniArgumentValue(port);
			return _members.InstanceMethods.InvokeVirtualInt32Method("StartPushRtsp.(JI)I", this, args);
		}

		static Delegate GetStartRtspServer_JIHandler()
		{
			if (cb_StartRtspServer_JI == null)
				cb_StartRtspServer_JI = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJI_I(n_StartRtspServer_JI));
			return cb_StartRtspServer_JI;
		}

		static int n_StartRtspServer_JI(IntPtr jnienv, IntPtr native__this, long handle, int port)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.StartRtspServer(handle, port);
		}

		[Register("StartRtspServer", "(JI)I", "GetStartRtspServer_JIHandler")]
		public virtual unsafe int StartRtspServer(long handle, int port)
		{
			// Packs the handle and the port; any range check on the port is left to the Java side.
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(handle);
			args[1] = new JniArgumentValue(port);
			return _members.InstanceMethods.InvokeVirtualInt32Method("StartRtspServer.(JI)I", this, args);
		}

		static Delegate GetStartRtspStream_JIHandler()
		{
			if (cb_StartRtspStream_JI == null)
				cb_StartRtspStream_JI = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJI_I(n_StartRtspStream_JI));
			return cb_StartRtspStream_JI;
		}

		static int n_StartRtspStream_JI(IntPtr jnienv, IntPtr native__this, long handle, int port)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.StartRtspStream(handle, port);
		}

		[Register("StartRtspStream", "(JI)I", "GetStartRtspStream_JIHandler")]
		public virtual unsafe int StartRtspStream(long handle, int port)
		{
			// Packs the handle and the port in signature order.
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(handle);
			args[1] = new JniArgumentValue(port);
			return _members.InstanceMethods.InvokeVirtualInt32Method("StartRtspStream.(JI)I", this, args);
		}

		/// <summary>
		/// Caches the delegate for StopPushRtsp, which takes only the handle.
		/// </summary>
		static Delegate GetStopPushRtsp_JHandler()
		{
			if (cb_StopPushRtsp_J == null)
				cb_StopPushRtsp_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_StopPushRtsp_J));
			return cb_StopPushRtsp_J;
		}

		static int n_StopPushRtsp_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.StopPushRtsp(handle);
		}

		[Register("StopPushRtsp", "(J)I", "GetStopPushRtsp_JHandler")]
		public virtual unsafe int StopPushRtsp(long handle)
		{ 
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("StopPushRtsp.(J)I", this, args);
		}

		static Delegate GetStopRtspServer_JHandler()
		{
			if (cb_StopRtspServer_J == null)
				cb_StopRtspServer_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_StopRtspServer_J));
			return cb_StopRtspServer_J;
		}

		static int n_StopRtspServer_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.StopRtspServer(handle);
		}

		[Register("StopRtspServer", "(J)I", "GetStopRtspServer_JHandler")]
		public virtual unsafe int StopRtspServer(long handle)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("StopRtspServer.(J)I", this, args);
		}

		static Delegate GetStopRtspStream_JHandler()
		{
			// Caches the delegate for StopRtspStream.
			if (cb_StopRtspStream_J == null)
				cb_StopRtspStream_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_I(n_StopRtspStream_J));
			return cb_StopRtspStream_J;
		}

		static int n_StopRtspStream_J(IntPtr jnienv, IntPtr native__this, long handle)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.StopRtspStream(handle);
		}

		[Register("StopRtspStream", "(J)I", "GetStopRtspStream_JHandler")]
		public virtual unsafe int StopRtspStream(long handle)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(handle);
			return _members.InstanceMethods.InvokeVirtualInt32Method("StopRtspStream.(J)I", this, args);
		}

		/// <summary>
		/// The only handler here with no arguments beyond the JNI environment and the instance, so
		/// it uses the parameterless marshal delegate type.
		/// </summary>
		static Delegate GetUnInitRtspServerHandler()
		{
			if (cb_UnInitRtspServer == null)
				cb_UnInitRtspServer = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_UnInitRtspServer));
			return cb_UnInitRtspServer;
		}

		/// <summary>
		/// Native entry point for UnInitRtspServer; there is nothing to unwrap except the peer
		/// itself.
		/// </summary>
		static int n_UnInitRtspServer(IntPtr jnienv, IntPtr native__this)
		{
			SmartPublisherJniV2 publisher = Java.Lang.Object.GetObject<SmartPublisherJniV2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return publisher.UnInitRtspServer();
		}

		[Register("UnInitRtspServer", "()I", "GetUnInitRtspServerHandler")]
		public virtual unsafe int UnInitRtspServer()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method("UnInitRtspServer.()I", this, null);
		}

		/// <summary>
		/// Wraps an existing Java class; DoNotGenerateAcw means no Java wrapper class is generated
		/// for this managed type.
		/// </summary>
		[Register("com/ixnovel/smartpublisher/SmartPublisherJniV2$WATERMARK", DoNotGenerateAcw = true)]
		public class WATERMARK : Java.Lang.Object
		{
			/// <summary>
			/// The font-size values are not ordered by size: MEDIUM is 0, SMALL is 1 and BIG is 2,
			/// so compare them by name, not by magnitude.
			/// </summary>
			[Register("WATERMARK_FONTSIZE_BIG")]
			public const int WatermarkFontsizeBig = 2;

			[Register("WATERMARK_FONTSIZE_MEDIUM")]
			public const int WatermarkFontsizeMedium = 0;

			[Register("WATERMARK_FONTSIZE_SMALL")]
			public const int WatermarkFontsizeSmall = 1;

			/// <summary>
			/// Position values run TOPLEFT 0, TOPRIGHT 1, BOTTOMLEFT 2, BOTTOMRIGHT 3; they are
			/// constants, so they are compiled into callers.
			/// </summary>
			[Register("WATERMARK_POSITION_BOTTOMLEFT")]
			public const int WatermarkPositionBottomleft = 2;

			[Register("WATERMARK_POSITION_BOTTOMRIGHT")]
			public const int WatermarkPositionBottomright = 3;

			[Register("WATERMARK_POSITION_TOPLEFT")]
			public const int WatermarkPositionTopleft = 0;

			[Register("WATERMARK_POSITION_TOPRIGHT")]
			public const int WatermarkPositionTopright = 1;

			/// <summary>
			/// A separate member cache for the nested Java class, named with the $ form that JNI
			/// uses for inner classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers("com/ixnovel/smartpublisher/SmartPublisherJniV2$WATERMARK", typeof(WATERMARK));

			/// <summary>
			/// Raw JNI handle of the nested Java class, taken from the peer member cache.
			/// </summary>
			internal static IntPtr class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when wrapping a Java instance that already exists; transfer says whether this
			/// wrapper takes ownership of the passed reference.
			/// </summary>
			protected WATERMARK(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			[Register(".ctor", "()V", "")]
			public unsafe WATERMARK() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means a Java instance is already attached, so creating a second
				// one must be skipped.
				if (Handle != IntPtr.Zero)
					return;

				// Allocates the Java object for the no-argument constructor but does not yet run
				// that constructor.
				JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
				// Takes ownership of the new local reference and binds it to this wrapper before
				// the Java constructor runs.
				SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object that is now bound to this
				// wrapper.
				_members.InstanceMethods.FinishCreateInstance("()V", this, null);
			}
		}
    }
}
