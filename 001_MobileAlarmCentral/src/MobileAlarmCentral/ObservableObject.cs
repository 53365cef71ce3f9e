using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Base for item models and view models that bindings watch for changes.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Without an argument the caller's own member name is raised, so a property setter can
        /// call it bare.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
