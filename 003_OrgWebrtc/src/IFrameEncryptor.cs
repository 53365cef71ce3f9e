/*
 * Binds the Java FrameEncryptor type, exposing only a read-only long from getNativeFrameEncryptor
 * per the ()J descriptor; this interface performs no encryption itself.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/FrameEncryptor", "", "Org.Webrtc.IFrameEncryptorInvoker")]
public interface IFrameEncryptor : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	long NativeFrameEncryptor {
		[global::Android.Runtime.Register ("getNativeFrameEncryptor", "()J", "GetGetNativeFrameEncryptorHandler:Org.Webrtc.IFrameEncryptorInvoker, ValteRel.Android")] get;
	}
}
