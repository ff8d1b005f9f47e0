/*
 * Exposes a Java event callback interface to C#, so a .NET object can implement it and be called
 * from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Eventhandle
{
	[Register ("com/eventhandle/NTSmartEventCallbackV2", "", "Com.Eventhandle.INTSmartEventCallbackV2Invoker")]
	public interface INTSmartEventCallbackV2 : global::Android.Runtime.IJavaObject
	{
		/// <summary>
		/// Parameter order and types must match the JNI signature: long, int, long, long, string,
		/// string and object, returning void.
		/// </summary>
		[Register ("onNTSmartEventCallbackV2", "(JIJJLjava/lang/String;Ljava/lang/String;Ljava/lang/Object;)V", "GetOnNTSmartEventCallbackV2_JIJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Eventhandle.INTSmartEventCallbackV2Invoker, miviVel.AndroidPlayerLibrary")]
		void OnNTSmartEventCallbackV2 (long p0, int p1, long p2, long p3, string? p4, string? p5, global::Java.Lang.Object? p6);
	}
}
