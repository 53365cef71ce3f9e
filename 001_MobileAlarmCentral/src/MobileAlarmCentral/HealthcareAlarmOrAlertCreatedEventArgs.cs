/*
 * Event arguments that carry one alarm or alert. The created variant adds a flag marking the item
 * as possibly old, which stays false unless the caller passes true.
 */
using System;
using Microsoft.AppCenter.Analytics;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{

    public class HealthcareAlarmOrAlertCreatedEventArgs : HealthcareAlarmOrAlertEventArgs
    {
        public bool IsPossiblyOld;

        public HealthcareAlarmOrAlertCreatedEventArgs(HealthcareAlarmOrAlert alarmOrAlert, bool isPossiblyOld = false) : base(alarmOrAlert)
        {
            IsPossiblyOld = isPossiblyOld;
        }
    }

    public class HealthcareAlarmOrAlertEventArgs : EventArgs
    {
        public HealthcareAlarmOrAlert AlarmOrAlert;

        public HealthcareAlarmOrAlertEventArgs(HealthcareAlarmOrAlert alarmOrAlert)
        {
            AlarmOrAlert = alarmOrAlert;
        }
    }
}
