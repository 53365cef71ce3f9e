/*
 * Binds the Java NativeLibraryLoader type; Load passes a library name as a Java string and returns
 * the Java boolean, per the (Ljava/lang/String;)Z descriptor.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/NativeLibraryLoader", "", "Org.Webrtc.INativeLibraryLoaderInvoker")]
public interface INativeLibraryLoader : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("load", "(Ljava/lang/String;)Z", "GetLoad_Ljava_lang_String_Handler:Org.Webrtc.INativeLibraryLoaderInvoker, ValteRel.Android")]
	bool Load (string? name);
}
