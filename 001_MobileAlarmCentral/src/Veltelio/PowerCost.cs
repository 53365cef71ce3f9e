/*
 * Exposes its reading as Value: the single stored double, or null when Values is missing, has
 * another length or holds no double.
 */
namespace Veltelio
{
    public class PowerCost : ControllerObject
    {
        public PowerCost(long id, string name = null, string friendlyName = null)
            : base(id, name, friendlyName)
        {
        }

        public double? Value => Values?.Length == 1 && Values[0] is double ? ((double)Values[0]) : (double?)null;
    }
}
