using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Tencent.Trtc {
	[global::Android.Runtime.Register ("com/tencent/trtc/TRTCCloud", DoNotGenerateAcw=true)]
	abstract public partial class TRTCCloud : global::Java.Lang.Object {

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/interface[@name='TRTCCloud.BGMNotify']"
		[Register ("com/tencent/trtc/TRTCCloud$BGMNotify", "", "Com.Tencent.Trtc.TRTCCloud/IBGMNotifyInvoker")]
		public interface IBGMNotify : IJavaObject, IDisposable, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/interface[@name='TRTCCloud.BGMNotify']/method[@name='onBGMComplete' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onBGMComplete", "(I)V", "GetOnBGMComplete_IHandler:Com.Tencent.Trtc.TRTCCloud/IBGMNotifyInvoker, TRTCAndroidLibrary")]
			void OnBGMComplete (int p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/interface[@name='TRTCCloud.BGMNotify']/method[@name='onBGMProgress' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='long']]"
			[Register ("onBGMProgress", "(JJ)V", "GetOnBGMProgress_JJHandler:Com.Tencent.Trtc.TRTCCloud/IBGMNotifyInvoker, TRTCAndroidLibrary")]
			void OnBGMProgress (long p0, long p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.tencent.trtc']/class[@name='TRTCCloud']/interface[@name='TRTCCloud.BGMNotify']/method[@name='onBGMStart' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onBGMStart", "(I)V", "GetOnBGMStart_IHandler:Com.Tencent.Trtc.TRTCCloud/IBGMNotifyInvoker, TRTCAndroidLibrary")]
			void OnBGMStart (int p0);
		}
	}
}
