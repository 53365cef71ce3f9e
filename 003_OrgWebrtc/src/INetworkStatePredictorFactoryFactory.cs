/*
 * Binds the Java NetworkStatePredictorFactoryFactory type, whose single method,
 * createNativeNetworkStatePredictorFactory, takes no arguments and returns a 64-bit long per its
 * ()J descriptor, passed back to the caller uninterpreted.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/NetworkStatePredictorFactoryFactory", "", "Org.Webrtc.INetworkStatePredictorFactoryFactoryInvoker")]
public interface INetworkStatePredictorFactoryFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("createNativeNetworkStatePredictorFactory", "()J", "GetCreateNativeNetworkStatePredictorFactoryHandler:Org.Webrtc.INetworkStatePredictorFactoryFactoryInvoker, ValteRel.Android")]
	long CreateNativeNetworkStatePredictorFactory ();
}
