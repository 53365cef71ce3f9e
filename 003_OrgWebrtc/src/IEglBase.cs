/*
 * Binds the Java EglBase type so .NET code can drive it. Surface setup, making the context
 * current, buffer swaps and release each forward to the Java method named in their Register
 * attribute. Java objects are wrapped through the invoker class named on the interface.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/EglBase", "", "Org.Webrtc.IEglBaseInvoker")]
public interface IEglBase : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	global::Org.Webrtc.IEglBaseContext? EglBaseContext {
		// The descriptor returns the nested Java type EglBase$Context, which maps to
		// IEglBaseContext; the $ marks a nested class, and the C# name flattens it.
		[global::Android.Runtime.Register ("getEglBaseContext", "()Lorg/webrtc/EglBase$Context;", "GetGetEglBaseContextHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")] get;
	}

	bool HasSurface {
		[global::Android.Runtime.Register ("hasSurface", "()Z", "GetHasSurfaceHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")] get;
	}

	[global::Android.Runtime.Register ("createDummyPbufferSurface", "()V", "GetCreateDummyPbufferSurfaceHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void CreateDummyPbufferSurface ();

	/// <summary>
	/// The (II)V descriptor takes two Java ints, width then height in that order, and returns
	/// nothing.
	/// </summary>
	[global::Android.Runtime.Register ("createPbufferSurface", "(II)V", "GetCreatePbufferSurface_IIHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void CreatePbufferSurface (int width, int height);

	/// <summary>
	/// The two CreateSurface overloads share one Java name and are told apart only by their JNI
	/// descriptors: one takes a SurfaceTexture and the other a Surface. Only the Surface parameter
	/// is declared nullable here.
	/// </summary>
	[global::Android.Runtime.Register ("createSurface", "(Landroid/graphics/SurfaceTexture;)V", "GetCreateSurface_Landroid_graphics_SurfaceTexture_Handler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void CreateSurface (global::Android.Graphics.SurfaceTexture surfaceTexture);

	[global::Android.Runtime.Register ("createSurface", "(Landroid/view/Surface;)V", "GetCreateSurface_Landroid_view_Surface_Handler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void CreateSurface (global::Android.Views.Surface? surface);

	[global::Android.Runtime.Register ("detachCurrent", "()V", "GetDetachCurrentHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void DetachCurrent ();

	[global::Android.Runtime.Register ("makeCurrent", "()V", "GetMakeCurrentHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void MakeCurrent ();

	[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void Release ();

	[global::Android.Runtime.Register ("releaseSurface", "()V", "GetReleaseSurfaceHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void ReleaseSurface ();

	[global::Android.Runtime.Register ("surfaceHeight", "()I", "GetSurfaceHeightHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	int SurfaceHeight ();

	[global::Android.Runtime.Register ("surfaceWidth", "()I", "GetSurfaceWidthHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	int SurfaceWidth ();

	[global::Android.Runtime.Register ("swapBuffers", "()V", "GetSwapBuffersHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void SwapBuffers ();

	/// <summary>
	/// This overload adds one long argument, per the (J)V descriptor, carrying a timestamp in
	/// nanoseconds as its name gives; the no-argument form maps to a separate Java overload.
	/// </summary>
	[global::Android.Runtime.Register ("swapBuffers", "(J)V", "GetSwapBuffers_JHandler:Org.Webrtc.IEglBaseInvoker, ValteRel.Android")]
	void SwapBuffers (long presentationTimeStampNs);
}
