/*
 * Binds the Java NetworkControllerFactoryFactory type, whose one method,
 * createNativeNetworkControllerFactory, takes no arguments and returns a 64-bit long per its ()J
 * descriptor, left to the caller to use.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/NetworkControllerFactoryFactory", "", "Org.Webrtc.INetworkControllerFactoryFactoryInvoker")]
public interface INetworkControllerFactoryFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("createNativeNetworkControllerFactory", "()J", "GetCreateNativeNetworkControllerFactoryHandler:Org.Webrtc.INetworkControllerFactoryFactoryInvoker, ValteRel.Android")]
	long CreateNativeNetworkControllerFactory ();
}
