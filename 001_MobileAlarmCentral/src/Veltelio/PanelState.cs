/*
 * Panel states with single-bit values and Unknown at zero; Contagion is declared before Cleaning.
 */
namespace Veltelio
{
    public enum PanelState
    {
        Unknown = 0,
        Visit = 1,
        DoNotDisturb = 2,
        Contagion = 8,
        Cleaning = 4,
    }
}
