/*
 * Binds the Java SdpObserver callback with four void methods. Creating and setting each report
 * either success or failure, and a failure arrives as an error string that may be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/SdpObserver", "", "Org.Webrtc.ISdpObserverInvoker")]
public interface ISdpObserver : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onCreateFailure", "(Ljava/lang/String;)V", "GetOnCreateFailure_Ljava_lang_String_Handler:Org.Webrtc.ISdpObserverInvoker, ValteRel.Android")]
	void OnCreateFailure (string? error);

	/// <summary>
	/// Only create success carries data: a SessionDescription that may be null. Set success takes
	/// no arguments, per the ()V descriptor on onSetSuccess.
	/// </summary>
	[global::Android.Runtime.Register ("onCreateSuccess", "(Lorg/webrtc/SessionDescription;)V", "GetOnCreateSuccess_Lorg_webrtc_SessionDescription_Handler:Org.Webrtc.ISdpObserverInvoker, ValteRel.Android")]
	void OnCreateSuccess (global::Org.Webrtc.SessionDescription? sdp);

	[global::Android.Runtime.Register ("onSetFailure", "(Ljava/lang/String;)V", "GetOnSetFailure_Ljava_lang_String_Handler:Org.Webrtc.ISdpObserverInvoker, ValteRel.Android")]
	void OnSetFailure (string? error);

	[global::Android.Runtime.Register ("onSetSuccess", "()V", "GetOnSetSuccessHandler:Org.Webrtc.ISdpObserverInvoker, ValteRel.Android")]
	void OnSetSuccess ();
}
