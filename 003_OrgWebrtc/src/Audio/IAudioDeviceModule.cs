/*
 * Binds the Java audio device module type to .NET: each member below forwards to the Java method
 * named in its Register attribute, and Java objects of this type are wrapped through the invoker
 * class named on the interface.
 */
using Android.Runtime;

namespace Org.Webrtc.Audio;

[global::Android.Runtime.Register ("org/webrtc/audio/AudioDeviceModule", "", "Org.Webrtc.Audio.IAudioDeviceModuleInvoker")]
public interface IAudioDeviceModule : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	long NativeAudioDeviceModulePointer {
		// The ()J descriptor means the Java getter takes no arguments and returns a 64-bit long,
		// which is handed back as is.
		[global::Android.Runtime.Register ("getNativeAudioDeviceModulePointer", "()J", "GetGetNativeAudioDeviceModulePointerHandler:Org.Webrtc.Audio.IAudioDeviceModuleInvoker, ValteRel.Android")] get;
	}

	[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler:Org.Webrtc.Audio.IAudioDeviceModuleInvoker, ValteRel.Android")]
	void Release ();

	[global::Android.Runtime.Register ("setMicrophoneMute", "(Z)V", "GetSetMicrophoneMute_ZHandler:Org.Webrtc.Audio.IAudioDeviceModuleInvoker, ValteRel.Android")]
	void SetMicrophoneMute (bool mute);

	[global::Android.Runtime.Register ("setSpeakerMute", "(Z)V", "GetSetSpeakerMute_ZHandler:Org.Webrtc.Audio.IAudioDeviceModuleInvoker, ValteRel.Android")]
	void SetSpeakerMute (bool mute);
}
