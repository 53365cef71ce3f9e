/*
 * Implements ISip for shared code by forwarding to SipManager.Instance or to MainActivity.
 * Activity-based calls do nothing when no main activity exists, while the SipManager calls are
 * made without a null check.
 */
using Android.Content;
using MobileAlarmCentral.Droid;
using Veltelio;
using EvneRex;
using EvneRex.PortSip;

[assembly: Xamarin.Forms.Dependency(typeof(SipImplementation))]
namespace MobileAlarmCentral.Droid
{
    public class SipImplementation : ISip
    {
        public void StartReconnectSip()
        {
            MainActivity._singleton?.StartReconnectSip(0, false, true);
        }

        public long CallSip(string callee, bool isVideoCall)
        {
            return SipManager.Instance.Call(callee, isVideoCall);
        }

        public void RejectCall(long sessionId)
        {
            // The call sound is stopped before the rejection, so it doesn't keep playing after the
            // session ends.
            MediaHelper.StopPlayCallSound();
            SipManager.Instance.RejectCall(sessionId);
        }

        public void AnswerCall(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio)
        {
            // Answering goes through the main activity and is skipped silently when it is absent.
            MainActivity._singleton?.AnswerCall(sessionId, muteIncomingAudio, muteOutgoingAudio);
        }

        public void Mute(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio, bool muteIncomingVideo, bool muteOutgoingVideo)
        {
            SipManager.Instance.Mute(sessionId, muteIncomingAudio, muteOutgoingAudio, muteIncomingVideo, muteOutgoingVideo);
        }

        public void SetAudioDevice(bool IsSpeakerPhone)
        {
            SipManager.Instance.SetAudioDevice(IsSpeakerPhone);
        }

        public SipRegistrationState RegistrationState()
        {
            return SipManager.Instance.RegistrationState;
        }
    }
}
