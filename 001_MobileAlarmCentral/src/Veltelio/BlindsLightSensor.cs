/*
 * Wraps a blinds light sensor as a controller object: it reads its own light value and, through
 * companion objects, the light limit and enable state. It changes them by invoking four
 * ControllerAction instances. SetObjectRepository must run before any command method, because it
 * hands the same client to all four actions. Each command method sets the Changing flag in
 * DataState before invoking its action. The flag is cleared only when the invocation throws, and
 * the exception is then rethrown; after a successful call the flag stays set.
 */
using System;
using System.Threading.Tasks;

namespace Veltelio
{
    public class BlindsLightSensor : ControllerObject
    {
        private double _changingTo;

        public BlindsLightSensor(long id, string name = null, string friendlyName = null)
            : base(id, name, friendlyName)
        {
        }

        public ControllerAction DecLightLimitAction { get; set; }
        public ControllerAction IncLightLimitAction { get; set; }
        public ControllerAction SetEnableSensorAction { get; set; }

        public ControllerObject EnableSensor { get; set; }

        public ControllerObject LightLimit { get; set; }
        public ControllerAction SetLightLimitAction { get; set; }

        public override void SetObjectRepository(IObjects client)
        {
            // The chained assignment gives every action the same client, so all four action
            // properties must already be assigned when this runs.
            SetEnableSensorAction.Client = SetLightLimitAction.Client = IncLightLimitAction.Client = DecLightLimitAction.Client = client;
        }

        /// <summary>
        /// Non-null only when Values holds exactly one element boxed as a double; a boxed int or a
        /// two-element array yields null.
        /// </summary>
        public double? Value => Values?.Length == 1 && Values[0] is double ? ((double)Values[0]) : (double?)null;

        /// <summary>
        /// Same rule as Value, but read from the LightLimit object, which must be assigned before
        /// this is read.
        /// </summary>
        public double? LightLimitValue => LightLimit.Values?.Length == 1 && LightLimit.Values[0] is double ? ((double)LightLimit.Values[0]) : (double?)null;

        /// <summary>
        /// Needs EnableSensor to be assigned: when it is null, the null-conditional result is null
        /// and the cast to int throws.
        /// </summary>
        public LightSensorState EnableSensorStatus => (LightSensorState)(int)EnableSensor?.State;

        public async Task EnableSensorActionAsync(int value)
        {
            DataState |= ControllerObjectDataState.Changing;
            try
            {
                // Any value other than 1 sends state 0, so passing 2 disables the sensor just as 0
                // does.
                if (value == 1)
                    await SetEnableSensorAction.Client.InvokeStateAsync(SetEnableSensorAction, 1).ConfigureAwait(false);
                else
                    await SetEnableSensorAction.Client.InvokeStateAsync(SetEnableSensorAction, 0).ConfigureAwait(false);
            }
            catch
            {
                DataState &= ~ControllerObjectDataState.Changing;
                throw;
            }
        }

        public async Task SetLightLimitActionAsync(double value)
        {
            DataState |= ControllerObjectDataState.Changing;
            try
            {
                // The int cast truncates toward zero, so a requested limit of 12.9 is sent as 12.
                await SetLightLimitAction.InvokeAsync((int)value).ConfigureAwait(false);
            }
            catch
            {
                DataState &= ~ControllerObjectDataState.Changing;
                throw;
            }
        }

        public async Task DecLightLimitAsync(double value)
        {
            DataState |= ControllerObjectDataState.Changing;
            try
            {
                // The step size is truncated to an int before it is sent as a state value, as in
                // the other light-limit methods.
                await DecLightLimitAction.InvokeStateAsync((int)value).ConfigureAwait(false);
            }
            catch
            {
                DataState &= ~ControllerObjectDataState.Changing;
                throw;
            }
        }

        public async Task IncLightLimitAsync(double value)
        {
            DataState |= ControllerObjectDataState.Changing;
            try
            {
                await IncLightLimitAction.InvokeStateAsync((int)value).ConfigureAwait(false);
            }
            catch
            {
                DataState &= ~ControllerObjectDataState.Changing;
                throw;
            }
        }

        public void ChangeLightLimitTo(int value)
        {
            // The returned task is not awaited, so this returns without waiting for the command,
            // and a failure is not seen by the caller.
            SetLightLimitActionAsync(value).ConfigureAwait(false);
        }
    }
}
