using System;

using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Java.Nio;
using Java.Lang;


namespace Org.Webrtc {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer']"
	[global::Android.Runtime.Register ("org/webrtc/CameraVideoCapturer", "", "Org.Webrtc.ICameraVideoCapturerInvoker")]
	public interface ICameraVideoCapturer : global::Org.Webrtc.IVideoCapturer {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer']/method[@name='switchCamera' and count(parameter)=1 and parameter[1][@type='org.webrtc.CameraVideoCapturer.CameraSwitchHandler']]"
		[Register ("switchCamera", "(Lorg/webrtc/CameraVideoCapturer$CameraSwitchHandler;)V", "GetSwitchCamera_Lorg_webrtc_CameraVideoCapturer_CameraSwitchHandler_Handler:Org.Webrtc.ICameraVideoCapturerInvoker, ValteRel.Android")]
		void SwitchCamera (global::Org.Webrtc.ICameraVideoCapturerCameraSwitchHandler? switchEventsHandler);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer']/method[@name='switchCamera' and count(parameter)=2 and parameter[1][@type='org.webrtc.CameraVideoCapturer.CameraSwitchHandler'] and parameter[2][@type='java.lang.String']]"
		[Register ("switchCamera", "(Lorg/webrtc/CameraVideoCapturer$CameraSwitchHandler;Ljava/lang/String;)V", "GetSwitchCamera_Lorg_webrtc_CameraVideoCapturer_CameraSwitchHandler_Ljava_lang_String_Handler:Org.Webrtc.ICameraVideoCapturerInvoker, ValteRel.Android")]
		void SwitchCamera (global::Org.Webrtc.ICameraVideoCapturerCameraSwitchHandler? switchEventsHandler, string? cameraName);
	} // class ICameraVideoCapturer

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']"
	[global::Android.Runtime.Register ("org/webrtc/CameraVideoCapturer$CameraEventsHandler", "", "Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker")]
	public interface ICameraVideoCapturerCameraEventsHandler : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']/method[@name='onCameraClosed' and count(parameter)=0]"
		[Register ("onCameraClosed", "()V", "GetOnCameraClosedHandler:Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker, ValteRel.Android")]
		void OnCameraClosed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']/method[@name='onCameraDisconnected' and count(parameter)=0]"
		[Register ("onCameraDisconnected", "()V", "GetOnCameraDisconnectedHandler:Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker, ValteRel.Android")]
		void OnCameraDisconnected ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']/method[@name='onCameraError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onCameraError", "(Ljava/lang/String;)V", "GetOnCameraError_Ljava_lang_String_Handler:Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker, ValteRel.Android")]
		void OnCameraError (string? errorDescription);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']/method[@name='onCameraFreezed' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onCameraFreezed", "(Ljava/lang/String;)V", "GetOnCameraFreezed_Ljava_lang_String_Handler:Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker, ValteRel.Android")]
		void OnCameraFreezed (string? errorDescription);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']/method[@name='onCameraOpening' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onCameraOpening", "(Ljava/lang/String;)V", "GetOnCameraOpening_Ljava_lang_String_Handler:Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker, ValteRel.Android")]
		void OnCameraOpening (string? cameraName);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraEventsHandler']/method[@name='onFirstFrameAvailable' and count(parameter)=0]"
		[Register ("onFirstFrameAvailable", "()V", "GetOnFirstFrameAvailableHandler:Org.Webrtc.ICameraVideoCapturerCameraEventsHandlerInvoker, ValteRel.Android")]
		void OnFirstFrameAvailable ();
	} // class ICameraVideoCapturerCameraEventsHandler

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraSwitchHandler']"
	[global::Android.Runtime.Register ("org/webrtc/CameraVideoCapturer$CameraSwitchHandler", "", "Org.Webrtc.ICameraVideoCapturerCameraSwitchHandlerInvoker")]
	public interface ICameraVideoCapturerCameraSwitchHandler : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraSwitchHandler']/method[@name='onCameraSwitchDone' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("onCameraSwitchDone", "(Z)V", "GetOnCameraSwitchDone_ZHandler:Org.Webrtc.ICameraVideoCapturerCameraSwitchHandlerInvoker, ValteRel.Android")]
		void OnCameraSwitchDone (bool isFrontCamera);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.CameraSwitchHandler']/method[@name='onCameraSwitchError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onCameraSwitchError", "(Ljava/lang/String;)V", "GetOnCameraSwitchError_Ljava_lang_String_Handler:Org.Webrtc.ICameraVideoCapturerCameraSwitchHandlerInvoker, ValteRel.Android")]
		void OnCameraSwitchError (string? errorDescription);
	} // class ICameraVideoCapturerCameraSwitchHandler

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.MediaRecorderHandler']"
	[Obsolete ("This class is obsoleted in this android platform")]
	[global::Android.Runtime.Register ("org/webrtc/CameraVideoCapturer$MediaRecorderHandler", "", "Org.Webrtc.ICameraVideoCapturerMediaRecorderHandlerInvoker")]
	public interface ICameraVideoCapturerMediaRecorderHandler : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.MediaRecorderHandler']/method[@name='onMediaRecorderError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onMediaRecorderError", "(Ljava/lang/String;)V", "GetOnMediaRecorderError_Ljava_lang_String_Handler:Org.Webrtc.ICameraVideoCapturerMediaRecorderHandlerInvoker, ValteRel.Android")]
		void OnMediaRecorderError (string? errorDescription);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CameraVideoCapturer.MediaRecorderHandler']/method[@name='onMediaRecorderSuccess' and count(parameter)=0]"
		[Register ("onMediaRecorderSuccess", "()V", "GetOnMediaRecorderSuccessHandler:Org.Webrtc.ICameraVideoCapturerMediaRecorderHandlerInvoker, ValteRel.Android")]
		void OnMediaRecorderSuccess ();
	} // class ICameraVideoCapturerMediaRecorderHandler

	// Metadata.xml XPath interface reference: path="/api/package[@name='org.webrtc']/interface[@name='CapturerObserver']"
	[global::Android.Runtime.Register ("org/webrtc/CapturerObserver", "", "Org.Webrtc.ICapturerObserverInvoker")]
	public interface ICapturerObserver : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CapturerObserver']/method[@name='onCapturerStarted' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("onCapturerStarted", "(Z)V", "GetOnCapturerStarted_ZHandler:Org.Webrtc.ICapturerObserverInvoker, ValteRel.Android")]
		void OnCapturerStarted (bool success);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CapturerObserver']/method[@name='onCapturerStopped' and count(parameter)=0]"
		[Register ("onCapturerStopped", "()V", "GetOnCapturerStoppedHandler:Org.Webrtc.ICapturerObserverInvoker, ValteRel.Android")]
		void OnCapturerStopped ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.webrtc']/interface[@name='CapturerObserver']/method[@name='onFrameCaptured' and count(parameter)=1 and parameter[1][@type='org.webrtc.VideoFrame']]"
		[Register ("onFrameCaptured", "(Lorg/webrtc/VideoFrame;)V", "GetOnFrameCaptured_Lorg_webrtc_VideoFrame_Handler:Org.Webrtc.ICapturerObserverInvoker, ValteRel.Android")]
		void OnFrameCaptured (global::Org.Webrtc.VideoFrame? frame);
	} // class ICapturerObserver

}
