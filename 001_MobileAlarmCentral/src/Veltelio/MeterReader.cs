/*
 * Wraps a meter reading, paired with PowerCost and Tariff24h objects. It owns no actions, so
 * SetObjectRepository does nothing, and Value returns its single double reading or null.
 */
namespace Veltelio
{
    public class MeterReader : ControllerObject
    {
        public PowerCost PowerCost { get; set; }
        public Tariff24h Tariff24h { get; set; }

        public MeterReader(long id, string name = null, string friendlyName = null)
            : base(id, name, friendlyName)
        {
        }

        public override void SetObjectRepository(IObjects client) { }

        public double? Value => Values?.Length == 1 && Values[0] is double ? ((double)Values[0]) : (double?)null;
    }
}
