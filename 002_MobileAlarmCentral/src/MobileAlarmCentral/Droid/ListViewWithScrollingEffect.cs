/*
 * Platform effect that keeps the scrollbar of the list's RecyclerView permanently visible by
 * turning off scrollbar fading when attached.
 */
using AndroidX.RecyclerView.Widget;
using Xamarin.Forms.Platform.Android;

namespace MobileAlarmCentral.Droid
{
    public class ListViewWithScrollingEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            ConfigureControl();
        }

        protected override void OnDetached()
        {
        }

        void ConfigureControl()
        {
            // The cast throws if the effect is attached to a control that is not a RecyclerView.
            var recyclerView = (RecyclerView)Control;

            recyclerView.ScrollbarFadingEnabled = false;
        }
    }
}
