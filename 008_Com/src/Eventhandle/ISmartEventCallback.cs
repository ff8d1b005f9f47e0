/*
 * Exposes a second Java event callback interface to C#, with one void method that Java calls on
 * the implementing object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Eventhandle
{
	[Register ("com/eventhandle/SmartEventCallback", "", "Com.Eventhandle.ISmartEventCallbackInvoker")]
	public interface ISmartEventCallback : global::Android.Runtime.IJavaObject
	{
		/// <summary>
		/// The signature starts with an int and has no leading long, so it is not interchangeable
		/// with the V2 callback.
		/// </summary>
		[Register ("onCallback", "(IJJLjava/lang/String;Ljava/lang/String;Ljava/lang/Object;)V", "GetOnCallback_IJJLjava_lang_String_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Eventhandle.ISmartEventCallbackInvoker, miviVel.AndroidPlayerLibrary")]
		void OnCallback (int p0, long p1, long p2, string? p3, string? p4, global::Java.Lang.Object? p5);
	}
}
