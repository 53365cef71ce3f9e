/*
 * Binds a Java interface with one method, createNative, whose ()J descriptor returns a 64-bit long
 * to the caller as is; Java objects of this type are wrapped by the named invoker.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/FecControllerFactoryFactoryInterface", "", "Org.Webrtc.IFecControllerFactoryFactoryInterfaceInvoker")]
public interface IFecControllerFactoryFactoryInterface : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("createNative", "()J", "GetCreateNativeHandler:Org.Webrtc.IFecControllerFactoryFactoryInterfaceInvoker, ValteRel.Android")]
	long CreateNative ();
}
