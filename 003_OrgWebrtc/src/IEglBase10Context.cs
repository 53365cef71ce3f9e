/*
 * Binds the Java EglBase10$Context type, adding to IEglBaseContext a getter for the raw context
 * from the javax.microedition.khronos.egl API, which may return null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/EglBase10$Context", "", "Org.Webrtc.IEglBase10ContextInvoker")]
public interface IEglBase10Context : global::Org.Webrtc.IEglBaseContext {

	global::Javax.Microedition.Khronos.Egl.EGLContext? RawContext {
		[global::Android.Runtime.Register ("getRawContext", "()Ljavax/microedition/khronos/egl/EGLContext;", "GetGetRawContextHandler:Org.Webrtc.IEglBase10ContextInvoker, ValteRel.Android")] get;
	}
}
