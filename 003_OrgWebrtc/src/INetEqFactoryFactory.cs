/*
 * Binds the Java NetEqFactoryFactory type with one no-argument method that returns a 64-bit long
 * per the ()J descriptor; the value is passed through without interpretation.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/NetEqFactoryFactory", "", "Org.Webrtc.INetEqFactoryFactoryInvoker")]
public interface INetEqFactoryFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("createNativeNetEqFactory", "()J", "GetCreateNativeNetEqFactoryHandler:Org.Webrtc.INetEqFactoryFactoryInvoker, ValteRel.Android")]
	long CreateNativeNetEqFactory ();
}
