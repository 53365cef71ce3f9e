/*
 * Binds the Java EglBase14$Context type, adding to IEglBaseContext a getter for the raw
 * android.opengl EGLContext, which may come back null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/EglBase14$Context", "", "Org.Webrtc.IEglBase14ContextInvoker")]
public interface IEglBase14Context : global::Org.Webrtc.IEglBaseContext {

	global::Android.Opengl.EGLContext? RawContext {
		[global::Android.Runtime.Register ("getRawContext", "()Landroid/opengl/EGLContext;", "GetGetRawContextHandler:Org.Webrtc.IEglBase14ContextInvoker, ValteRel.Android")] get;
	}
}
