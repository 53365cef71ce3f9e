/*
 * A bindable name and value pair for one alarm property; each setter ignores a value that is
 * ordinally equal to the current one and otherwise raises a change notification for its own
 * property only.
 */
using System;

namespace MobileAlarmCentral
{
    public class AlarmPropertyViewModel : ObservableObject
    {
        private string propertyName;
        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }
            set
            {
                if (string.Equals(this.propertyName, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.propertyName = value;
                this.OnPropertyChanged(nameof(this.PropertyName));
            }
        }

        private string propertyValue;
        public string PropertyValue
        {
            get
            {
                return this.propertyValue;
            }
            set
            {
                if (string.Equals(this.propertyValue, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.propertyValue = value;
                this.OnPropertyChanged(nameof(this.PropertyValue));
            }
        }

        /// <summary>
        /// Assigns through the setters, so a null argument leaves the field null and raises no
        /// notification.
        /// </summary>
        public AlarmPropertyViewModel(string propertyName, string propertyValue)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }
    }
}
