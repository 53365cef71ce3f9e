// Stands in for Syncfusion's VisualType: the look a switch is drawn in.
namespace Syncfusion.XForms.Buttons
{
    public enum VisualType
    {
        Default
    }
}
