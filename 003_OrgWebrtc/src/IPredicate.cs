/*
 * Binds the generic Java Predicate<T>. Because Java erases T, the test method takes
 * java.lang.Object and this side is non-generic, so implementers must cast the argument
 * themselves.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/Predicate", "", "Org.Webrtc.IPredicateInvoker")]
[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
public interface IPredicate : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("test", "(Ljava/lang/Object;)Z", "GetTest_Ljava_lang_Object_Handler:Org.Webrtc.IPredicateInvoker, ValteRel.Android")]
	bool Test (global::Java.Lang.Object? arg);
}
