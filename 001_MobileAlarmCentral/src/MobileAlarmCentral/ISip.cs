/*
 * Contract for a SIP client: CallSip returns a long session id, and answering, rejecting and
 * muting each take such an id, while reconnecting and the registration state stand apart from any
 * call.
 */
namespace MobileAlarmCentral
{
    public interface ISip
    {
        void StartReconnectSip();

        long CallSip(string callee, bool isVideoCall);

        void AnswerCall(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio);

        void RejectCall(long sessionId);

        void Mute(long sessionId, bool muteIncomingAudio, bool muteOutgoingAudio, bool muteIncomingVideo, bool muteOutgoingVideo);

        void SetAudioDevice(bool IsSpeakerPhone);

        SipRegistrationState RegistrationState();
    }
}
