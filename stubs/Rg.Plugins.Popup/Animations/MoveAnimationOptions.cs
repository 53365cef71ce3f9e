// Stands in for Rg.Plugins.Popup's MoveAnimationOptions: where an animated popup comes from and goes to.
namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions
    {
        Center
    }
}
