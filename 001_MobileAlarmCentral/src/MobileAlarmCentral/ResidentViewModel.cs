using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One resident of an alarm, as the journal page lists them.
    /// </summary>
    public class ResidentViewModel : ObservableObject
    {
        public ResidentViewModel(AlarmEntryUserDto resident)
        {
            Resident = resident;
        }

        public AlarmEntryUserDto Resident { get; }
    }
}
