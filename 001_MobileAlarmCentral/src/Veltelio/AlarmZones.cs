using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    /// <summary>
    /// Zone, sub zone, parent and grandparent describe the alarm location from nearest outward.
    /// </summary>
    public struct AlarmZones
    {
        public ZoneInfoDto Zone;
        public ZoneInfoDto SubZone;
        public ZoneInfoDto ParentZone;
        public ZoneInfoDto GrandParentZone;
        //Set to true if we get an alarm from a sub zone of a patient room. we set this to true so we can show the room where its happens early on in the flow.
        //A zone info is received when a user have been opened after the alarm was created, so if this is false, we can't show the alarm on the correct floor 
        public bool IsComingFromSubZoneOfResidence;
    }
}
