// Stands in for Syncfusion's SfRadioGroup: a stack of radio buttons of which one is checked (Xamarin.Forms groups the radio buttons of one parent).
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfRadioGroup : StackLayout
    {
    }
}
