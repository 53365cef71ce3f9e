/*
 * Binds the Java RefCounted type with two no-argument void methods, retain and release. No count
 * is kept on this side; any count lives in the Java implementation.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/RefCounted", "", "Org.Webrtc.IRefCountedInvoker")]
public interface IRefCounted : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler:Org.Webrtc.IRefCountedInvoker, ValteRel.Android")]
	void Release ();

	[global::Android.Runtime.Register ("retain", "()V", "GetRetainHandler:Org.Webrtc.IRefCountedInvoker, ValteRel.Android")]
	void Retain ();
}
