/*
 * Binds the Java RTCStatsCollectorCallback. An implementing Java.Lang.Object subclass passed to
 * Java receives OnStatsDelivered with one RTCStatsReport, which may be null, and returns nothing.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/RTCStatsCollectorCallback", "", "Org.Webrtc.IRTCStatsCollectorCallbackInvoker")]
public interface IRTCStatsCollectorCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onStatsDelivered", "(Lorg/webrtc/RTCStatsReport;)V", "GetOnStatsDelivered_Lorg_webrtc_RTCStatsReport_Handler:Org.Webrtc.IRTCStatsCollectorCallbackInvoker, ValteRel.Android")]
	void OnStatsDelivered (global::Org.Webrtc.RTCStatsReport? report);
}
