/*
 * Binds the Java StatsObserver. OnComplete receives a Java array of StatsReport, per the
 * [Lorg/webrtc/StatsReport; descriptor, where both the array and each element may be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/StatsObserver", "", "Org.Webrtc.IStatsObserverInvoker")]
public interface IStatsObserver : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onComplete", "([Lorg/webrtc/StatsReport;)V", "GetOnComplete_arrayLorg_webrtc_StatsReport_Handler:Org.Webrtc.IStatsObserverInvoker, ValteRel.Android")]
	void OnComplete (global::Org.Webrtc.StatsReport?[]? reports);
}
