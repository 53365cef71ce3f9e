namespace MobileAlarmCentral
{
    using Xamarin.Forms;

    /// <summary>
    /// Attached Effect for adding scrolling to a ListView.
    /// </summary>
    public class ListViewWithScrollingEffect : RoutingEffect
    {
        /// <summary>
        /// Gets or sets the entry text.
        /// </summary>
        public string EntryText { get; set; }

        /// <summary>
        /// Initializes a new instance of the ListViewWithScrollingEffect class when created.
        /// </summary>
        public ListViewWithScrollingEffect()
            : base($"{nameof(MobileAlarmCentral)}.{nameof(ListViewWithScrollingEffect)}")
        {
        }
    }
}
