/*
 * Value that holds an alarm's icon and state icon characters and a title override.
 */
namespace Veltelio
{
    public struct AlarmIcons
    {
        public char Icon;

        public char StateIcon;

        public string OverrideTitle;
    }
}
