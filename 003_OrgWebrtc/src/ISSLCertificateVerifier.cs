/*
 * Binds the Java SSLCertificateVerifier. Verify sends the certificate as a Java byte array, per
 * the ([B)Z descriptor, and returns the Java boolean result.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/SSLCertificateVerifier", "", "Org.Webrtc.ISSLCertificateVerifierInvoker")]
public interface ISSLCertificateVerifier : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("verify", "([B)Z", "GetVerify_arrayBHandler:Org.Webrtc.ISSLCertificateVerifierInvoker, ValteRel.Android")]
	bool Verify (byte[]? certificate);
}
