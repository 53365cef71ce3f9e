/*
 * Zone node whose Parent links form a chain up to the top zone.
 */
using System;

namespace Veltelio
{
    public class UserSiteZone
    {
        public string Name { get; set; }
        public UserSiteZoneType Type { get; set; }
        public UserSiteZone Parent { get; set; }
    }
}
