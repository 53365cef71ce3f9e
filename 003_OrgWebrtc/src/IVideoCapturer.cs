/*
 * Binds the Java VideoCapturer type. Initialize takes a SurfaceTextureHelper, an application
 * Context and an ICapturerObserver, while StartCapture, ChangeCaptureFormat and StopCapture
 * control capture. Each call forwards to the matching Java method.
 */
using Android.Content;
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/VideoCapturer", "", "Org.Webrtc.IVideoCapturerInvoker")]
public interface IVideoCapturer : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	bool IsScreencast {
		[global::Android.Runtime.Register ("isScreencast", "()Z", "GetIsScreencastHandler:Org.Webrtc.IVideoCapturerInvoker, ValteRel.Android")] get;
	}

	/// <summary>
	/// The (III)V descriptor passes width, height and framerate as three Java ints in that order;
	/// StartCapture uses the same layout.
	/// </summary>
	[global::Android.Runtime.Register ("changeCaptureFormat", "(III)V", "GetChangeCaptureFormat_IIIHandler:Org.Webrtc.IVideoCapturerInvoker, ValteRel.Android")]
	void ChangeCaptureFormat (int width, int height, int framerate);

	/// <summary>
	/// This Dispose matches IDisposable.Dispose in signature, so one public Dispose method in an
	/// implementing class satisfies both. Through the Register attribute it maps to the Java
	/// dispose method.
	/// </summary>
	[global::Android.Runtime.Register ("dispose", "()V", "GetDisposeHandler:Org.Webrtc.IVideoCapturerInvoker, ValteRel.Android")]
	void Dispose ();

	[global::Android.Runtime.Register ("initialize", "(Lorg/webrtc/SurfaceTextureHelper;Landroid/content/Context;Lorg/webrtc/CapturerObserver;)V", "GetInitialize_Lorg_webrtc_SurfaceTextureHelper_Landroid_content_Context_Lorg_webrtc_CapturerObserver_Handler:Org.Webrtc.IVideoCapturerInvoker, ValteRel.Android")]
	void Initialize (global::Org.Webrtc.SurfaceTextureHelper? surfaceTextureHelper, global::Android.Content.Context? applicationContext, global::Org.Webrtc.ICapturerObserver? capturerObserver);

	[global::Android.Runtime.Register ("startCapture", "(III)V", "GetStartCapture_IIIHandler:Org.Webrtc.IVideoCapturerInvoker, ValteRel.Android")]
	void StartCapture (int width, int height, int framerate);

	[global::Android.Runtime.Register ("stopCapture", "()V", "GetStopCaptureHandler:Org.Webrtc.IVideoCapturerInvoker, ValteRel.Android")]
	void StopCapture ();
}
