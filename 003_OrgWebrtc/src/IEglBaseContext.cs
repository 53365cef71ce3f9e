/*
 * Binds the shared Java EglBase$Context base type, whose only member returns a 64-bit long per the
 * ()J descriptor; IEglBase10Context and IEglBase14Context both extend it.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/EglBase$Context", "", "Org.Webrtc.IEglBaseContextInvoker")]
public interface IEglBaseContext : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	long NativeEglContext {
		[global::Android.Runtime.Register ("getNativeEglContext", "()J", "GetGetNativeEglContextHandler:Org.Webrtc.IEglBaseContextInvoker, ValteRel.Android")] get;
	}
}
