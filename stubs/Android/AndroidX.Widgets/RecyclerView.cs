// Stands in for AndroidX.RecyclerView.Widget.RecyclerView (Xamarin.AndroidX.RecyclerView) and AndroidX.CardView.Widget.CardView (Xamarin.AndroidX.CardView).
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Only stored; the real CardView also draws its shadow from it.
        /// </summary>
        public float CardElevation { get; set; }
    }
}
