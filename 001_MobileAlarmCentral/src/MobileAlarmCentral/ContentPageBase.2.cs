/*
 * Empty ContentPage subclass that PositioningResidentsPage derives from instead of ContentPage.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class ContentPageBase : ContentPage
    {
        public ContentPageBase()
        {
        }
    }
}
