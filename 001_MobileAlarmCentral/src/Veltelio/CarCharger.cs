/*
 * Wraps a car charger as a controller object: it reads charge state, on/off state and charge power
 * from its own values and from two companion objects. It starts or stops charging through two
 * actions, which receive their client in SetObjectRepository.
 */
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace Veltelio
{
    public class CarCharger : ControllerObject
    {
        public CarCharger(long id, string name = null, string friendlyName = null)
            : base(id, name, friendlyName)
        {
        }

        public System.Guid ZoneId { get; set; }
        public ControllerObject ChargePower { get; set; }
        public ControllerObject ChargeOn { get; set; }
        public ControllerAction ChargeOnAction { get; set; }
        public ControllerAction ChargeOffAction { get; set; }

        public override void SetObjectRepository(IObjects client)
        {
            ChargeOnAction.Client = ChargeOffAction.Client = client;
        }

        /// <summary>
        /// A single double value is truncated to int and cast to CarChargerType; any other shape of
        /// Values gives Unknown.
        /// </summary>
        public CarChargerType ChargeStateStatus => Values?.Length == 1 && Values[0] is double ? ((CarChargerType)(int)(double)Values[0]) : CarChargerType.Unknown;
        /// <summary>
        /// ChargeOn itself is not null-checked here, unlike ChargePower below, so it must be
        /// assigned before this is read.
        /// </summary>
        public ChargeOnType ChargeOnStatus => ChargeOn.Values?.Length == 1 && ChargeOn.Values[0] is double ? ((ChargeOnType)(int)(double)ChargeOn.Values[0]) : ChargeOnType.Unknown;
        /// <summary>
        /// Returns -1 when the power object or its single double value is missing, so callers can
        /// tell an absent reading from 0.
        /// </summary>
        public double ChargePowerValue => ChargePower?.Values != null && ChargePower.Values.Length == 1 && ChargePower.Values[0] is double ? ((double)ChargePower.Values[0]) : -1;

        public async Task ChargeOnAsync()
        {
            try
            {
                await ChargeOnAction.InvokeAsync().ConfigureAwait(false);
            }
            catch
            {
                // Rethrows the original exception unchanged, so callers see the failure of the
                // action invocation itself.
                throw;
            }
        }

        public async Task ChargeOffAsync()
        {
            try
            {
                await ChargeOffAction.InvokeAsync().ConfigureAwait(false);
            }
            catch
            {
                throw;
            }
        }
    }
}
