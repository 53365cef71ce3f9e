/*
 * Carries an id, a trigger zone id, a trigger zone name and a TriggerComponent. The constructor
 * sets all four once through private setters, and each setter calls the inherited
 * OnPropertyChanged only when the new value differs from the stored one.
 */
using System;
using MobileAlarmCentral;

public class ReportWrongPositionObject: MobileAlarmCentral.ObservableObject
{

    private string id;
    public string Id
    {
        get { return id; }
        private set
        {
            // Equal values, including null against null, return early so no change notification
            // fires; string.Equals compares the text by value, not by reference.
            if (string.Equals(id, value))
            {
                return;
            }
            id = value;
            OnPropertyChanged();
        }
    }

    private string triggerZoneId;
    public string TriggerZoneId
    {
        get { return triggerZoneId; }
        private set
        {
            if (string.Equals(triggerZoneId, value))
            {
                return;
            }
            triggerZoneId = value;
            OnPropertyChanged();
        }
    }

    private string triggerZoneName;
    public string TriggerZoneName
    {
        get { return triggerZoneName; }
        private set
        {
            if (string.Equals(triggerZoneName, value))
            {
                return;
            }
            triggerZoneName = value;
            OnPropertyChanged();
        }
    }

    private TriggerComponent triggerComponent;
    public TriggerComponent TriggerComponent
    {
        get { return triggerComponent; }
        private set
        {
            // Compared with ==, so whether two TriggerComponent values count as equal depends on
            // that type's own equality.
            if (triggerComponent == value)
            {
                return;
            }
            triggerComponent = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Each value goes through its setter. A null argument matches the unset field and raises
    /// nothing, and any notification raised here fires before outside code can have subscribed.
    /// </summary>
    public ReportWrongPositionObject(string id, string triggerZoneId, string triggerZoneName, TriggerComponent triggerComponent)
    {
        this.Id = id;
        this.TriggerZoneId = triggerZoneId;
        this.TriggerZoneName = triggerZoneName;
        this.TriggerComponent = triggerComponent;
    }
}
