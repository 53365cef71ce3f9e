/*
 * Value that holds a client alarm's icon character and a title override.
 */
namespace Veltelio
{
    public struct ClientAlarmIcons
    {
        public char Icon;

        public string OverrideTitle;
    }
}
