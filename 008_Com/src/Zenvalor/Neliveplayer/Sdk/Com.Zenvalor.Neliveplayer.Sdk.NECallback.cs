/*
 * Declares a managed interface for a generic Java callback with three outcomes: success with a
 * result object, failure with an int, or an exception carrying a Java Throwable.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace Com.Zenvalor.Neliveplayer.Sdk
{
    /// <summary>
    /// JavaTypeParameters records the Java type parameter T, which the managed interface does not
    /// carry. OnSuccess therefore receives a plain Java.Lang.Object, and implementers must cast it
    /// themselves.
    /// </summary>
    [global::Java.Interop.JavaTypeParameters(new global::System.String[] { "T" })]
    [Register("com/zenvalor/neliveplayer/sdk/NECallback", "", "Com.Zenvalor.Neliveplayer.Sdk.INECallbackInvoker")]
    public interface INECallback : IJavaObject, IDisposable
    {
        [Register("onException", "(Ljava/lang/Throwable;)V", "GetOnException_Ljava_lang_Throwable_Handler:Com.Zenvalor.Neliveplayer.Sdk.INECallbackInvoker, vCloud.AndroidPlayerLibrary")]
        void OnException(Throwable p0);
        [Register("onFailed", "(I)V", "GetOnFailed_IHandler:Com.Zenvalor.Neliveplayer.Sdk.INECallbackInvoker, vCloud.AndroidPlayerLibrary")]
        void OnFailed(int p0);
        [Register("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler:Com.Zenvalor.Neliveplayer.Sdk.INECallbackInvoker, vCloud.AndroidPlayerLibrary")]
        void OnSuccess(Java.Lang.Object p0);
    }
}
