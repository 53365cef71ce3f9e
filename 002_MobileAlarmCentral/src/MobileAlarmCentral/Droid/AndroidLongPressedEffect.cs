/*
 * Registers the Android half of LongPressedEffect under the MobileAlarmCentral group. Attaching
 * hooks the native view's long click, and detaching unhooks it. A long press runs the command
 * attached to the element with its parameter, or does nothing when no command is set.
 */
using MobileAlarmCentral;
using MobileAlarmCentral.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName(nameof(MobileAlarmCentral))]
[assembly: ExportEffect(typeof(AndroidLongPressedEffect), nameof(LongPressedEffect))]
namespace MobileAlarmCentral.Droid
{
    /// <summary>
    /// Runs the element's LongPressedEffect command when its view is long pressed.
    /// </summary>
    public class AndroidLongPressedEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            // Elements with no native control use the container view.
            var view = Control ?? Container;
            view.LongClickable = true;
            view.LongClick += OnLongClick;
        }

        protected override void OnDetached()
        {
            var view = Control ?? Container;
            view.LongClick -= OnLongClick;
        }

        void OnLongClick(object sender, Android.Views.View.LongClickEventArgs e)
        {
            var command = LongPressedEffect.GetCommand(Element);
            command?.Execute(LongPressedEffect.GetCommandParameter(Element));
        }
    }
}
