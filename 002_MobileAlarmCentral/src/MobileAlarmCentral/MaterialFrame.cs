using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A Frame that the Android renderer (MaterialFrameRenderer) raises with an elevation shadow when HasShadow is set.
    /// </summary>
    public class MaterialFrame : Frame
    {
    }
}
