/*
 * Binds the Java Loggable callback. A Java.Lang.Object subclass implementing it can be handed to
 * Java, which then delivers log lines through OnLogMessage as message, Severity and tag, in that
 * order, any of which may be null.
 */
using Android.Runtime;

namespace Org.Webrtc;

[global::Android.Runtime.Register ("org/webrtc/Loggable", "", "Org.Webrtc.ILoggableInvoker")]
public interface ILoggable : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	[global::Android.Runtime.Register ("onLogMessage", "(Ljava/lang/String;Lorg/webrtc/Logging$Severity;Ljava/lang/String;)V", "GetOnLogMessage_Ljava_lang_String_Lorg_webrtc_Logging_Severity_Ljava_lang_String_Handler:Org.Webrtc.ILoggableInvoker, ValteRel.Android")]
	void OnLogMessage (string? message, global::Org.Webrtc.Logging.Severity? severity, string? tag);
}
