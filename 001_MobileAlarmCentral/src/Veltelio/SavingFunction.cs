/*
 * A controller object that adds nothing beyond the base constructor and its id, name and friendly
 * name.
 */
namespace Veltelio
{
    public class SavingFunction : ControllerObject
    {
        public SavingFunction(long id, string name = null, string friendlyName = null)
            : base(id, name, friendlyName)
        {
        }
    }
}
