/*
 * Binds the Java NativePeerConnectionFactory type, whose single method takes nothing and returns a
 * 64-bit long per its ()J descriptor; nothing here reads or frees that value.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/NativePeerConnectionFactory", "", "Org.Webrtc.INativePeerConnectionFactoryInvoker")]
public interface INativePeerConnectionFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("createNativePeerConnection", "()J", "GetCreateNativePeerConnectionHandler:Org.Webrtc.INativePeerConnectionFactoryInvoker, ValteRel.Android")]
	long CreateNativePeerConnection ();
}
