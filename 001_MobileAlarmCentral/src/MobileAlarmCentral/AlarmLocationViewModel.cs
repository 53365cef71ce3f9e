using System.Windows.Input;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One place an alarm can be shown at (its GPS position or a person's tracker); choosing it runs
    /// Command with CommandParameter.
    /// </summary>
    public class AlarmLocationViewModel : ObservableObject
    {
        public AlarmLocationViewModel(string name, string icon, ICommand command, object commandParameter = null)
        {
            Name = name;
            Icon = icon;
            Command = command;
            CommandParameter = commandParameter;
        }

        public string Name { get; }

        public string Icon { get; }

        public ICommand Command { get; }

        public object CommandParameter { get; }
    }
}
