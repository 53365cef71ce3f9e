/*
 * Wraps a Java object that implements com.valterel.OnValteRelEvent so managed code can use it as
 * IOnValteRelEvent, and also holds static entry points that take the same events in raw JNI form
 * and hand them to a managed implementation. Each event follows one pattern: a static delegate
 * cache, a per-instance method ID, a getter that builds the delegate once, an n_ entry point that
 * turns borrowed JNI handles into managed values before calling the interface, and a public method
 * that does the reverse. The public method looks up its Java method once, builds a JValue argument
 * block, calls, and frees the local references it made. Construction must succeed before any
 * outbound call, because every method ID is resolved against the class reference the constructor
 * captures and Dispose releases.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
namespace Com.Valterel {
	/// <summary>
	/// Binds this type to the Java interface name. DoNotGenerateAcw=true stops the build from
	/// emitting an Android Callable Wrapper for it, because it only wraps Java objects that already
	/// exist.
	/// </summary>
	[Register ("com/valterel/OnValteRelEvent", DoNotGenerateAcw=true)]
	internal class IOnValteRelEventInvoker : global::Java.Lang.Object, IOnValteRelEvent {
		/// <summary>
		/// One member table shared by all instances, keyed by the JNI name of the interface and
		/// tied to this managed type. java_class_ref, JniPeerMembers and ThresholdType all read
		/// from it, so it must exist before any instance is built.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/valterel/OnValteRelEvent", typeof (IOnValteRelEventInvoker));
		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object, not to the interface.
		/// The constructor sets it and Dispose clears it. Every GetMethodID call in this class
		/// resolves against it, so it must be non-zero whenever an outbound event method runs.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Class of the interface itself, resolved through the member table. Only Validate uses it,
		/// to check that a handle implements com.valterel.OnValteRelEvent.
		/// </summary>
		static IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;
		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base. The two attributes only hide
		/// the member from the debugger and from editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers => _members;
		/// <summary>
		/// Reports the class captured at construction, so the base sees the object's real runtime
		/// class rather than the interface.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => class_ref;
		/// <summary>
		/// The managed type recorded in the member table, which is this invoker type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;
		/// <summary>
		/// Returns the managed IOnValteRelEvent for an existing handle. transfer states who owns
		/// the handle's reference: with DoNotTransfer the caller keeps it and must still release
		/// it.
		/// </summary>
		public static IOnValteRelEvent? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Delegates to the runtime lookup, which yields the managed peer for the handle. The
			// result is nullable, so callers must check it before use.
			return Java.Lang.Object.GetObject<IOnValteRelEvent> (handle, transfer);
		}
		/// <summary>
		/// Runs as the argument to the base constructor, before any instance field is set. A handle
		/// whose object does not implement the interface is therefore rejected before the base
		/// takes ownership of it. On success it returns the handle unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The check is made against the interface class from the member table. The exception
			// message names the object's actual Java class, so the wrong type can be seen at a
			// glance.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (
					"Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) +
					"' to type 'com.valterel.OnValteRelEvent'.");
			return handle;
		}
		/// <summary>
		/// Releases the global class reference and then lets the base release the object handle.
		/// Outbound methods depend on class_ref, so they must not run after this point.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Skips the delete when no reference is held, for example on a second Dispose. Zeroing
			// the field just after makes the method safe to repeat without deleting twice.
			if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// Base disposal comes last, so Handle stays valid while this class cleans up its own
			// reference.
			base.Dispose (disposing);
		}
		/// <summary>
		/// transfer follows JniHandleOwnership: it tells the base whether to take over the caller's
		/// reference or leave it with the caller. Validate runs first as the base argument, so an
		/// unsuitable handle throws InvalidCastException before any state exists.
		/// </summary>
		public IOnValteRelEventInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns only a local reference, which would not outlive the current
			// JNI frame. It is therefore promoted to a global reference stored in class_ref.
			var type = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (type);
			// The local class reference is freed now that the global one holds the class. This
			// keeps each construction from using up a slot in the limited JNI local reference
			// table.
			JNIEnv.DeleteLocalRef (type);
		}
		#pragma warning disable 0169
		static Delegate cb_onACTVTransferFailure_JLjava_lang_String_I;
		#pragma warning restore 0169
		/// <summary>
		/// Per-instance JNI method ID for onACTVTransferFailure, zero until the first outbound
		/// call. It is per instance because it is resolved against this instance's class_ref.
		/// </summary>
		IntPtr id_onACTVTransferFailure_JLjava_lang_String_I;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnACTVTransferFailure_JLjava_lang_String_IHandler ()
		{
			if (cb_onACTVTransferFailure_JLjava_lang_String_I == null)
				cb_onACTVTransferFailure_JLjava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLI_V) n_OnACTVTransferFailure_JLjava_lang_String_I);
			return cb_onACTVTransferFailure_JLjava_lang_String_I;
		}

		/// <summary>
		/// Receives onACTVTransferFailure in raw JNI form. The this handle and the reason handle
		/// are borrowed from the caller, so both are read with DoNotTransfer and never freed here.
		/// The this handle is mapped to its managed IOnValteRelEvent peer, and sessionId and code
		/// pass through as plain values.
		/// </summary>
		static void n_OnACTVTransferFailure_JLjava_lang_String_I (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_reason, int code)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java characters into a new managed string. A null Java reference yields a
			// null reason, which the nullable parameter accepts.
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			__this.OnACTVTransferFailure (sessionId, reason, code);
		}
		/// <summary>
		/// Calls onACTVTransferFailure on the wrapped Java object. The descriptor
		/// (JLjava/lang/String;I)V means long, String, int, returning void, and the three JValue
		/// slots are filled in exactly that order. Swapping two slots would make JNI read a handle
		/// as a number.
		/// </summary>
		public unsafe void OnACTVTransferFailure (long sessionId, string? reason, int code)
		{
			// The method ID is looked up once per instance and then reused. GetMethodID searches
			// class_ref by name and descriptor, so a name or signature that the class lacks makes
			// this lookup fail.
			if (id_onACTVTransferFailure_JLjava_lang_String_I == IntPtr.Zero)
				id_onACTVTransferFailure_JLjava_lang_String_I = JNIEnv.GetMethodID (class_ref, "onACTVTransferFailure", "(JLjava/lang/String;I)V");
			// Creates a local Java string that this method owns until the delete after the call.
			IntPtr native_reason = JNIEnv.NewString (reason);
			// The argument block lives on the stack only until the method returns. That is long
			// enough, because CallVoidMethod does not return until the Java method has finished.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_reason);
			__args [2] = new JValue (code);
			// JNI dispatches the call virtually on the Java object, so the implementation in the
			// object's own class runs.
			JNIEnv.CallVoidMethod  (Handle, id_onACTVTransferFailure_JLjava_lang_String_I, __args);
			// Freed after the call and not before, because Java reads the string during the call.
			JNIEnv.DeleteLocalRef (native_reason);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onACTVTransferSuccess, filled lazily by the getter below.
		/// </summary>
		static Delegate cb_onACTVTransferSuccess_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onACTVTransferSuccess on this instance's class, zero until first use.
		/// </summary>
		IntPtr id_onACTVTransferSuccess_J;
		/// <summary>
		/// _JniMarshal_PPJ_V is the shape for the two pointers plus one long, returning void.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnACTVTransferSuccess_JHandler ()
		{
			if (cb_onACTVTransferSuccess_J == null)
				cb_onACTVTransferSuccess_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnACTVTransferSuccess_J);
			return cb_onACTVTransferSuccess_J;
		}

		/// <summary>
		/// The only argument is a long, so nothing needs converting or freeing. The managed peer is
		/// looked up and called in one expression.
		/// </summary>
		static void n_OnACTVTransferSuccess_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnACTVTransferSuccess (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V takes a single long slot, so there are no references to create or
		/// release.
		/// </summary>
		public unsafe void OnACTVTransferSuccess (long sessionId)
		{
			if (id_onACTVTransferSuccess_J == IntPtr.Zero)
				id_onACTVTransferSuccess_J = JNIEnv.GetMethodID (class_ref, "onACTVTransferSuccess", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onACTVTransferSuccess_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onAudioDeviceChanged, created on the first getter call.
		/// </summary>
		static Delegate cb_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onAudioDeviceChanged, resolved on first outbound use.
		/// </summary>
		IntPtr id_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_;
		/// <summary>
		/// _JniMarshal_PPLL_V: both Java arguments are object references, the enum constant and the
		/// Set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_Handler ()
		{
			if (cb_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_ == null)
				cb_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_);
			return cb_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_;
		}

		/// <summary>
		/// The enum constant is mapped to its managed binding object with GetObject. The Java Set
		/// is turned into an ICollection by JavaSet.FromJniHandle. Both handles are borrowed, hence
		/// DoNotTransfer on each.
		/// </summary>
		static void n_OnAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audioDevice, IntPtr native_devices)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Valterel.ValteRelEnumDefine.AudioDevice? audioDevice = global::Java.Lang.Object.GetObject<global::Com.Valterel.ValteRelEnumDefine.AudioDevice> (native_audioDevice, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<global::Com.Valterel.ValteRelEnumDefine.AudioDevice>? devices = global::Android.Runtime.JavaSet<global::Com.Valterel.ValteRelEnumDefine.AudioDevice>.FromJniHandle (native_devices, JniHandleOwnership.DoNotTransfer);
			__this.OnAudioDeviceChanged (audioDevice, devices);
		}
		/// <summary>
		/// Outbound form of the audio device change. The descriptor refers to the nested Java enum
		/// as ValteRelEnumDefine$AudioDevice.
		/// </summary>
		public unsafe void OnAudioDeviceChanged (global::Com.Valterel.ValteRelEnumDefine.AudioDevice? audioDevice, global::System.Collections.Generic.ICollection<global::Com.Valterel.ValteRelEnumDefine.AudioDevice>? devices)
		{
			if (id_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_ == IntPtr.Zero)
				id_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_ = JNIEnv.GetMethodID (class_ref, "onAudioDeviceChanged", "(Lcom/valterel/ValteRelEnumDefine$AudioDevice;Ljava/util/Set;)V");
			// ToLocalJniHandle produces a local reference for the collection, which this method
			// frees after the call. audioDevice needs no such step because JValue takes the bound
			// Java object directly.
			IntPtr native_devices = global::Android.Runtime.JavaSet<global::Com.Valterel.ValteRelEnumDefine.AudioDevice>.ToLocalJniHandle (devices);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (audioDevice);
			__args [1] = new JValue (native_devices);
			JNIEnv.CallVoidMethod  (Handle, id_onAudioDeviceChanged_Lcom_valterel_ValteRelEnumDefine_AudioDevice_Ljava_util_Set_, __args);
			JNIEnv.DeleteLocalRef (native_devices);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onAudioRawCallback.
		/// </summary>
		static Delegate cb_onAudioRawCallback_JIarrayBII;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onAudioRawCallback on this instance's class.
		/// </summary>
		IntPtr id_onAudioRawCallback_JIarrayBII;
		/// <summary>
		/// _JniMarshal_PPJILII_V: long sessionId, int direction, the byte array as a reference L,
		/// then dataLength and samplingFreqHz as ints.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnAudioRawCallback_JIarrayBIIHandler ()
		{
			if (cb_onAudioRawCallback_JIarrayBII == null)
				cb_onAudioRawCallback_JIarrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJILII_V) n_OnAudioRawCallback_JIarrayBII);
			return cb_onAudioRawCallback_JIarrayBII;
		}

		/// <summary>
		/// Reads the Java byte[] into a new managed array, runs the handler, then copies the
		/// managed contents back into the Java array. Bytes the handler changes are therefore
		/// visible to the Java caller once this returns. dataLength and samplingFreqHz pass through
		/// as given; dataLength is not taken from the array length.
		/// </summary>
		static void n_OnAudioRawCallback_JIarrayBII (IntPtr jnienv, IntPtr native__this, long sessionId, int enum_direction, IntPtr native_data, int dataLength, int samplingFreqHz)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? data = (byte[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The double cast hands the array to the non-nullable parameter without a compiler
			// warning. A null array still arrives as null.
			__this.OnAudioRawCallback (sessionId, enum_direction, (byte[])(object)data, dataLength, samplingFreqHz);
			// The copy back happens only when there was a Java array to read. With a null array
			// there is nothing to write into.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
		/// <summary>
		/// Descriptor (JI[BII)V gives five slots: long, int, array reference, int, int. The managed
		/// bytes are copied into a new Java array before the call and copied back after it, so
		/// edits made on the Java side reach the caller's array.
		/// </summary>
		public unsafe void OnAudioRawCallback (long sessionId, int enum_direction, byte[]? data, int dataLength, int samplingFreqHz)
		{
			if (id_onAudioRawCallback_JIarrayBII == IntPtr.Zero)
				id_onAudioRawCallback_JIarrayBII = JNIEnv.GetMethodID (class_ref, "onAudioRawCallback", "(JI[BII)V");
			IntPtr native_data = JNIEnv.NewArray (data);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (enum_direction);
			__args [2] = new JValue (native_data);
			__args [3] = new JValue (dataLength);
			__args [4] = new JValue (samplingFreqHz);
			JNIEnv.CallVoidMethod  (Handle, id_onAudioRawCallback_JIarrayBII, __args);
			// The copy back and the release of the Java array are tied together and run only for
			// non-null data.
			if (data != null) {
				JNIEnv.CopyArray (native_data, data);
				JNIEnv.DeleteLocalRef (native_data);
			}
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onDialogStateUpdated.
		/// </summary>
		static Delegate cb_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onDialogStateUpdated, per instance.
		/// </summary>
		IntPtr id_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPLLLL_V: four string references and no primitive arguments.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_OnDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts four borrowed string handles to managed strings in parameter order and passes
		/// them unchanged to the handler. Any of them may come back null.
		/// </summary>
		static void n_OnDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_BLFMonitoredUri, IntPtr native_BLFDialogState, IntPtr native_BLFDialogId, IntPtr native_BLFDialogDirection)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? BLFMonitoredUri = JNIEnv.GetString (native_BLFMonitoredUri, JniHandleOwnership.DoNotTransfer);
			string? BLFDialogState = JNIEnv.GetString (native_BLFDialogState, JniHandleOwnership.DoNotTransfer);
			string? BLFDialogId = JNIEnv.GetString (native_BLFDialogId, JniHandleOwnership.DoNotTransfer);
			string? BLFDialogDirection = JNIEnv.GetString (native_BLFDialogDirection, JniHandleOwnership.DoNotTransfer);
			__this.OnDialogStateUpdated (BLFMonitoredUri, BLFDialogState, BLFDialogId, BLFDialogDirection);
		}
		/// <summary>
		/// Creates four local Java strings and places them in slots 0 to 3, in descriptor order.
		/// After the call all four are freed, in the same order they were created.
		/// </summary>
		public unsafe void OnDialogStateUpdated (string? BLFMonitoredUri, string? BLFDialogState, string? BLFDialogId, string? BLFDialogDirection)
		{
			if (id_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onDialogStateUpdated", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_BLFMonitoredUri = JNIEnv.NewString (BLFMonitoredUri);
			IntPtr native_BLFDialogState = JNIEnv.NewString (BLFDialogState);
			IntPtr native_BLFDialogId = JNIEnv.NewString (BLFDialogId);
			IntPtr native_BLFDialogDirection = JNIEnv.NewString (BLFDialogDirection);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_BLFMonitoredUri);
			__args [1] = new JValue (native_BLFDialogState);
			__args [2] = new JValue (native_BLFDialogId);
			__args [3] = new JValue (native_BLFDialogDirection);
			JNIEnv.CallVoidMethod  (Handle, id_onDialogStateUpdated_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			// Each NewString above made its own local reference, so each needs its own delete.
			// This keeps the number of live local references from growing with every event.
			JNIEnv.DeleteLocalRef (native_BLFMonitoredUri);
			JNIEnv.DeleteLocalRef (native_BLFDialogState);
			JNIEnv.DeleteLocalRef (native_BLFDialogId);
			JNIEnv.DeleteLocalRef (native_BLFDialogDirection);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteAnswered.
		/// </summary>
		static Delegate cb_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteAnswered, cached after the first call.
		/// </summary>
		IntPtr id_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPJLLLLLLZZL_V read left to right: J for sessionId, six L for the caller and
		/// callee names and the two codec strings, ZZ for existsAudio and existsVideo, and a final
		/// L for sipMessage.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_Handler ()
		{
			if (cb_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ == null)
				cb_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLLLLLZZL_V) n_OnInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_);
			return cb_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_;
		}

		/// <summary>
		/// Converts seven borrowed string handles one by one. The long and the two bools arrive
		/// already as managed values, so the handler receives ten arguments in the same order as
		/// the Java method declares them.
		/// </summary>
		static void n_OnInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_callerDisplayName, IntPtr native_caller, IntPtr native_calleeDisplayName, IntPtr native_callee, IntPtr native_audioCodecs, IntPtr native_videoCodecs, bool existsAudio, bool existsVideo, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? callerDisplayName = JNIEnv.GetString (native_callerDisplayName, JniHandleOwnership.DoNotTransfer);
			string? caller = JNIEnv.GetString (native_caller, JniHandleOwnership.DoNotTransfer);
			string? calleeDisplayName = JNIEnv.GetString (native_calleeDisplayName, JniHandleOwnership.DoNotTransfer);
			string? callee = JNIEnv.GetString (native_callee, JniHandleOwnership.DoNotTransfer);
			string? audioCodecs = JNIEnv.GetString (native_audioCodecs, JniHandleOwnership.DoNotTransfer);
			string? videoCodecs = JNIEnv.GetString (native_videoCodecs, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteAnswered (sessionId, callerDisplayName, caller, calleeDisplayName, callee, audioCodecs, videoCodecs, existsAudio, existsVideo, sipMessage);
		}
		/// <summary>
		/// Builds ten JValue slots for the ten-parameter descriptor. Slots 7 and 8 hold the two
		/// bools between videoCodecs and sipMessage, matching ZZ in the descriptor. The seven
		/// strings created before the call are released after it.
		/// </summary>
		public unsafe void OnInviteAnswered (long sessionId, string? callerDisplayName, string? caller, string? calleeDisplayName, string? callee, string? audioCodecs, string? videoCodecs, bool existsAudio, bool existsVideo, string? sipMessage)
		{
			if (id_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ == IntPtr.Zero)
				id_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteAnswered", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZLjava/lang/String;)V");
			IntPtr native_callerDisplayName = JNIEnv.NewString (callerDisplayName);
			IntPtr native_caller = JNIEnv.NewString (caller);
			IntPtr native_calleeDisplayName = JNIEnv.NewString (calleeDisplayName);
			IntPtr native_callee = JNIEnv.NewString (callee);
			IntPtr native_audioCodecs = JNIEnv.NewString (audioCodecs);
			IntPtr native_videoCodecs = JNIEnv.NewString (videoCodecs);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [10];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_callerDisplayName);
			__args [2] = new JValue (native_caller);
			__args [3] = new JValue (native_calleeDisplayName);
			__args [4] = new JValue (native_callee);
			__args [5] = new JValue (native_audioCodecs);
			__args [6] = new JValue (native_videoCodecs);
			__args [7] = new JValue (existsAudio);
			__args [8] = new JValue (existsVideo);
			__args [9] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteAnswered_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_callerDisplayName);
			JNIEnv.DeleteLocalRef (native_caller);
			JNIEnv.DeleteLocalRef (native_calleeDisplayName);
			JNIEnv.DeleteLocalRef (native_callee);
			JNIEnv.DeleteLocalRef (native_audioCodecs);
			JNIEnv.DeleteLocalRef (native_videoCodecs);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteBeginingForward.
		/// </summary>
		static Delegate cb_onInviteBeginingForward_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteBeginingForward.
		/// </summary>
		IntPtr id_onInviteBeginingForward_Ljava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPL_V: one reference argument, the forwardTo string.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteBeginingForward_Ljava_lang_String_Handler ()
		{
			if (cb_onInviteBeginingForward_Ljava_lang_String_ == null)
				cb_onInviteBeginingForward_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnInviteBeginingForward_Ljava_lang_String_);
			return cb_onInviteBeginingForward_Ljava_lang_String_;
		}

		/// <summary>
		/// This event carries no session ID. Only the forwardTo string crosses, converted from a
		/// borrowed handle.
		/// </summary>
		static void n_OnInviteBeginingForward_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_forwardTo)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? forwardTo = JNIEnv.GetString (native_forwardTo, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteBeginingForward (forwardTo);
		}
		/// <summary>
		/// Descriptor (Ljava/lang/String;)V takes a single slot holding the local string, which is
		/// released after the call.
		/// </summary>
		public unsafe void OnInviteBeginingForward (string? forwardTo)
		{
			if (id_onInviteBeginingForward_Ljava_lang_String_ == IntPtr.Zero)
				id_onInviteBeginingForward_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteBeginingForward", "(Ljava/lang/String;)V");
			IntPtr native_forwardTo = JNIEnv.NewString (forwardTo);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_forwardTo);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteBeginingForward_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_forwardTo);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteClosed.
		/// </summary>
		static Delegate cb_onInviteClosed_JLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteClosed.
		/// </summary>
		IntPtr id_onInviteClosed_JLjava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPJL_V: a long followed by one string reference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteClosed_JLjava_lang_String_Handler ()
		{
			if (cb_onInviteClosed_JLjava_lang_String_ == null)
				cb_onInviteClosed_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_OnInviteClosed_JLjava_lang_String_);
			return cb_onInviteClosed_JLjava_lang_String_;
		}

		/// <summary>
		/// sessionId passes through as is. sipMessage is copied into a managed string from a handle
		/// the caller still owns.
		/// </summary>
		static void n_OnInviteClosed_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteClosed (sessionId, sipMessage);
		}
		/// <summary>
		/// Descriptor (JLjava/lang/String;)V takes two slots: the session long, then the local
		/// sipMessage string that is freed after the call.
		/// </summary>
		public unsafe void OnInviteClosed (long sessionId, string? sipMessage)
		{
			if (id_onInviteClosed_JLjava_lang_String_ == IntPtr.Zero)
				id_onInviteClosed_JLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteClosed", "(JLjava/lang/String;)V");
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteClosed_JLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteConnected.
		/// </summary>
		static Delegate cb_onInviteConnected_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteConnected.
		/// </summary>
		IntPtr id_onInviteConnected_J;
		/// <summary>
		/// Same PPJ_V shape as the other single-long events.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteConnected_JHandler ()
		{
			if (cb_onInviteConnected_J == null)
				cb_onInviteConnected_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnInviteConnected_J);
			return cb_onInviteConnected_J;
		}

		/// <summary>
		/// A single long needs no conversion. The managed peer is found and called directly.
		/// </summary>
		static void n_OnInviteConnected_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnInviteConnected (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V: one slot holding sessionId and no local references.
		/// </summary>
		public unsafe void OnInviteConnected (long sessionId)
		{
			if (id_onInviteConnected_J == IntPtr.Zero)
				id_onInviteConnected_J = JNIEnv.GetMethodID (class_ref, "onInviteConnected", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteConnected_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteFailure.
		/// </summary>
		static Delegate cb_onInviteFailure_JLjava_lang_String_ILjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteFailure.
		/// </summary>
		IntPtr id_onInviteFailure_JLjava_lang_String_ILjava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPJLIL_V: long, reason string, int code, sipMessage string. onInviteRinging
		/// has the same shape.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteFailure_JLjava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onInviteFailure_JLjava_lang_String_ILjava_lang_String_ == null)
				cb_onInviteFailure_JLjava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLIL_V) n_OnInviteFailure_JLjava_lang_String_ILjava_lang_String_);
			return cb_onInviteFailure_JLjava_lang_String_ILjava_lang_String_;
		}

		/// <summary>
		/// Two borrowed string handles are converted. sessionId and code are plain values that need
		/// no conversion.
		/// </summary>
		static void n_OnInviteFailure_JLjava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_reason, int code, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteFailure (sessionId, reason, code, sipMessage);
		}
		/// <summary>
		/// Descriptor (JLjava/lang/String;ILjava/lang/String;)V maps to slot 0 sessionId, slot 1
		/// reason, slot 2 code and slot 3 sipMessage. The int sits between the two strings, so the
		/// slot order matters. Both strings are freed after the call.
		/// </summary>
		public unsafe void OnInviteFailure (long sessionId, string? reason, int code, string? sipMessage)
		{
			if (id_onInviteFailure_JLjava_lang_String_ILjava_lang_String_ == IntPtr.Zero)
				id_onInviteFailure_JLjava_lang_String_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteFailure", "(JLjava/lang/String;ILjava/lang/String;)V");
			IntPtr native_reason = JNIEnv.NewString (reason);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_reason);
			__args [2] = new JValue (code);
			__args [3] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteFailure_JLjava_lang_String_ILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_reason);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteIncoming.
		/// </summary>
		static Delegate cb_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteIncoming.
		/// </summary>
		IntPtr id_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_;
		/// <summary>
		/// Same JLLLLLLZZL shape as onInviteAnswered: long, six strings, two bools, one string.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_Handler ()
		{
			if (cb_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ == null)
				cb_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLLLLLZZL_V) n_OnInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_);
			return cb_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_;
		}

		/// <summary>
		/// Converts seven strings and passes the long and both bools straight through, in Java
		/// parameter order.
		/// </summary>
		static void n_OnInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_callerDisplayName, IntPtr native_caller, IntPtr native_calleeDisplayName, IntPtr native_callee, IntPtr native_audioCodecs, IntPtr native_videoCodecs, bool existsAudio, bool existsVideo, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? callerDisplayName = JNIEnv.GetString (native_callerDisplayName, JniHandleOwnership.DoNotTransfer);
			string? caller = JNIEnv.GetString (native_caller, JniHandleOwnership.DoNotTransfer);
			string? calleeDisplayName = JNIEnv.GetString (native_calleeDisplayName, JniHandleOwnership.DoNotTransfer);
			string? callee = JNIEnv.GetString (native_callee, JniHandleOwnership.DoNotTransfer);
			string? audioCodecs = JNIEnv.GetString (native_audioCodecs, JniHandleOwnership.DoNotTransfer);
			string? videoCodecs = JNIEnv.GetString (native_videoCodecs, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteIncoming (sessionId, callerDisplayName, caller, calleeDisplayName, callee, audioCodecs, videoCodecs, existsAudio, existsVideo, sipMessage);
		}
		/// <summary>
		/// Ten slots, as in onInviteAnswered. Slots 1 to 6 hold the local strings, 7 and 8 the
		/// bools and 9 sipMessage, and all seven strings are freed after the call.
		/// </summary>
		public unsafe void OnInviteIncoming (long sessionId, string? callerDisplayName, string? caller, string? calleeDisplayName, string? callee, string? audioCodecs, string? videoCodecs, bool existsAudio, bool existsVideo, string? sipMessage)
		{
			if (id_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ == IntPtr.Zero)
				id_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteIncoming", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZLjava/lang/String;)V");
			IntPtr native_callerDisplayName = JNIEnv.NewString (callerDisplayName);
			IntPtr native_caller = JNIEnv.NewString (caller);
			IntPtr native_calleeDisplayName = JNIEnv.NewString (calleeDisplayName);
			IntPtr native_callee = JNIEnv.NewString (callee);
			IntPtr native_audioCodecs = JNIEnv.NewString (audioCodecs);
			IntPtr native_videoCodecs = JNIEnv.NewString (videoCodecs);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [10];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_callerDisplayName);
			__args [2] = new JValue (native_caller);
			__args [3] = new JValue (native_calleeDisplayName);
			__args [4] = new JValue (native_callee);
			__args [5] = new JValue (native_audioCodecs);
			__args [6] = new JValue (native_videoCodecs);
			__args [7] = new JValue (existsAudio);
			__args [8] = new JValue (existsVideo);
			__args [9] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteIncoming_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_callerDisplayName);
			JNIEnv.DeleteLocalRef (native_caller);
			JNIEnv.DeleteLocalRef (native_calleeDisplayName);
			JNIEnv.DeleteLocalRef (native_callee);
			JNIEnv.DeleteLocalRef (native_audioCodecs);
			JNIEnv.DeleteLocalRef (native_videoCodecs);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteRinging.
		/// </summary>
		static Delegate cb_onInviteRinging_JLjava_lang_String_ILjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteRinging.
		/// </summary>
		IntPtr id_onInviteRinging_JLjava_lang_String_ILjava_lang_String_;
		/// <summary>
		/// Shares the PPJLIL_V marshal type with onInviteFailure, because both take long, String,
		/// int, String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteRinging_JLjava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onInviteRinging_JLjava_lang_String_ILjava_lang_String_ == null)
				cb_onInviteRinging_JLjava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLIL_V) n_OnInviteRinging_JLjava_lang_String_ILjava_lang_String_);
			return cb_onInviteRinging_JLjava_lang_String_ILjava_lang_String_;
		}

		/// <summary>
		/// statusText and sipMessage are converted from borrowed handles, and statusCode passes
		/// through as an int.
		/// </summary>
		static void n_OnInviteRinging_JLjava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_statusText, int statusCode, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? statusText = JNIEnv.GetString (native_statusText, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteRinging (sessionId, statusText, statusCode, sipMessage);
		}
		/// <summary>
		/// Four slots follow the descriptor: sessionId, statusText, statusCode, sipMessage. The two
		/// local strings are freed after the call.
		/// </summary>
		public unsafe void OnInviteRinging (long sessionId, string? statusText, int statusCode, string? sipMessage)
		{
			if (id_onInviteRinging_JLjava_lang_String_ILjava_lang_String_ == IntPtr.Zero)
				id_onInviteRinging_JLjava_lang_String_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteRinging", "(JLjava/lang/String;ILjava/lang/String;)V");
			IntPtr native_statusText = JNIEnv.NewString (statusText);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_statusText);
			__args [2] = new JValue (statusCode);
			__args [3] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteRinging_JLjava_lang_String_ILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_statusText);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteSessionProgress.
		/// </summary>
		static Delegate cb_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteSessionProgress.
		/// </summary>
		IntPtr id_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPJLLZZZL_V: long, two codec strings, three bools, and sipMessage.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_Handler ()
		{
			if (cb_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ == null)
				cb_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLZZZL_V) n_OnInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_);
			return cb_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_;
		}

		/// <summary>
		/// Three string handles are converted. existsEarlyMedia, existsAudio and existsVideo pass
		/// through unchanged.
		/// </summary>
		static void n_OnInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_audioCodecs, IntPtr native_videoCodecs, bool existsEarlyMedia, bool existsAudio, bool existsVideo, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? audioCodecs = JNIEnv.GetString (native_audioCodecs, JniHandleOwnership.DoNotTransfer);
			string? videoCodecs = JNIEnv.GetString (native_videoCodecs, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteSessionProgress (sessionId, audioCodecs, videoCodecs, existsEarlyMedia, existsAudio, existsVideo, sipMessage);
		}
		/// <summary>
		/// Seven slots: sessionId, the two codec strings, the three bools in slots 3 to 5, then
		/// sipMessage. Three local strings are made and three are freed.
		/// </summary>
		public unsafe void OnInviteSessionProgress (long sessionId, string? audioCodecs, string? videoCodecs, bool existsEarlyMedia, bool existsAudio, bool existsVideo, string? sipMessage)
		{
			if (id_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ == IntPtr.Zero)
				id_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteSessionProgress", "(JLjava/lang/String;Ljava/lang/String;ZZZLjava/lang/String;)V");
			IntPtr native_audioCodecs = JNIEnv.NewString (audioCodecs);
			IntPtr native_videoCodecs = JNIEnv.NewString (videoCodecs);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [7];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_audioCodecs);
			__args [2] = new JValue (native_videoCodecs);
			__args [3] = new JValue (existsEarlyMedia);
			__args [4] = new JValue (existsAudio);
			__args [5] = new JValue (existsVideo);
			__args [6] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteSessionProgress_JLjava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_audioCodecs);
			JNIEnv.DeleteLocalRef (native_videoCodecs);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteTrying.
		/// </summary>
		static Delegate cb_onInviteTrying_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteTrying.
		/// </summary>
		IntPtr id_onInviteTrying_J;
		/// <summary>
		/// PPJ_V marshal shape: one long argument.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteTrying_JHandler ()
		{
			if (cb_onInviteTrying_J == null)
				cb_onInviteTrying_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnInviteTrying_J);
			return cb_onInviteTrying_J;
		}

		/// <summary>
		/// Long-only event: a direct lookup of the peer, then the call.
		/// </summary>
		static void n_OnInviteTrying_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnInviteTrying (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot.
		/// </summary>
		public unsafe void OnInviteTrying (long sessionId)
		{
			if (id_onInviteTrying_J == IntPtr.Zero)
				id_onInviteTrying_J = JNIEnv.GetMethodID (class_ref, "onInviteTrying", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteTrying_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onInviteUpdated.
		/// </summary>
		static Delegate cb_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onInviteUpdated.
		/// </summary>
		IntPtr id_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPJLLLZZZL_V: long, then audio, video and screen codec strings, three bools,
		/// and sipMessage.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_Handler ()
		{
			if (cb_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ == null)
				cb_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLLZZZL_V) n_OnInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_);
			return cb_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_;
		}

		/// <summary>
		/// Four strings are converted. Each of the three bools keeps its position next to the codec
		/// string of the same kind.
		/// </summary>
		static void n_OnInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_audioCodecs, IntPtr native_videoCodecs, IntPtr native_screenCodecs, bool existsAudio, bool existsVideo, bool existsScreen, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? audioCodecs = JNIEnv.GetString (native_audioCodecs, JniHandleOwnership.DoNotTransfer);
			string? videoCodecs = JNIEnv.GetString (native_videoCodecs, JniHandleOwnership.DoNotTransfer);
			string? screenCodecs = JNIEnv.GetString (native_screenCodecs, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnInviteUpdated (sessionId, audioCodecs, videoCodecs, screenCodecs, existsAudio, existsVideo, existsScreen, sipMessage);
		}
		/// <summary>
		/// Eight slots: slot 0 sessionId, slots 1 to 3 codec strings, slots 4 to 6 existsAudio,
		/// existsVideo and existsScreen, slot 7 sipMessage. Four local strings are released after
		/// the call.
		/// </summary>
		public unsafe void OnInviteUpdated (long sessionId, string? audioCodecs, string? videoCodecs, string? screenCodecs, bool existsAudio, bool existsVideo, bool existsScreen, string? sipMessage)
		{
			if (id_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ == IntPtr.Zero)
				id_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInviteUpdated", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;ZZZLjava/lang/String;)V");
			IntPtr native_audioCodecs = JNIEnv.NewString (audioCodecs);
			IntPtr native_videoCodecs = JNIEnv.NewString (videoCodecs);
			IntPtr native_screenCodecs = JNIEnv.NewString (screenCodecs);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [8];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_audioCodecs);
			__args [2] = new JValue (native_videoCodecs);
			__args [3] = new JValue (native_screenCodecs);
			__args [4] = new JValue (existsAudio);
			__args [5] = new JValue (existsVideo);
			__args [6] = new JValue (existsScreen);
			__args [7] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onInviteUpdated_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZZZLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_audioCodecs);
			JNIEnv.DeleteLocalRef (native_videoCodecs);
			JNIEnv.DeleteLocalRef (native_screenCodecs);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onPlayAudioFileFinished.
		/// </summary>
		static Delegate cb_onPlayAudioFileFinished_JLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onPlayAudioFileFinished.
		/// </summary>
		IntPtr id_onPlayAudioFileFinished_JLjava_lang_String_;
		/// <summary>
		/// PPJL_V: long then one string, the same shape as onInviteClosed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnPlayAudioFileFinished_JLjava_lang_String_Handler ()
		{
			if (cb_onPlayAudioFileFinished_JLjava_lang_String_ == null)
				cb_onPlayAudioFileFinished_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_OnPlayAudioFileFinished_JLjava_lang_String_);
			return cb_onPlayAudioFileFinished_JLjava_lang_String_;
		}

		/// <summary>
		/// sessionId passes through and fileName is copied into a managed string.
		/// </summary>
		static void n_OnPlayAudioFileFinished_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_fileName)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fileName = JNIEnv.GetString (native_fileName, JniHandleOwnership.DoNotTransfer);
			__this.OnPlayAudioFileFinished (sessionId, fileName);
		}
		/// <summary>
		/// Two slots, sessionId and the local fileName string, which is freed after the call.
		/// </summary>
		public unsafe void OnPlayAudioFileFinished (long sessionId, string? fileName)
		{
			if (id_onPlayAudioFileFinished_JLjava_lang_String_ == IntPtr.Zero)
				id_onPlayAudioFileFinished_JLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onPlayAudioFileFinished", "(JLjava/lang/String;)V");
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_fileName);
			JNIEnv.CallVoidMethod  (Handle, id_onPlayAudioFileFinished_JLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_fileName);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onPlayVideoFileFinished.
		/// </summary>
		static Delegate cb_onPlayVideoFileFinished_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onPlayVideoFileFinished.
		/// </summary>
		IntPtr id_onPlayVideoFileFinished_J;
		/// <summary>
		/// PPJ_V: only the session long.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnPlayVideoFileFinished_JHandler ()
		{
			if (cb_onPlayVideoFileFinished_J == null)
				cb_onPlayVideoFileFinished_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnPlayVideoFileFinished_J);
			return cb_onPlayVideoFileFinished_J;
		}

		/// <summary>
		/// No conversion needed: the peer is looked up and called with sessionId.
		/// </summary>
		static void n_OnPlayVideoFileFinished_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnPlayVideoFileFinished (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot; unlike the audio variant there is no file name to create
		/// or free.
		/// </summary>
		public unsafe void OnPlayVideoFileFinished (long sessionId)
		{
			if (id_onPlayVideoFileFinished_J == IntPtr.Zero)
				id_onPlayVideoFileFinished_J = JNIEnv.GetMethodID (class_ref, "onPlayVideoFileFinished", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onPlayVideoFileFinished_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onPresenceOffline.
		/// </summary>
		static Delegate cb_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onPresenceOffline.
		/// </summary>
		IntPtr id_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// PPLL_V: two string references and no session ID.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnPresenceOffline_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnPresenceOffline_Ljava_lang_String_Ljava_lang_String_);
			return cb_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both the display name and the address come from borrowed handles. The presence events
		/// carry no session ID.
		/// </summary>
		static void n_OnPresenceOffline_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fromDisplayName, IntPtr native_from)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fromDisplayName = JNIEnv.GetString (native_fromDisplayName, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			__this.OnPresenceOffline (fromDisplayName, from);
		}
		/// <summary>
		/// Two local strings fill slots 0 and 1 and are freed after the call in creation order.
		/// </summary>
		public unsafe void OnPresenceOffline (string? fromDisplayName, string? from)
		{
			if (id_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onPresenceOffline", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_fromDisplayName = JNIEnv.NewString (fromDisplayName);
			IntPtr native_from = JNIEnv.NewString (from);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_fromDisplayName);
			__args [1] = new JValue (native_from);
			JNIEnv.CallVoidMethod  (Handle, id_onPresenceOffline_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_fromDisplayName);
			JNIEnv.DeleteLocalRef (native_from);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onPresenceOnline.
		/// </summary>
		static Delegate cb_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onPresenceOnline.
		/// </summary>
		IntPtr id_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// PPLLL_V: three string references.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts fromDisplayName, from and stateText in that order. This is the online
		/// counterpart of the offline event, with the extra stateText string.
		/// </summary>
		static void n_OnPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fromDisplayName, IntPtr native_from, IntPtr native_stateText)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fromDisplayName = JNIEnv.GetString (native_fromDisplayName, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			string? stateText = JNIEnv.GetString (native_stateText, JniHandleOwnership.DoNotTransfer);
			__this.OnPresenceOnline (fromDisplayName, from, stateText);
		}
		/// <summary>
		/// Three slots, all local strings, matching the descriptor with three String parameters,
		/// and all three are released afterwards.
		/// </summary>
		public unsafe void OnPresenceOnline (string? fromDisplayName, string? from, string? stateText)
		{
			if (id_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onPresenceOnline", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_fromDisplayName = JNIEnv.NewString (fromDisplayName);
			IntPtr native_from = JNIEnv.NewString (from);
			IntPtr native_stateText = JNIEnv.NewString (stateText);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_fromDisplayName);
			__args [1] = new JValue (native_from);
			__args [2] = new JValue (native_stateText);
			JNIEnv.CallVoidMethod  (Handle, id_onPresenceOnline_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_fromDisplayName);
			JNIEnv.DeleteLocalRef (native_from);
			JNIEnv.DeleteLocalRef (native_stateText);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onPresenceRecvSubscribe.
		/// </summary>
		static Delegate cb_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onPresenceRecvSubscribe.
		/// </summary>
		IntPtr id_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// PPJLLL_V: the long here is subscribeId rather than a session ID, followed by three
		/// strings.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLL_V) n_OnPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// subscribeId passes through. The display name, address and subject are converted from
		/// borrowed handles.
		/// </summary>
		static void n_OnPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long subscribeId, IntPtr native_fromDisplayName, IntPtr native_from, IntPtr native_subject)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fromDisplayName = JNIEnv.GetString (native_fromDisplayName, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			string? subject = JNIEnv.GetString (native_subject, JniHandleOwnership.DoNotTransfer);
			__this.OnPresenceRecvSubscribe (subscribeId, fromDisplayName, from, subject);
		}
		/// <summary>
		/// Four slots: subscribeId, then the three local strings in descriptor order, each freed
		/// after the call.
		/// </summary>
		public unsafe void OnPresenceRecvSubscribe (long subscribeId, string? fromDisplayName, string? from, string? subject)
		{
			if (id_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onPresenceRecvSubscribe", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_fromDisplayName = JNIEnv.NewString (fromDisplayName);
			IntPtr native_from = JNIEnv.NewString (from);
			IntPtr native_subject = JNIEnv.NewString (subject);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (subscribeId);
			__args [1] = new JValue (native_fromDisplayName);
			__args [2] = new JValue (native_from);
			__args [3] = new JValue (native_subject);
			JNIEnv.CallVoidMethod  (Handle, id_onPresenceRecvSubscribe_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_fromDisplayName);
			JNIEnv.DeleteLocalRef (native_from);
			JNIEnv.DeleteLocalRef (native_subject);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRTPPacketCallback.
		/// </summary>
		static Delegate cb_onRTPPacketCallback_JIIarrayBI;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRTPPacketCallback.
		/// </summary>
		IntPtr id_onRTPPacketCallback_JIIarrayBI;
		/// <summary>
		/// _JniMarshal_PPJIILI_V: long, mediaType int, direction int, packet byte array as L,
		/// packetSize int.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRTPPacketCallback_JIIarrayBIHandler ()
		{
			if (cb_onRTPPacketCallback_JIIarrayBI == null)
				cb_onRTPPacketCallback_JIIarrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJIILI_V) n_OnRTPPacketCallback_JIIarrayBI);
			return cb_onRTPPacketCallback_JIIarrayBI;
		}

		/// <summary>
		/// Follows the same copy-in, call, copy-back pattern as the raw audio event. Changes the
		/// handler makes to RTPPacket are written back into the Java array. packetSize is passed as
		/// given and is not compared with the array length.
		/// </summary>
		static void n_OnRTPPacketCallback_JIIarrayBI (IntPtr jnienv, IntPtr native__this, long sessionId, int mediaType, int enum_direction, IntPtr native_RTPPacket, int packetSize)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? RTPPacket = (byte[]?) JNIEnv.GetArray (native_RTPPacket, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRTPPacketCallback (sessionId, mediaType, enum_direction, (byte[])(object)RTPPacket, packetSize);
			if (RTPPacket != null)
				JNIEnv.CopyArray (RTPPacket, native_RTPPacket);
		}
		/// <summary>
		/// Descriptor (JII[BI)V gives five slots. The packet is copied into a new Java array for
		/// the call and copied back afterwards, so Java-side edits reach the caller's array.
		/// </summary>
		public unsafe void OnRTPPacketCallback (long sessionId, int mediaType, int enum_direction, byte[]? RTPPacket, int packetSize)
		{
			if (id_onRTPPacketCallback_JIIarrayBI == IntPtr.Zero)
				id_onRTPPacketCallback_JIIarrayBI = JNIEnv.GetMethodID (class_ref, "onRTPPacketCallback", "(JII[BI)V");
			IntPtr native_RTPPacket = JNIEnv.NewArray (RTPPacket);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (mediaType);
			__args [2] = new JValue (enum_direction);
			__args [3] = new JValue (native_RTPPacket);
			__args [4] = new JValue (packetSize);
			JNIEnv.CallVoidMethod  (Handle, id_onRTPPacketCallback_JIIarrayBI, __args);
			// For a null packet there is neither a copy back nor a delete of the Java array.
			if (RTPPacket != null) {
				JNIEnv.CopyArray (native_RTPPacket, RTPPacket);
				JNIEnv.DeleteLocalRef (native_RTPPacket);
			}
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onReceivedRefer.
		/// </summary>
		static Delegate cb_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onReceivedRefer.
		/// </summary>
		IntPtr id_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// PPJJLLL_V: two longs, sessionId and referId, then three strings.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJLLL_V) n_OnReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both longs pass through. to, from and referSipMessage are converted from borrowed
		/// handles.
		/// </summary>
		static void n_OnReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, long referId, IntPtr native_to, IntPtr native_from, IntPtr native_referSipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? to = JNIEnv.GetString (native_to, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			string? referSipMessage = JNIEnv.GetString (native_referSipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnReceivedRefer (sessionId, referId, to, from, referSipMessage);
		}
		/// <summary>
		/// Five slots: the two longs first, as the descriptor begins with JJ, then three local
		/// strings that are freed after the call.
		/// </summary>
		public unsafe void OnReceivedRefer (long sessionId, long referId, string? to, string? from, string? referSipMessage)
		{
			if (id_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onReceivedRefer", "(JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_to = JNIEnv.NewString (to);
			IntPtr native_from = JNIEnv.NewString (from);
			IntPtr native_referSipMessage = JNIEnv.NewString (referSipMessage);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (referId);
			__args [2] = new JValue (native_to);
			__args [3] = new JValue (native_from);
			__args [4] = new JValue (native_referSipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onReceivedRefer_JJLjava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_to);
			JNIEnv.DeleteLocalRef (native_from);
			JNIEnv.DeleteLocalRef (native_referSipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onReceivedSignaling.
		/// </summary>
		static Delegate cb_onReceivedSignaling_JLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onReceivedSignaling.
		/// </summary>
		IntPtr id_onReceivedSignaling_JLjava_lang_String_;
		/// <summary>
		/// PPJL_V: long then the message string.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnReceivedSignaling_JLjava_lang_String_Handler ()
		{
			if (cb_onReceivedSignaling_JLjava_lang_String_ == null)
				cb_onReceivedSignaling_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_OnReceivedSignaling_JLjava_lang_String_);
			return cb_onReceivedSignaling_JLjava_lang_String_;
		}

		/// <summary>
		/// sessionId passes through and the message handle is converted to a managed string.
		/// </summary>
		static void n_OnReceivedSignaling_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_message)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.OnReceivedSignaling (sessionId, message);
		}
		/// <summary>
		/// Two slots, the long and the local message string, which is released after the call.
		/// </summary>
		public unsafe void OnReceivedSignaling (long sessionId, string? message)
		{
			if (id_onReceivedSignaling_JLjava_lang_String_ == IntPtr.Zero)
				id_onReceivedSignaling_JLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onReceivedSignaling", "(JLjava/lang/String;)V");
			IntPtr native_message = JNIEnv.NewString (message);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_message);
			JNIEnv.CallVoidMethod  (Handle, id_onReceivedSignaling_JLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_message);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRecvDtmfTone.
		/// </summary>
		static Delegate cb_onRecvDtmfTone_JI;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRecvDtmfTone.
		/// </summary>
		IntPtr id_onRecvDtmfTone_JI;
		/// <summary>
		/// PPJI_V: a long and an int, with no references.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRecvDtmfTone_JIHandler ()
		{
			if (cb_onRecvDtmfTone_JI == null)
				cb_onRecvDtmfTone_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_V) n_OnRecvDtmfTone_JI);
			return cb_onRecvDtmfTone_JI;
		}

		/// <summary>
		/// Both arguments are primitives, so the peer is called directly with no conversion.
		/// </summary>
		static void n_OnRecvDtmfTone_JI (IntPtr jnienv, IntPtr native__this, long sessionId, int tone)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnRecvDtmfTone (sessionId, tone);
		}
		/// <summary>
		/// Descriptor (JI)V with two primitive slots; nothing is created or freed.
		/// </summary>
		public unsafe void OnRecvDtmfTone (long sessionId, int tone)
		{
			if (id_onRecvDtmfTone_JI == IntPtr.Zero)
				id_onRecvDtmfTone_JI = JNIEnv.GetMethodID (class_ref, "onRecvDtmfTone", "(JI)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (tone);
			JNIEnv.CallVoidMethod  (Handle, id_onRecvDtmfTone_JI, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRecvInfo.
		/// </summary>
		static Delegate cb_onRecvInfo_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRecvInfo.
		/// </summary>
		IntPtr id_onRecvInfo_Ljava_lang_String_;
		/// <summary>
		/// PPL_V: one string reference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRecvInfo_Ljava_lang_String_Handler ()
		{
			if (cb_onRecvInfo_Ljava_lang_String_ == null)
				cb_onRecvInfo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRecvInfo_Ljava_lang_String_);
			return cb_onRecvInfo_Ljava_lang_String_;
		}

		/// <summary>
		/// The only argument is the infoMessage string, converted from a borrowed handle; no
		/// session ID is passed.
		/// </summary>
		static void n_OnRecvInfo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_infoMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? infoMessage = JNIEnv.GetString (native_infoMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnRecvInfo (infoMessage);
		}
		/// <summary>
		/// One slot holding the local infoMessage string, which is freed after the call.
		/// </summary>
		public unsafe void OnRecvInfo (string? infoMessage)
		{
			if (id_onRecvInfo_Ljava_lang_String_ == IntPtr.Zero)
				id_onRecvInfo_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRecvInfo", "(Ljava/lang/String;)V");
			IntPtr native_infoMessage = JNIEnv.NewString (infoMessage);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_infoMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onRecvInfo_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_infoMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRecvMessage.
		/// </summary>
		static Delegate cb_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRecvMessage.
		/// </summary>
		IntPtr id_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI;
		/// <summary>
		/// PPJLLLI_V: long, mimeType and subMimeType strings, the byte array as L, and the int
		/// length.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBIHandler ()
		{
			if (cb_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI == null)
				cb_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLLI_V) n_OnRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI);
			return cb_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI;
		}

		/// <summary>
		/// Converts both MIME strings and reads the byte array into a managed copy. After the
		/// handler returns, that copy is written back to the Java array, so the handler's edits
		/// reach the Java caller.
		/// </summary>
		static void n_OnRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_mimeType, IntPtr native_subMimeType, IntPtr native_messageData, int messageDataLength)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? mimeType = JNIEnv.GetString (native_mimeType, JniHandleOwnership.DoNotTransfer);
			string? subMimeType = JNIEnv.GetString (native_subMimeType, JniHandleOwnership.DoNotTransfer);
			byte[]? messageData = (byte[]?) JNIEnv.GetArray (native_messageData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecvMessage (sessionId, mimeType, subMimeType, (byte[])(object)messageData, messageDataLength);
			if (messageData != null)
				JNIEnv.CopyArray (messageData, native_messageData);
		}
		/// <summary>
		/// Descriptor (JLjava/lang/String;Ljava/lang/String;[BI)V gives five slots. The two strings
		/// are freed right after the call, while the array is copied back and freed only when
		/// messageData was non-null.
		/// </summary>
		public unsafe void OnRecvMessage (long sessionId, string? mimeType, string? subMimeType, byte[]? messageData, int messageDataLength)
		{
			if (id_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI == IntPtr.Zero)
				id_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI = JNIEnv.GetMethodID (class_ref, "onRecvMessage", "(JLjava/lang/String;Ljava/lang/String;[BI)V");
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			IntPtr native_subMimeType = JNIEnv.NewString (subMimeType);
			IntPtr native_messageData = JNIEnv.NewArray (messageData);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_mimeType);
			__args [2] = new JValue (native_subMimeType);
			__args [3] = new JValue (native_messageData);
			__args [4] = new JValue (messageDataLength);
			JNIEnv.CallVoidMethod  (Handle, id_onRecvMessage_JLjava_lang_String_Ljava_lang_String_arrayBI, __args);
			JNIEnv.DeleteLocalRef (native_mimeType);
			JNIEnv.DeleteLocalRef (native_subMimeType);
			// The copy back into messageData runs before the Java array is released, because the
			// data cannot be read once the reference is deleted.
			if (messageData != null) {
				JNIEnv.CopyArray (native_messageData, messageData);
				JNIEnv.DeleteLocalRef (native_messageData);
			}
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRecvNotifyOfSubscription.
		/// </summary>
		static Delegate cb_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRecvNotifyOfSubscription.
		/// </summary>
		IntPtr id_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI;
		/// <summary>
		/// PPJLLI_V: subscribeId long, notifyMessage string, byte array, int length.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRecvNotifyOfSubscription_JLjava_lang_String_arrayBIHandler ()
		{
			if (cb_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI == null)
				cb_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLI_V) n_OnRecvNotifyOfSubscription_JLjava_lang_String_arrayBI);
			return cb_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI;
		}

		/// <summary>
		/// notifyMessage is converted, and the byte array goes through the copy-in and copy-back
		/// pattern around the handler call.
		/// </summary>
		static void n_OnRecvNotifyOfSubscription_JLjava_lang_String_arrayBI (IntPtr jnienv, IntPtr native__this, long subscribeId, IntPtr native_notifyMessage, IntPtr native_messageData, int messageDataLength)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? notifyMessage = JNIEnv.GetString (native_notifyMessage, JniHandleOwnership.DoNotTransfer);
			byte[]? messageData = (byte[]?) JNIEnv.GetArray (native_messageData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnRecvNotifyOfSubscription (subscribeId, notifyMessage, (byte[])(object)messageData, messageDataLength);
			if (messageData != null)
				JNIEnv.CopyArray (messageData, native_messageData);
		}
		/// <summary>
		/// Four slots in descriptor order. The string is freed unconditionally, while the array is
		/// copied back and freed only for non-null data.
		/// </summary>
		public unsafe void OnRecvNotifyOfSubscription (long subscribeId, string? notifyMessage, byte[]? messageData, int messageDataLength)
		{
			if (id_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI == IntPtr.Zero)
				id_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI = JNIEnv.GetMethodID (class_ref, "onRecvNotifyOfSubscription", "(JLjava/lang/String;[BI)V");
			IntPtr native_notifyMessage = JNIEnv.NewString (notifyMessage);
			IntPtr native_messageData = JNIEnv.NewArray (messageData);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (subscribeId);
			__args [1] = new JValue (native_notifyMessage);
			__args [2] = new JValue (native_messageData);
			__args [3] = new JValue (messageDataLength);
			JNIEnv.CallVoidMethod  (Handle, id_onRecvNotifyOfSubscription_JLjava_lang_String_arrayBI, __args);
			JNIEnv.DeleteLocalRef (native_notifyMessage);
			if (messageData != null) {
				JNIEnv.CopyArray (native_messageData, messageData);
				JNIEnv.DeleteLocalRef (native_messageData);
			}
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRecvOptions.
		/// </summary>
		static Delegate cb_onRecvOptions_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRecvOptions.
		/// </summary>
		IntPtr id_onRecvOptions_Ljava_lang_String_;
		/// <summary>
		/// PPL_V: the single optionsMessage string.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRecvOptions_Ljava_lang_String_Handler ()
		{
			if (cb_onRecvOptions_Ljava_lang_String_ == null)
				cb_onRecvOptions_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRecvOptions_Ljava_lang_String_);
			return cb_onRecvOptions_Ljava_lang_String_;
		}

		/// <summary>
		/// One borrowed string handle is converted and passed on.
		/// </summary>
		static void n_OnRecvOptions_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_optionsMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? optionsMessage = JNIEnv.GetString (native_optionsMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnRecvOptions (optionsMessage);
		}
		/// <summary>
		/// A single slot holding the local string, which is released after the call.
		/// </summary>
		public unsafe void OnRecvOptions (string? optionsMessage)
		{
			if (id_onRecvOptions_Ljava_lang_String_ == IntPtr.Zero)
				id_onRecvOptions_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRecvOptions", "(Ljava/lang/String;)V");
			IntPtr native_optionsMessage = JNIEnv.NewString (optionsMessage);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_optionsMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onRecvOptions_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_optionsMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRecvOutOfDialogMessage.
		/// </summary>
		static Delegate cb_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRecvOutOfDialogMessage.
		/// </summary>
		IntPtr id_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_;
		/// <summary>
		/// _JniMarshal_PPLLLLLLLIL_V: six strings, the byte array as the seventh L, the int length,
		/// and sipMessage as the last L. There is no session ID.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_Handler ()
		{
			if (cb_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_ == null)
				cb_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLLIL_V) n_OnRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_);
			return cb_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_;
		}

		/// <summary>
		/// Converts six strings before the array and sipMessage after it, keeping Java parameter
		/// order. The array is copied back to Java after the handler, as in the other byte-array
		/// events.
		/// </summary>
		static void n_OnRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fromDisplayName, IntPtr native_from, IntPtr native_toDisplayName, IntPtr native_to, IntPtr native_mimeType, IntPtr native_subMimeType, IntPtr native_messageData, int messageDataLength, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fromDisplayName = JNIEnv.GetString (native_fromDisplayName, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			string? toDisplayName = JNIEnv.GetString (native_toDisplayName, JniHandleOwnership.DoNotTransfer);
			string? to = JNIEnv.GetString (native_to, JniHandleOwnership.DoNotTransfer);
			string? mimeType = JNIEnv.GetString (native_mimeType, JniHandleOwnership.DoNotTransfer);
			string? subMimeType = JNIEnv.GetString (native_subMimeType, JniHandleOwnership.DoNotTransfer);
			byte[]? messageData = (byte[]?) JNIEnv.GetArray (native_messageData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnRecvOutOfDialogMessage (fromDisplayName, from, toDisplayName, to, mimeType, subMimeType, (byte[])(object)messageData, messageDataLength, sipMessage);
			if (messageData != null)
				JNIEnv.CopyArray (messageData, native_messageData);
		}
		/// <summary>
		/// Nine slots: six local strings, the array, messageDataLength and sipMessage. Slot 6 is
		/// the array and slot 7 its length, so the two must stay next to each other to match [BI in
		/// the descriptor.
		/// </summary>
		public unsafe void OnRecvOutOfDialogMessage (string? fromDisplayName, string? from, string? toDisplayName, string? to, string? mimeType, string? subMimeType, byte[]? messageData, int messageDataLength, string? sipMessage)
		{
			if (id_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_ == IntPtr.Zero)
				id_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRecvOutOfDialogMessage", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[BILjava/lang/String;)V");
			IntPtr native_fromDisplayName = JNIEnv.NewString (fromDisplayName);
			IntPtr native_from = JNIEnv.NewString (from);
			IntPtr native_toDisplayName = JNIEnv.NewString (toDisplayName);
			IntPtr native_to = JNIEnv.NewString (to);
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			IntPtr native_subMimeType = JNIEnv.NewString (subMimeType);
			IntPtr native_messageData = JNIEnv.NewArray (messageData);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [9];
			__args [0] = new JValue (native_fromDisplayName);
			__args [1] = new JValue (native_from);
			__args [2] = new JValue (native_toDisplayName);
			__args [3] = new JValue (native_to);
			__args [4] = new JValue (native_mimeType);
			__args [5] = new JValue (native_subMimeType);
			__args [6] = new JValue (native_messageData);
			__args [7] = new JValue (messageDataLength);
			__args [8] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onRecvOutOfDialogMessage_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayBILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_fromDisplayName);
			JNIEnv.DeleteLocalRef (native_from);
			JNIEnv.DeleteLocalRef (native_toDisplayName);
			JNIEnv.DeleteLocalRef (native_to);
			JNIEnv.DeleteLocalRef (native_mimeType);
			JNIEnv.DeleteLocalRef (native_subMimeType);
			// The array copy back and delete sit between the string deletes because they depend on
			// messageData being non-null.
			if (messageData != null) {
				JNIEnv.CopyArray (native_messageData, messageData);
				JNIEnv.DeleteLocalRef (native_messageData);
			}
			// sipMessage was created after the array, so it is released last, outside the null
			// check.
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onReferAccepted.
		/// </summary>
		static Delegate cb_onReferAccepted_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onReferAccepted.
		/// </summary>
		IntPtr id_onReferAccepted_J;
		/// <summary>
		/// PPJ_V: one long.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnReferAccepted_JHandler ()
		{
			if (cb_onReferAccepted_J == null)
				cb_onReferAccepted_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnReferAccepted_J);
			return cb_onReferAccepted_J;
		}

		/// <summary>
		/// Long-only event: the peer is called directly.
		/// </summary>
		static void n_OnReferAccepted_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnReferAccepted (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot.
		/// </summary>
		public unsafe void OnReferAccepted (long sessionId)
		{
			if (id_onReferAccepted_J == IntPtr.Zero)
				id_onReferAccepted_J = JNIEnv.GetMethodID (class_ref, "onReferAccepted", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onReferAccepted_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onReferRejected.
		/// </summary>
		static Delegate cb_onReferRejected_JLjava_lang_String_I;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onReferRejected.
		/// </summary>
		IntPtr id_onReferRejected_JLjava_lang_String_I;
		/// <summary>
		/// PPJLI_V, the same shape as onACTVTransferFailure: long, reason string, int code.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnReferRejected_JLjava_lang_String_IHandler ()
		{
			if (cb_onReferRejected_JLjava_lang_String_I == null)
				cb_onReferRejected_JLjava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLI_V) n_OnReferRejected_JLjava_lang_String_I);
			return cb_onReferRejected_JLjava_lang_String_I;
		}

		/// <summary>
		/// The reason handle is converted, while sessionId and code pass through.
		/// </summary>
		static void n_OnReferRejected_JLjava_lang_String_I (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_reason, int code)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			__this.OnReferRejected (sessionId, reason, code);
		}
		/// <summary>
		/// Three slots: sessionId, the local reason string, and code. Only the string needs
		/// freeing.
		/// </summary>
		public unsafe void OnReferRejected (long sessionId, string? reason, int code)
		{
			if (id_onReferRejected_JLjava_lang_String_I == IntPtr.Zero)
				id_onReferRejected_JLjava_lang_String_I = JNIEnv.GetMethodID (class_ref, "onReferRejected", "(JLjava/lang/String;I)V");
			IntPtr native_reason = JNIEnv.NewString (reason);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_reason);
			__args [2] = new JValue (code);
			JNIEnv.CallVoidMethod  (Handle, id_onReferRejected_JLjava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_reason);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRegisterFailure.
		/// </summary>
		static Delegate cb_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRegisterFailure.
		/// </summary>
		IntPtr id_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_;
		/// <summary>
		/// PPLIL_V: reason string, int code, sipMessage string, with no session ID.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRegisterFailure_Ljava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_ == null)
				cb_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_OnRegisterFailure_Ljava_lang_String_ILjava_lang_String_);
			return cb_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_;
		}

		/// <summary>
		/// Two string handles are converted around the int code, in Java parameter order.
		/// </summary>
		static void n_OnRegisterFailure_Ljava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reason, int code, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnRegisterFailure (reason, code, sipMessage);
		}
		/// <summary>
		/// Three slots: reason, code, sipMessage. The int sits in the middle slot, and both strings
		/// are freed after the call.
		/// </summary>
		public unsafe void OnRegisterFailure (string? reason, int code, string? sipMessage)
		{
			if (id_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_ == IntPtr.Zero)
				id_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRegisterFailure", "(Ljava/lang/String;ILjava/lang/String;)V");
			IntPtr native_reason = JNIEnv.NewString (reason);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_reason);
			__args [1] = new JValue (code);
			__args [2] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onRegisterFailure_Ljava_lang_String_ILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_reason);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRegisterSuccess.
		/// </summary>
		static Delegate cb_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRegisterSuccess.
		/// </summary>
		IntPtr id_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_;
		/// <summary>
		/// Same PPLIL_V shape as onRegisterFailure.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRegisterSuccess_Ljava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_ == null)
				cb_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_OnRegisterSuccess_Ljava_lang_String_ILjava_lang_String_);
			return cb_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_;
		}

		/// <summary>
		/// Same conversion as the failure event: two strings and one int.
		/// </summary>
		static void n_OnRegisterSuccess_Ljava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reason, int code, IntPtr native_sipMessage)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			string? sipMessage = JNIEnv.GetString (native_sipMessage, JniHandleOwnership.DoNotTransfer);
			__this.OnRegisterSuccess (reason, code, sipMessage);
		}
		/// <summary>
		/// Three slots in the same order as onRegisterFailure, with the same cleanup of two local
		/// strings.
		/// </summary>
		public unsafe void OnRegisterSuccess (string? reason, int code, string? sipMessage)
		{
			if (id_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_ == IntPtr.Zero)
				id_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRegisterSuccess", "(Ljava/lang/String;ILjava/lang/String;)V");
			IntPtr native_reason = JNIEnv.NewString (reason);
			IntPtr native_sipMessage = JNIEnv.NewString (sipMessage);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_reason);
			__args [1] = new JValue (code);
			__args [2] = new JValue (native_sipMessage);
			JNIEnv.CallVoidMethod  (Handle, id_onRegisterSuccess_Ljava_lang_String_ILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_reason);
			JNIEnv.DeleteLocalRef (native_sipMessage);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRemoteHold.
		/// </summary>
		static Delegate cb_onRemoteHold_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRemoteHold.
		/// </summary>
		IntPtr id_onRemoteHold_J;
		/// <summary>
		/// PPJ_V: one long.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRemoteHold_JHandler ()
		{
			if (cb_onRemoteHold_J == null)
				cb_onRemoteHold_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnRemoteHold_J);
			return cb_onRemoteHold_J;
		}

		/// <summary>
		/// No conversion: the peer is called with sessionId.
		/// </summary>
		static void n_OnRemoteHold_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnRemoteHold (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot.
		/// </summary>
		public unsafe void OnRemoteHold (long sessionId)
		{
			if (id_onRemoteHold_J == IntPtr.Zero)
				id_onRemoteHold_J = JNIEnv.GetMethodID (class_ref, "onRemoteHold", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onRemoteHold_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onRemoteUnHold.
		/// </summary>
		static Delegate cb_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onRemoteUnHold.
		/// </summary>
		IntPtr id_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ;
		/// <summary>
		/// PPJLLZZ_V: long, two codec strings, two bools.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZHandler ()
		{
			if (cb_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ == null)
				cb_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLZZ_V) n_OnRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ);
			return cb_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ;
		}

		/// <summary>
		/// Both codec strings are converted, and the bools pass through after them.
		/// </summary>
		static void n_OnRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_audioCodecs, IntPtr native_videoCodecs, bool existsAudio, bool existsVideo)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? audioCodecs = JNIEnv.GetString (native_audioCodecs, JniHandleOwnership.DoNotTransfer);
			string? videoCodecs = JNIEnv.GetString (native_videoCodecs, JniHandleOwnership.DoNotTransfer);
			__this.OnRemoteUnHold (sessionId, audioCodecs, videoCodecs, existsAudio, existsVideo);
		}
		/// <summary>
		/// Five slots: sessionId, two local codec strings, existsAudio, existsVideo. Only the two
		/// strings need release after the call.
		/// </summary>
		public unsafe void OnRemoteUnHold (long sessionId, string? audioCodecs, string? videoCodecs, bool existsAudio, bool existsVideo)
		{
			if (id_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ == IntPtr.Zero)
				id_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ = JNIEnv.GetMethodID (class_ref, "onRemoteUnHold", "(JLjava/lang/String;Ljava/lang/String;ZZ)V");
			IntPtr native_audioCodecs = JNIEnv.NewString (audioCodecs);
			IntPtr native_videoCodecs = JNIEnv.NewString (videoCodecs);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_audioCodecs);
			__args [2] = new JValue (native_videoCodecs);
			__args [3] = new JValue (existsAudio);
			__args [4] = new JValue (existsVideo);
			JNIEnv.CallVoidMethod  (Handle, id_onRemoteUnHold_JLjava_lang_String_Ljava_lang_String_ZZ, __args);
			JNIEnv.DeleteLocalRef (native_audioCodecs);
			JNIEnv.DeleteLocalRef (native_videoCodecs);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSendMessageFailure.
		/// </summary>
		static Delegate cb_onSendMessageFailure_JJLjava_lang_String_I;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSendMessageFailure.
		/// </summary>
		IntPtr id_onSendMessageFailure_JJLjava_lang_String_I;
		/// <summary>
		/// PPJJLI_V: sessionId and messageId longs, reason string, int code.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSendMessageFailure_JJLjava_lang_String_IHandler ()
		{
			if (cb_onSendMessageFailure_JJLjava_lang_String_I == null)
				cb_onSendMessageFailure_JJLjava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJLI_V) n_OnSendMessageFailure_JJLjava_lang_String_I);
			return cb_onSendMessageFailure_JJLjava_lang_String_I;
		}

		/// <summary>
		/// The two longs and code pass through, and only reason is converted.
		/// </summary>
		static void n_OnSendMessageFailure_JJLjava_lang_String_I (IntPtr jnienv, IntPtr native__this, long sessionId, long messageId, IntPtr native_reason, int code)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			__this.OnSendMessageFailure (sessionId, messageId, reason, code);
		}
		/// <summary>
		/// Four slots: both longs first, then reason and code, as in the descriptor
		/// (JJLjava/lang/String;I)V.
		/// </summary>
		public unsafe void OnSendMessageFailure (long sessionId, long messageId, string? reason, int code)
		{
			if (id_onSendMessageFailure_JJLjava_lang_String_I == IntPtr.Zero)
				id_onSendMessageFailure_JJLjava_lang_String_I = JNIEnv.GetMethodID (class_ref, "onSendMessageFailure", "(JJLjava/lang/String;I)V");
			IntPtr native_reason = JNIEnv.NewString (reason);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (messageId);
			__args [2] = new JValue (native_reason);
			__args [3] = new JValue (code);
			JNIEnv.CallVoidMethod  (Handle, id_onSendMessageFailure_JJLjava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_reason);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSendMessageSuccess.
		/// </summary>
		static Delegate cb_onSendMessageSuccess_JJ;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSendMessageSuccess.
		/// </summary>
		IntPtr id_onSendMessageSuccess_JJ;
		/// <summary>
		/// PPJJ_V: two longs and no references.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSendMessageSuccess_JJHandler ()
		{
			if (cb_onSendMessageSuccess_JJ == null)
				cb_onSendMessageSuccess_JJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJJ_V) n_OnSendMessageSuccess_JJ);
			return cb_onSendMessageSuccess_JJ;
		}

		/// <summary>
		/// Both IDs are primitives, so the peer is called directly.
		/// </summary>
		static void n_OnSendMessageSuccess_JJ (IntPtr jnienv, IntPtr native__this, long sessionId, long messageId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnSendMessageSuccess (sessionId, messageId);
		}
		/// <summary>
		/// Two long slots; nothing to create or free.
		/// </summary>
		public unsafe void OnSendMessageSuccess (long sessionId, long messageId)
		{
			if (id_onSendMessageSuccess_JJ == IntPtr.Zero)
				id_onSendMessageSuccess_JJ = JNIEnv.GetMethodID (class_ref, "onSendMessageSuccess", "(JJ)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (messageId);
			JNIEnv.CallVoidMethod  (Handle, id_onSendMessageSuccess_JJ, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSendOutOfDialogMessageFailure.
		/// </summary>
		static Delegate cb_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSendOutOfDialogMessageFailure.
		/// </summary>
		IntPtr id_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
		/// <summary>
		/// PPJLLLLLI_V: messageId long, five strings, int code.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IHandler ()
		{
			if (cb_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I == null)
				cb_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLLLLI_V) n_OnSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I);
			return cb_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
		}

		/// <summary>
		/// The long here is messageId, not a session ID. Five borrowed strings are converted, and
		/// code passes through last.
		/// </summary>
		static void n_OnSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, long messageId, IntPtr native_fromDisplayName, IntPtr native_from, IntPtr native_toDisplayName, IntPtr native_to, IntPtr native_reason, int code)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fromDisplayName = JNIEnv.GetString (native_fromDisplayName, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			string? toDisplayName = JNIEnv.GetString (native_toDisplayName, JniHandleOwnership.DoNotTransfer);
			string? to = JNIEnv.GetString (native_to, JniHandleOwnership.DoNotTransfer);
			string? reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer);
			__this.OnSendOutOfDialogMessageFailure (messageId, fromDisplayName, from, toDisplayName, to, reason, code);
		}
		/// <summary>
		/// Seven slots: messageId, four address strings, reason, code. Five local strings are
		/// created and five are freed.
		/// </summary>
		public unsafe void OnSendOutOfDialogMessageFailure (long messageId, string? fromDisplayName, string? from, string? toDisplayName, string? to, string? reason, int code)
		{
			if (id_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I == IntPtr.Zero)
				id_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "onSendOutOfDialogMessageFailure", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V");
			IntPtr native_fromDisplayName = JNIEnv.NewString (fromDisplayName);
			IntPtr native_from = JNIEnv.NewString (from);
			IntPtr native_toDisplayName = JNIEnv.NewString (toDisplayName);
			IntPtr native_to = JNIEnv.NewString (to);
			IntPtr native_reason = JNIEnv.NewString (reason);
			JValue* __args = stackalloc JValue [7];
			__args [0] = new JValue (messageId);
			__args [1] = new JValue (native_fromDisplayName);
			__args [2] = new JValue (native_from);
			__args [3] = new JValue (native_toDisplayName);
			__args [4] = new JValue (native_to);
			__args [5] = new JValue (native_reason);
			__args [6] = new JValue (code);
			JNIEnv.CallVoidMethod  (Handle, id_onSendOutOfDialogMessageFailure_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_fromDisplayName);
			JNIEnv.DeleteLocalRef (native_from);
			JNIEnv.DeleteLocalRef (native_toDisplayName);
			JNIEnv.DeleteLocalRef (native_to);
			JNIEnv.DeleteLocalRef (native_reason);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSendOutOfDialogMessageSuccess.
		/// </summary>
		static Delegate cb_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSendOutOfDialogMessageSuccess.
		/// </summary>
		IntPtr id_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// PPJLLLL_V: messageId long and four strings.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLLLL_V) n_OnSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// The same four address strings as the failure event are converted, without reason or
		/// code.
		/// </summary>
		static void n_OnSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, long messageId, IntPtr native_fromDisplayName, IntPtr native_from, IntPtr native_toDisplayName, IntPtr native_to)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fromDisplayName = JNIEnv.GetString (native_fromDisplayName, JniHandleOwnership.DoNotTransfer);
			string? from = JNIEnv.GetString (native_from, JniHandleOwnership.DoNotTransfer);
			string? toDisplayName = JNIEnv.GetString (native_toDisplayName, JniHandleOwnership.DoNotTransfer);
			string? to = JNIEnv.GetString (native_to, JniHandleOwnership.DoNotTransfer);
			__this.OnSendOutOfDialogMessageSuccess (messageId, fromDisplayName, from, toDisplayName, to);
		}
		/// <summary>
		/// Five slots: messageId, then the four local strings, all released after the call.
		/// </summary>
		public unsafe void OnSendOutOfDialogMessageSuccess (long messageId, string? fromDisplayName, string? from, string? toDisplayName, string? to)
		{
			if (id_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onSendOutOfDialogMessageSuccess", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_fromDisplayName = JNIEnv.NewString (fromDisplayName);
			IntPtr native_from = JNIEnv.NewString (from);
			IntPtr native_toDisplayName = JNIEnv.NewString (toDisplayName);
			IntPtr native_to = JNIEnv.NewString (to);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (messageId);
			__args [1] = new JValue (native_fromDisplayName);
			__args [2] = new JValue (native_from);
			__args [3] = new JValue (native_toDisplayName);
			__args [4] = new JValue (native_to);
			JNIEnv.CallVoidMethod  (Handle, id_onSendOutOfDialogMessageSuccess_JLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_fromDisplayName);
			JNIEnv.DeleteLocalRef (native_from);
			JNIEnv.DeleteLocalRef (native_toDisplayName);
			JNIEnv.DeleteLocalRef (native_to);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSendingSignaling.
		/// </summary>
		static Delegate cb_onSendingSignaling_JLjava_lang_String_;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSendingSignaling.
		/// </summary>
		IntPtr id_onSendingSignaling_JLjava_lang_String_;
		/// <summary>
		/// PPJL_V: long then the message string, the same shape as onReceivedSignaling.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSendingSignaling_JLjava_lang_String_Handler ()
		{
			if (cb_onSendingSignaling_JLjava_lang_String_ == null)
				cb_onSendingSignaling_JLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_OnSendingSignaling_JLjava_lang_String_);
			return cb_onSendingSignaling_JLjava_lang_String_;
		}

		/// <summary>
		/// sessionId passes through and the message is converted from a borrowed handle.
		/// </summary>
		static void n_OnSendingSignaling_JLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, long sessionId, IntPtr native_message)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.OnSendingSignaling (sessionId, message);
		}
		/// <summary>
		/// Two slots; the local message string is freed after the call.
		/// </summary>
		public unsafe void OnSendingSignaling (long sessionId, string? message)
		{
			if (id_onSendingSignaling_JLjava_lang_String_ == IntPtr.Zero)
				id_onSendingSignaling_JLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onSendingSignaling", "(JLjava/lang/String;)V");
			IntPtr native_message = JNIEnv.NewString (message);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (native_message);
			JNIEnv.CallVoidMethod  (Handle, id_onSendingSignaling_JLjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_message);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSubscriptionFailure.
		/// </summary>
		static Delegate cb_onSubscriptionFailure_JI;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSubscriptionFailure.
		/// </summary>
		IntPtr id_onSubscriptionFailure_JI;
		/// <summary>
		/// PPJI_V: subscribeId long and statusCode int.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSubscriptionFailure_JIHandler ()
		{
			if (cb_onSubscriptionFailure_JI == null)
				cb_onSubscriptionFailure_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_V) n_OnSubscriptionFailure_JI);
			return cb_onSubscriptionFailure_JI;
		}

		/// <summary>
		/// Both arguments are primitives, so there is a direct call with no conversion.
		/// </summary>
		static void n_OnSubscriptionFailure_JI (IntPtr jnienv, IntPtr native__this, long subscribeId, int statusCode)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnSubscriptionFailure (subscribeId, statusCode);
		}
		/// <summary>
		/// Descriptor (JI)V with two primitive slots.
		/// </summary>
		public unsafe void OnSubscriptionFailure (long subscribeId, int statusCode)
		{
			if (id_onSubscriptionFailure_JI == IntPtr.Zero)
				id_onSubscriptionFailure_JI = JNIEnv.GetMethodID (class_ref, "onSubscriptionFailure", "(JI)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (subscribeId);
			__args [1] = new JValue (statusCode);
			JNIEnv.CallVoidMethod  (Handle, id_onSubscriptionFailure_JI, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSubscriptionTerminated.
		/// </summary>
		static Delegate cb_onSubscriptionTerminated_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onSubscriptionTerminated.
		/// </summary>
		IntPtr id_onSubscriptionTerminated_J;
		/// <summary>
		/// PPJ_V: only subscribeId.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnSubscriptionTerminated_JHandler ()
		{
			if (cb_onSubscriptionTerminated_J == null)
				cb_onSubscriptionTerminated_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnSubscriptionTerminated_J);
			return cb_onSubscriptionTerminated_J;
		}

		/// <summary>
		/// Direct call with the long subscribeId.
		/// </summary>
		static void n_OnSubscriptionTerminated_J (IntPtr jnienv, IntPtr native__this, long subscribeId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnSubscriptionTerminated (subscribeId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot.
		/// </summary>
		public unsafe void OnSubscriptionTerminated (long subscribeId)
		{
			if (id_onSubscriptionTerminated_J == IntPtr.Zero)
				id_onSubscriptionTerminated_J = JNIEnv.GetMethodID (class_ref, "onSubscriptionTerminated", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (subscribeId);
			JNIEnv.CallVoidMethod  (Handle, id_onSubscriptionTerminated_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onTransferRinging.
		/// </summary>
		static Delegate cb_onTransferRinging_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onTransferRinging.
		/// </summary>
		IntPtr id_onTransferRinging_J;
		/// <summary>
		/// PPJ_V: one long.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnTransferRinging_JHandler ()
		{
			if (cb_onTransferRinging_J == null)
				cb_onTransferRinging_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnTransferRinging_J);
			return cb_onTransferRinging_J;
		}

		/// <summary>
		/// Direct call with sessionId.
		/// </summary>
		static void n_OnTransferRinging_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnTransferRinging (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot.
		/// </summary>
		public unsafe void OnTransferRinging (long sessionId)
		{
			if (id_onTransferRinging_J == IntPtr.Zero)
				id_onTransferRinging_J = JNIEnv.GetMethodID (class_ref, "onTransferRinging", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onTransferRinging_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onTransferTrying.
		/// </summary>
		static Delegate cb_onTransferTrying_J;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onTransferTrying.
		/// </summary>
		IntPtr id_onTransferTrying_J;
		/// <summary>
		/// PPJ_V: one long.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnTransferTrying_JHandler ()
		{
			if (cb_onTransferTrying_J == null)
				cb_onTransferTrying_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnTransferTrying_J);
			return cb_onTransferTrying_J;
		}

		/// <summary>
		/// Direct call with sessionId.
		/// </summary>
		static void n_OnTransferTrying_J (IntPtr jnienv, IntPtr native__this, long sessionId)
		{
			global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnTransferTrying (sessionId);
		}
		/// <summary>
		/// Descriptor (J)V with one slot.
		/// </summary>
		public unsafe void OnTransferTrying (long sessionId)
		{
			if (id_onTransferTrying_J == IntPtr.Zero)
				id_onTransferTrying_J = JNIEnv.GetMethodID (class_ref, "onTransferTrying", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (sessionId);
			JNIEnv.CallVoidMethod  (Handle, id_onTransferTrying_J, __args);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onVideoRawCallback.
		/// </summary>
		static Delegate cb_onVideoRawCallback_JIIIarrayBI;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onVideoRawCallback.
		/// </summary>
		IntPtr id_onVideoRawCallback_JIIIarrayBI;
		/// <summary>
		/// _JniMarshal_PPJIIILI_V: long, direction, width and height ints, the byte array as L, and
		/// the int dataLength.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnVideoRawCallback_JIIIarrayBIHandler ()
		{
			if (cb_onVideoRawCallback_JIIIarrayBI == null)
				cb_onVideoRawCallback_JIIIarrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJIIILI_V) n_OnVideoRawCallback_JIIIarrayBI);
			return cb_onVideoRawCallback_JIIIarrayBI;
		}

		/// <summary>
		/// width, height and dataLength pass through as given. The frame bytes are copied into a
		/// managed array, handed to the handler, and written back to the Java array afterwards when
		/// that array was non-null.
		/// </summary>
		static void n_OnVideoRawCallback_JIIIarrayBI (IntPtr jnienv, IntPtr native__this, long sessionId, int enum_direction, int width, int height, IntPtr native_data, int dataLength)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? data = (byte[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnVideoRawCallback (sessionId, enum_direction, width, height, (byte[])(object)data, dataLength);
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
		/// <summary>
		/// Descriptor (JIII[BI)V gives six slots, with the array in slot 4 just before its length.
		/// The bytes are copied into a new Java array for the call and back into data after it.
		/// </summary>
		public unsafe void OnVideoRawCallback (long sessionId, int enum_direction, int width, int height, byte[]? data, int dataLength)
		{
			if (id_onVideoRawCallback_JIIIarrayBI == IntPtr.Zero)
				id_onVideoRawCallback_JIIIarrayBI = JNIEnv.GetMethodID (class_ref, "onVideoRawCallback", "(JIII[BI)V");
			IntPtr native_data = JNIEnv.NewArray (data);
			JValue* __args = stackalloc JValue [6];
			__args [0] = new JValue (sessionId);
			__args [1] = new JValue (enum_direction);
			__args [2] = new JValue (width);
			__args [3] = new JValue (height);
			__args [4] = new JValue (native_data);
			__args [5] = new JValue (dataLength);
			JNIEnv.CallVoidMethod  (Handle, id_onVideoRawCallback_JIIIarrayBI, __args);
			// The copy back and delete run only for non-null data, as in the other raw callbacks.
			if (data != null) {
				JNIEnv.CopyArray (native_data, data);
				JNIEnv.DeleteLocalRef (native_data);
			}
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onWaitingFaxMessage.
		/// </summary>
		static Delegate cb_onWaitingFaxMessage_Ljava_lang_String_IIII;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onWaitingFaxMessage.
		/// </summary>
		IntPtr id_onWaitingFaxMessage_Ljava_lang_String_IIII;
		/// <summary>
		/// PPLIIII_V: the account string followed by four int counts.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnWaitingFaxMessage_Ljava_lang_String_IIIIHandler ()
		{
			if (cb_onWaitingFaxMessage_Ljava_lang_String_IIII == null)
				cb_onWaitingFaxMessage_Ljava_lang_String_IIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIII_V) n_OnWaitingFaxMessage_Ljava_lang_String_IIII);
			return cb_onWaitingFaxMessage_Ljava_lang_String_IIII;
		}

		/// <summary>
		/// Only messageAccount needs converting. The four counts pass through in urgent new, urgent
		/// old, new, old order.
		/// </summary>
		static void n_OnWaitingFaxMessage_Ljava_lang_String_IIII (IntPtr jnienv, IntPtr native__this, IntPtr native_messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? messageAccount = JNIEnv.GetString (native_messageAccount, JniHandleOwnership.DoNotTransfer);
			__this.OnWaitingFaxMessage (messageAccount, urgentNewMessageCount, urgentOldMessageCount, newMessageCount, oldMessageCount);
		}
		/// <summary>
		/// Five slots: the local account string, then the four counts. Only the string is freed
		/// after the call.
		/// </summary>
		public unsafe void OnWaitingFaxMessage (string? messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
		{
			if (id_onWaitingFaxMessage_Ljava_lang_String_IIII == IntPtr.Zero)
				id_onWaitingFaxMessage_Ljava_lang_String_IIII = JNIEnv.GetMethodID (class_ref, "onWaitingFaxMessage", "(Ljava/lang/String;IIII)V");
			IntPtr native_messageAccount = JNIEnv.NewString (messageAccount);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (native_messageAccount);
			__args [1] = new JValue (urgentNewMessageCount);
			__args [2] = new JValue (urgentOldMessageCount);
			__args [3] = new JValue (newMessageCount);
			__args [4] = new JValue (oldMessageCount);
			JNIEnv.CallVoidMethod  (Handle, id_onWaitingFaxMessage_Ljava_lang_String_IIII, __args);
			JNIEnv.DeleteLocalRef (native_messageAccount);
		}
		#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onWaitingVoiceMessage.
		/// </summary>
		static Delegate cb_onWaitingVoiceMessage_Ljava_lang_String_IIII;
		#pragma warning restore 0169
		/// <summary>
		/// Method ID for onWaitingVoiceMessage.
		/// </summary>
		IntPtr id_onWaitingVoiceMessage_Ljava_lang_String_IIII;
		/// <summary>
		/// Same PPLIIII_V shape as the fax event.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "Delegate is designed to have new DynamicMethodsModuleRef assigned at runtime.")]
		static Delegate GetOnWaitingVoiceMessage_Ljava_lang_String_IIIIHandler ()
		{
			if (cb_onWaitingVoiceMessage_Ljava_lang_String_IIII == null)
				cb_onWaitingVoiceMessage_Ljava_lang_String_IIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIII_V) n_OnWaitingVoiceMessage_Ljava_lang_String_IIII);
			return cb_onWaitingVoiceMessage_Ljava_lang_String_IIII;
		}

		/// <summary>
		/// Converts the account string and passes the four counts unchanged, in the same order as
		/// the fax event.
		/// </summary>
		static void n_OnWaitingVoiceMessage_Ljava_lang_String_IIII (IntPtr jnienv, IntPtr native__this, IntPtr native_messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
		{
			IOnValteRelEvent __this = global::Java.Lang.Object.GetObject<IOnValteRelEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? messageAccount = JNIEnv.GetString (native_messageAccount, JniHandleOwnership.DoNotTransfer);
			__this.OnWaitingVoiceMessage (messageAccount, urgentNewMessageCount, urgentOldMessageCount, newMessageCount, oldMessageCount);
		}
		/// <summary>
		/// Five slots, the account string then the four counts, mirroring onWaitingFaxMessage. The
		/// single local string is released after the call.
		/// </summary>
		public unsafe void OnWaitingVoiceMessage (string? messageAccount, int urgentNewMessageCount, int urgentOldMessageCount, int newMessageCount, int oldMessageCount)
		{
			if (id_onWaitingVoiceMessage_Ljava_lang_String_IIII == IntPtr.Zero)
				id_onWaitingVoiceMessage_Ljava_lang_String_IIII = JNIEnv.GetMethodID (class_ref, "onWaitingVoiceMessage", "(Ljava/lang/String;IIII)V");
			IntPtr native_messageAccount = JNIEnv.NewString (messageAccount);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (native_messageAccount);
			__args [1] = new JValue (urgentNewMessageCount);
			__args [2] = new JValue (urgentOldMessageCount);
			__args [3] = new JValue (newMessageCount);
			__args [4] = new JValue (oldMessageCount);
			JNIEnv.CallVoidMethod  (Handle, id_onWaitingVoiceMessage_Ljava_lang_String_IIII, __args);
			JNIEnv.DeleteLocalRef (native_messageAccount);
		}
	}
}
