/*
 * Exposes a Java audio-routing manager and its nested Java types to C# by forwarding every call
 * through JNI. Calls from C# look up the Java method by name and signature in the shared member
 * table and invoke it virtually. Calls from Java into managed subclasses go the other way: a
 * static n_ method finds the managed peer for the Java object and calls the matching virtual
 * member, so overrides run. The events interface gets an invoker class that wraps Java
 * implementations, and the two nested enums read their constants from Java static fields on every
 * access.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;


namespace Org.Webrtc.Apprtc
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.webrtc.apprtc']/class[@name='AppRTCAudioManager']"
	[global::Android.Runtime.Register ("org/webrtc/apprtc/AppRTCAudioManager", DoNotGenerateAcw=true)]
	public class AppRTCAudioManager : global::Java.Lang.Object {
		/// <summary>
		/// One member table per Java class; every instance and static call below resolves its
		/// method or field through it by a "name.signature" key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/webrtc/apprtc/AppRTCAudioManager", typeof (AppRTCAudioManager));
		/// <summary>
		/// Handle of the Java class object, read through the member table rather than cached
		/// separately.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime uses the peer-member table to dispatch calls on this instance, so it must
		/// return the table built for this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// When the runtime type of an instance matches ThresholdType, calls go through this class
		/// handle; derived managed types take a different path so their overrides are reached.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type compared against the instance's runtime type to pick the dispatch path
		/// described above.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer says whether this wrapper
		/// takes over and later releases the JNI reference.
		/// </summary>
		protected AppRTCAudioManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getAudioDevices; it stays null until the
		/// connector below first runs.
		/// </summary>
		static Delegate cb_getAudioDevices;
		/// <summary>
		/// Entry point when Java calls getAudioDevices on an object whose class is a managed
		/// subclass; it returns the overridden property's value to Java.
		/// </summary>
		static IntPtr n_GetAudioDevices (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the JNI reference to the Java object belongs to the calling
			// Java frame, not to this wrapper.
			var __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed collection into a new local JNI reference to a Java Set, which
			// becomes the Java return value.
			return global::Android.Runtime.JavaSet<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice>.ToLocalJniHandle (__this.AudioDevices);
		}

		/// <summary>
		/// Named in the Register attribute on AudioDevices, so the runtime calls it by name when
		/// registering native methods for a managed subclass.
		/// </summary>
		static Delegate GetGetAudioDevicesHandler ()
		{
			// Builds the delegate at most once per assignment; later calls return the cached
			// instance.
			if (cb_getAudioDevices == null)
				cb_getAudioDevices = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAudioDevices);
			return cb_getAudioDevices;
		}

		/// <summary>
		/// The set of devices the Java object reports; each read makes a new JNI call, so two reads
		/// may differ if the Java side changed in between.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.ICollection<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> AudioDevices {
			[global::Android.Runtime.Register ("getAudioDevices", "()Ljava/util/Set;", "GetGetAudioDevicesHandler")]
			get {
				// TransferLocalRef hands the returned local reference to the JavaSet wrapper,
				// which releases it, so no DeleteLocalRef is needed here.
				return global::Android.Runtime.JavaSet<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAudioDevices.()Ljava/util/Set;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getSelectedAudioDevice; it follows the
		/// same lazy pattern as cb_getAudioDevices.
		/// </summary>
		static Delegate cb_getSelectedAudioDevice;
		static IntPtr n_GetSelectedAudioDevice (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a local reference to the Java enum constant behind the managed value, or a
			// null handle if the override returned null.
			return JNIEnv.ToLocalJniHandle (__this.SelectedAudioDevice);
		}

		static Delegate GetGetSelectedAudioDeviceHandler ()
		{
			if (cb_getSelectedAudioDevice == null)
				cb_getSelectedAudioDevice = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedAudioDevice);
			return cb_getSelectedAudioDevice;
		}

		/// <summary>
		/// Invoked virtually, so a Java subclass's override of getSelectedAudioDevice is honoured.
		/// </summary>
		public virtual unsafe global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice SelectedAudioDevice {
			[global::Android.Runtime.Register ("getSelectedAudioDevice", "()Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;", "GetGetSelectedAudioDeviceHandler")]
			get {
				// GetObject maps the returned Java enum constant to its managed AudioDevice
				// wrapper and takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSelectedAudioDevice.()Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc.apprtc']/class[@name='AppRTCAudioManager']/method[@name='create' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("create", "(Landroid/content/Context;)Lorg/webrtc/apprtc/AppRTCAudioManager;", "")]
		public static unsafe global::Org.Webrtc.Apprtc.AppRTCAudioManager Create (global::Android.Content.Context context)
		{
			// The key joins the Java method name and its JNI signature; it must match the Java
			// static method exactly or the lookup fails at call time.
			const string __id = "create.(Landroid/content/Context;)Lorg/webrtc/apprtc/AppRTCAudioManager;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a null JNI reference, so the Java factory receives
				// null rather than the call failing here.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Static invocation: no instance is needed, and the result is a local reference to
				// the new Java manager.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The wrapper takes the local reference from the call; for a Java null result this
				// yields a null managed value.
				return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed context wrapper reachable until the JNI call returns, so its
				// Java reference cannot be released while the call is still using the handle.
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to selectAudioDevice on a managed subclass; like the
		/// others it is filled lazily by its connector.
		/// </summary>
		static Delegate cb_selectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_;
		/// <summary>
		/// Receives raw JNI handles from Java, wraps them, and calls the virtual SelectAudioDevice
		/// so a managed override runs.
		/// </summary>
		static void n_SelectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_device)
		{
			global::Org.Webrtc.Apprtc.AppRTCAudioManager __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The device handle is borrowed from the Java frame, hence DoNotTransfer; a null
			// handle yields a null device.
			global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice device = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (native_device, JniHandleOwnership.DoNotTransfer);
			__this.SelectAudioDevice (device);
		}

		static Delegate GetSelectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Handler ()
		{
			if (cb_selectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_ == null)
				cb_selectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SelectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_);
			return cb_selectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_;
		}

		/// <summary>
		/// Sends the chosen device to the Java manager; the third Register argument names the
		/// connector that serves Java-to-managed calls.
		/// </summary>
		[global::Android.Runtime.Register ("selectAudioDevice", "(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;)V", "GetSelectAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Handler")]
		public virtual unsafe void SelectAudioDevice (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice device)
		{
			const string __id = "selectAudioDevice.(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the Java handle of the enum constant, or a null reference when device is
				// null.
				__args [0] = new JniArgumentValue ((device == null) ? IntPtr.Zero : ((global::Java.Lang.Object) device).Handle);
				// Virtual invoke, so a Java override of selectAudioDevice runs on the Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Stops the device wrapper from being collected while Java still reads its handle.
				GC.KeepAlive (device);
			}
		}

		static Delegate cb_setDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_;
		static void n_SetDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_defaultDevice)
		{
			global::Org.Webrtc.Apprtc.AppRTCAudioManager __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice defaultDevice = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (native_defaultDevice, JniHandleOwnership.DoNotTransfer);
			__this.SetDefaultAudioDevice (defaultDevice);
		}

		static Delegate GetSetDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Handler ()
		{
			if (cb_setDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_ == null)
				cb_setDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_);
			return cb_setDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_;
		}

		/// <summary>
		/// Same argument marshalling and KeepAlive pattern as SelectAudioDevice, but for the Java
		/// setDefaultAudioDevice method.
		/// </summary>
		[global::Android.Runtime.Register ("setDefaultAudioDevice", "(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;)V", "GetSetDefaultAudioDevice_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Handler")]
		public virtual unsafe void SetDefaultAudioDevice (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice defaultDevice)
		{
			const string __id = "setDefaultAudioDevice.(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((defaultDevice == null) ? IntPtr.Zero : ((global::Java.Lang.Object) defaultDevice).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (defaultDevice);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to start on a managed subclass.
		/// </summary>
		static Delegate cb_start_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_;
		static void n_Start_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audioManagerEvents)
		{
			global::Org.Webrtc.Apprtc.AppRTCAudioManager __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the listener handle as IAudioManagerEvents; when the Java object is not
			// managed, the interface's Register attribute points to IAudioManagerEventsInvoker for
			// the wrapper.
			global::Org.Webrtc.Apprtc.AppRTCAudioManager.IAudioManagerEvents audioManagerEvents = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.IAudioManagerEvents> (native_audioManagerEvents, JniHandleOwnership.DoNotTransfer);
			__this.Start (audioManagerEvents);
		}

		static Delegate GetStart_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_Handler ()
		{
			if (cb_start_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_ == null)
				cb_start_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Start_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_);
			return cb_start_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_;
		}

		/// <summary>
		/// Hands a listener to the Java start method; a managed listener crosses as its Java peer
		/// handle, and the Java side can call back through OnAudioDeviceChanged.
		/// </summary>
		[global::Android.Runtime.Register ("start", "(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerEvents;)V", "GetStart_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioManagerEvents_Handler")]
		public virtual unsafe void Start (global::Org.Webrtc.Apprtc.AppRTCAudioManager.IAudioManagerEvents audioManagerEvents)
		{
			const string __id = "start.(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerEvents;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((audioManagerEvents == null) ? IntPtr.Zero : ((global::Java.Lang.Object) audioManagerEvents).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (audioManagerEvents);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to stop on a managed subclass.
		/// </summary>
		static Delegate cb_stop;
		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Webrtc.Apprtc.AppRTCAudioManager __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop ();
		}

		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Stop);
			return cb_stop;
		}

		/// <summary>
		/// No arguments, so null is passed for the argument array and nothing needs KeepAlive.
		/// </summary>
		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler")]
		public virtual unsafe void Stop ()
		{
			// Virtual invoke, so a Java override of stop runs.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java calls to updateAudioDeviceState on a managed subclass.
		/// </summary>
		static Delegate cb_updateAudioDeviceState;
		static void n_UpdateAudioDeviceState (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Webrtc.Apprtc.AppRTCAudioManager __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateAudioDeviceState ();
		}

		static Delegate GetUpdateAudioDeviceStateHandler ()
		{
			if (cb_updateAudioDeviceState == null)
				cb_updateAudioDeviceState = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UpdateAudioDeviceState);
			return cb_updateAudioDeviceState;
		}

		/// <summary>
		/// Calls the Java updateAudioDeviceState method with no arguments; whatever it changes is
		/// visible only through later reads or listener callbacks.
		/// </summary>
		[global::Android.Runtime.Register ("updateAudioDeviceState", "()V", "GetUpdateAudioDeviceStateHandler")]
		public virtual unsafe void UpdateAudioDeviceState ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateAudioDeviceState.()V", this, null);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='org.webrtc.apprtc']/class[@name='AppRTCAudioManager']/interface[@name='AppRTCAudioManager.AudioManagerEvents']"
		[Register ("org/webrtc/apprtc/AppRTCAudioManager$AudioManagerEvents", "", "Org.Webrtc.Apprtc.AppRTCAudioManager/IAudioManagerEventsInvoker")]
		public interface IAudioManagerEvents : IJavaObject, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc.apprtc']/class[@name='AppRTCAudioManager']/interface[@name='AppRTCAudioManager.AudioManagerEvents']/method[@name='onAudioDeviceChanged' and count(parameter)=2 and parameter[1][@type='org.webrtc.apprtc.AppRTCAudioManager.AudioDevice'] and parameter[2][@type='java.util.Set<org.webrtc.apprtc.AppRTCAudioManager.AudioDevice>']]"
			[Register ("onAudioDeviceChanged", "(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;Ljava/util/Set;)V", "GetOnAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_Handler:Org.Webrtc.Apprtc.AppRTCAudioManager/IAudioManagerEventsInvoker, ValteRel.Android")]
			void OnAudioDeviceChanged (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice selectedAudioDevice, global::System.Collections.Generic.ICollection<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> availableAudioDevices);
		}

		/// <summary>
		/// Wraps a Java object that implements AudioManagerEvents but has no managed peer, so C#
		/// code can call it through the interface.
		/// </summary>
		[global::Android.Runtime.Register ("org/webrtc/apprtc/AppRTCAudioManager$AudioManagerEvents", DoNotGenerateAcw=true)]
		internal class IAudioManagerEventsInvoker : global::Java.Lang.Object, IAudioManagerEvents {
			/// <summary>
			/// The member table for the interface itself, used to resolve the interface's class
			/// handle for the instance-of check.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("org/webrtc/apprtc/AppRTCAudioManager$AudioManagerEvents", typeof (IAudioManagerEventsInvoker));

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the instance's own class reference; this instance field hides the outer
				// class's static class_ref inside this type.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's runtime class, created in the constructor
			/// and released in Dispose; method IDs are looked up against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Lets callers get an IAudioManagerEvents for a raw handle; the runtime picks or
			/// creates the wrapper.
			/// </summary>
			public static IAudioManagerEvents GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return GetObject<IAudioManagerEvents> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, so an object that does not
			/// implement the interface is rejected before any wrapper exists.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// The check uses the interface's class, so any Java class implementing
				// AudioManagerEvents passes, whatever its concrete type.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "org.webrtc.apprtc.AppRTCAudioManager.AudioManagerEvents"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference exactly once: the field is zeroed after
			/// deletion, so a second Dispose skips the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The handle is checked by Validate before the base constructor stores it.
			/// </summary>
			public IAudioManagerEventsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is only valid in the current JNI
				// frame.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// A global reference keeps the class usable across threads and calls, which the
				// cached method ID below depends on.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is no longer needed once the global one exists; deleting it
				// avoids using up the frame's local-reference slots.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate for Java-to-managed dispatch of onAudioDeviceChanged, used when a
			/// managed type implements the interface.
			/// </summary>
			static Delegate cb_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_;
			static void n_OnAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selectedAudioDevice, IntPtr native_availableAudioDevices)
			{
				global::Org.Webrtc.Apprtc.AppRTCAudioManager.IAudioManagerEvents __this = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.IAudioManagerEvents> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice selectedAudioDevice = global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (native_selectedAudioDevice, JniHandleOwnership.DoNotTransfer);
				// Wraps the Java Set as a managed collection without taking ownership, since the
				// Java caller owns the reference.
				global::System.Collections.Generic.ICollection<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> availableAudioDevices = global::Android.Runtime.JavaSet<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice>.FromJniHandle (native_availableAudioDevices, JniHandleOwnership.DoNotTransfer);
				__this.OnAudioDeviceChanged (selectedAudioDevice, availableAudioDevices);
			}

#pragma warning disable 0169
			static Delegate GetOnAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_Handler ()
			{
				if (cb_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_ == null)
					cb_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_);
				return cb_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_;
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per invoker instance; zero means not yet resolved.
			/// </summary>
			IntPtr id_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_;
			public unsafe void OnAudioDeviceChanged (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice selectedAudioDevice, global::System.Collections.Generic.ICollection<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> availableAudioDevices)
			{
				// Looks up the ID on the object's actual class the first time only, so later calls
				// skip the lookup.
				if (id_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_ == IntPtr.Zero)
					id_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_ = JNIEnv.GetMethodID (class_ref, "onAudioDeviceChanged", "(Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;Ljava/util/Set;)V");
				// Creates a new local reference holding a Java Set built from the managed
				// collection; it must be freed after the call.
				IntPtr native_availableAudioDevices = global::Android.Runtime.JavaSet<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice>.ToLocalJniHandle (availableAudioDevices);
				JValue* __args = stackalloc JValue [2];
				// The device is passed as its Java peer reference.
				__args [0] = new JValue (selectedAudioDevice);
				__args [1] = new JValue (native_availableAudioDevices);
				JNIEnv.CallVoidMethod (Handle, id_onAudioDeviceChanged_Lorg_webrtc_apprtc_AppRTCAudioManager_AudioDevice_Ljava_util_Set_, __args);
				// Frees the Set reference after the call, which keeps repeated callbacks in one
				// JNI frame from piling up local references.
				JNIEnv.DeleteLocalRef (native_availableAudioDevices);
			}
		}

		/// <summary>
		/// Managed view of the Java AudioManagerState enum; instances are only created by the
		/// runtime from existing Java constants.
		/// </summary>
		[global::Android.Runtime.Register ("org/webrtc/apprtc/AppRTCAudioManager$AudioManagerState", DoNotGenerateAcw=true)]
		public sealed class AudioManagerState : global::Java.Lang.Enum {

			/// <summary>
			/// Member table for the enum class, used for its static fields and static methods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("org/webrtc/apprtc/AppRTCAudioManager$AudioManagerState", typeof (AudioManagerState));
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so code outside this assembly cannot create a state directly and gets one
			/// only from the properties or methods below.
			/// </summary>
			internal AudioManagerState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Each read fetches the Java static field again and wraps the returned local
			/// reference; nothing is cached on the managed side.
			/// </summary>
			[global::Android.Runtime.Register ("PREINITIALIZED")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState Preinitialized {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState> (_members.StaticFields.GetObjectValue ("PREINITIALIZED.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("RUNNING")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState Running {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState> (_members.StaticFields.GetObjectValue ("RUNNING.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("UNINITIALIZED")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState Uninitialized {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState> (_members.StaticFields.GetObjectValue ("UNINITIALIZED.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Looks up a constant by its Java name; a name that matches no constant makes the Java
			/// valueOf call fail.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;", "")]
			public static unsafe global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;";
				// Copies the managed string into a new Java string local reference.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java string is freed in finally, so it is released whether the call
					// succeeds or throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Calls Java values(), which returns a new array each time, then converts it to a
			/// managed array of wrappers.
			/// </summary>
			[Register ("values", "()[Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;", "")]
			public static unsafe global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState[] Values ()
			{
				const string __id = "values.()[Lorg/webrtc/apprtc/AppRTCAudioManager$AudioManagerState;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray takes ownership of the array reference and converts each element to an
				// AudioManagerState.
				return (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioManagerState));
			}
		}

		/// <summary>
		/// Managed view of the Java AudioDevice enum used by the manager's selection methods and by
		/// the listener callback.
		/// </summary>
		[global::Android.Runtime.Register ("org/webrtc/apprtc/AppRTCAudioManager$AudioDevice", DoNotGenerateAcw=true)]
		public sealed class AudioDevice : global::Java.Lang.Enum {

			static readonly JniPeerMembers _members = new XAPeerMembers ("org/webrtc/apprtc/AppRTCAudioManager$AudioDevice", typeof (AudioDevice));
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal AudioDevice (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// As with the state constants, each read returns a wrapper for the Java static field
			/// fetched again over JNI.
			/// </summary>
			[global::Android.Runtime.Register ("BLUETOOTH")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice Bluetooth {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (_members.StaticFields.GetObjectValue ("BLUETOOTH.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("EARPIECE")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice Earpiece {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (_members.StaticFields.GetObjectValue ("EARPIECE.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("NONE")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice None {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (_members.StaticFields.GetObjectValue ("NONE.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("SPEAKER_PHONE")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice SpeakerPhone {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (_members.StaticFields.GetObjectValue ("SPEAKER_PHONE.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("WIRED_HEADSET")]
			public static global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice WiredHeadset {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (_members.StaticFields.GetObjectValue ("WIRED_HEADSET.Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// A name with no matching constant makes the Java call fail; the string local
			/// reference is freed in finally either way.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;", "")]
			public static unsafe global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Returns a new managed array on each call, built from the array Java's values()
			/// returns.
			/// </summary>
			[Register ("values", "()[Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;", "")]
			public static unsafe global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice[] Values ()
			{
				const string __id = "values.()[Lorg/webrtc/apprtc/AppRTCAudioManager$AudioDevice;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The cast relies on GetArray building an array whose element type is AudioDevice,
				// as requested by the last argument.
				return (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.Webrtc.Apprtc.AppRTCAudioManager.AudioDevice));
			}

		}
	}
}
