/*
 * Holds the display text for one alarm's detail view and reports each change through
 * OnPropertyChanged, so bound views can refresh. It builds on AlarmViewModel and can be created
 * from either a live alarm or alert, or a historic event item. Each setter ignores a value that is
 * ordinally equal to the current one. Several of the text properties drive a computed visibility
 * flag, and their setters notify the flag as well as the value.
 */
using System;
using Veltelio;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    public class BaseAlarmDetailsViewModel : AlarmViewModel
    {
        string alarmTitleText;
        public string AlarmTitleText
        {
            get { return alarmTitleText; }
            set
            {
                // Ordinal comparison treats two nulls as equal, but null and "" as different, so
                // setting "" over null still notifies even though nothing visible changes.
                if (string.Equals(alarmTitleText, value, StringComparison.Ordinal))
                    return;
                alarmTitleText = value;
                OnPropertyChanged("AlarmTitleText");
            }
        }

        string associatedUsername;
        public string AssociatedUsername
        {
            get { return associatedUsername; }
            set
            {
                if (string.Equals(associatedUsername, value, StringComparison.Ordinal))
                    return;
                associatedUsername = value;
                // The visibility flag is computed rather than stored, so this setter must raise
                // its notification; without it, a bound view would keep the old visibility. The
                // flag is notified before the value itself.
                OnPropertyChanged("IsAssociatedUsernameVisible");
                OnPropertyChanged("AssociatedUsername");
            }
        }

        string residentName;
        public string ResidentName
        {
            get { return residentName; }
            set
            {
                if (string.Equals(residentName, value, StringComparison.Ordinal))
                    return;
                residentName = value;
                OnPropertyChanged("IsResidentVisible");
                OnPropertyChanged("ResidentName");
            }
        }

        string forwardedBy;
        public string ForwardedBy
        {
            get { return forwardedBy; }
            set
            {
                if (string.Equals(forwardedBy, value, StringComparison.Ordinal))
                    return;
                forwardedBy = value;
                OnPropertyChanged("IsForwardedByVisible");
                OnPropertyChanged("ForwardedBy");
            }
        }

        string forwardedTo;
        public string ForwardedTo
        {
            get { return forwardedTo; }
            set
            {
                if (string.Equals(forwardedTo, value, StringComparison.Ordinal))
                    return;
                forwardedTo = value;
                OnPropertyChanged("IsForwardedToVisible");
                OnPropertyChanged("ForwardedTo");
            }
        }

        string acceptedBy;
        /// <summary>
        /// Virtual, so a derived class can change how it is set. Unlike most of the other text
        /// properties, it has no matching visibility flag.
        /// </summary>
        public virtual string AcceptedBy
        {
            get { return acceptedBy; }
            set
            {
                if (string.Equals(acceptedBy, value, StringComparison.Ordinal))
                    return;
                acceptedBy = value;
                OnPropertyChanged("AcceptedBy");
            }
        }

        string importantInformation;
        public string ImportantInformation
        {
            get { return importantInformation; }
            set
            {
                if (string.Equals(importantInformation, value, StringComparison.Ordinal))
                    return;
                importantInformation = value;
                OnPropertyChanged("IsImportantInformationVisible");
                OnPropertyChanged("ImportantInformation");
            }
        }

        /// <summary>
        /// Like AlarmTitleText, it notifies only itself and has no visibility flag.
        /// </summary>
        string subZoneDenominationName;
        public string SubZoneDenominationName
        {
            get { return subZoneDenominationName; }
            set
            {
                if (string.Equals(subZoneDenominationName, value, StringComparison.Ordinal))
                    return;
                subZoneDenominationName = value;
                OnPropertyChanged("SubZoneDenominationName");
            }
        }

        /// <summary>
        /// IsNullOrEmpty does not trim, so a value of " " makes the flag true while null or ""
        /// makes it false.
        /// </summary>
        public bool IsAssociatedUsernameVisible => !string.IsNullOrEmpty(AssociatedUsername);
        public bool IsResidentVisible => !string.IsNullOrEmpty(ResidentName);
        public bool IsForwardedByVisible => !string.IsNullOrEmpty(ForwardedBy);
        public bool IsForwardedToVisible => !string.IsNullOrEmpty(ForwardedTo);
        public bool IsImportantInformationVisible => !string.IsNullOrEmpty(ImportantInformation);

        /// <summary>
        /// Neither constructor sets any of these fields, so every text starts as null and every
        /// visibility flag as false until a setter runs.
        /// </summary>
        public BaseAlarmDetailsViewModel(HealthcareAlarmOrAlert alarmOrAlert, AlarmViewType alarmViewType) : base(alarmOrAlert, alarmViewType)
        {
        }

        public BaseAlarmDetailsViewModel(HistoricEventItemDto historicEvent, AlarmViewType alarmViewType) : base(historicEvent, alarmViewType)
        {
        }
    }
}
