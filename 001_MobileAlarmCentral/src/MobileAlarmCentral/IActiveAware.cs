/*
 * Interface for objects that expose an active flag and raise an event when it changes.
 */
using System;

namespace MobileAlarmCentral
{
    interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
