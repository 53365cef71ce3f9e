// Stands in for Syncfusion's SfSegmentItem: one segment of a segmented control.
namespace Syncfusion.XForms.Buttons
{
    public class SfSegmentItem
    {
        public string Text { get; set; }
    }
}
