/*
 * Contract for playing an audio file given by its file name.
 */
namespace MobileAlarmCentral
{
    public interface IAudio
    {
        void PlayAudioFile(string fileName);
    }
}
