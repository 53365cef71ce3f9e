/*
 * Binds the Java FrameDecryptor type, exposing only a read-only long from getNativeFrameDecryptor
 * per the ()J descriptor; this interface performs no decryption itself.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/FrameDecryptor", "", "Org.Webrtc.IFrameDecryptorInvoker")]
public interface IFrameDecryptor : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	long NativeFrameDecryptor {
		[global::Android.Runtime.Register ("getNativeFrameDecryptor", "()J", "GetGetNativeFrameDecryptorHandler:Org.Webrtc.IFrameDecryptorInvoker, ValteRel.Android")] get;
	}
}
