// Stands in for Rg.Plugins.Popup's ScaleAnimation: scales (and optionally fades) a popup in and out.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation
    {
        public uint DurationIn { get; set; } = 200;

        public uint DurationOut { get; set; } = 200;

        public Easing EasingIn { get; set; } = Easing.Linear;

        public Easing EasingOut { get; set; } = Easing.Linear;

        /// <summary>
        /// When set, the whole page fades in and out with the content's scaling.
        /// </summary>
        public bool HasBackgroundAnimation { get; set; }

        /// <summary>
        /// Where the content comes from; Center scales it in place.
        /// </summary>
        public MoveAnimationOptions PositionIn { get; set; }

        public MoveAnimationOptions PositionOut { get; set; }

        public double ScaleIn { get; set; } = 0.8;

        public double ScaleOut { get; set; } = 0.8;

        /// <summary>
        /// Sets the start values before the page is shown.
        /// </summary>
        internal void Preparing(PopupPage page)
        {
            if (page.Content != null)
                page.Content.Scale = ScaleIn;
            if (HasBackgroundAnimation)
                page.Opacity = 0;
        }

        internal Task Appearing(PopupPage page)
        {
            var content = page.Content?.ScaleTo(1, DurationIn, EasingIn) ?? Task.FromResult(true);
            var background = HasBackgroundAnimation ? page.FadeTo(1, DurationIn, EasingIn) : Task.FromResult(true);
            return Task.WhenAll(content, background);
        }

        internal Task Disappearing(PopupPage page)
        {
            var content = page.Content?.ScaleTo(ScaleOut, DurationOut, EasingOut) ?? Task.FromResult(true);
            var background = HasBackgroundAnimation ? page.FadeTo(0, DurationOut, EasingOut) : Task.FromResult(true);
            return Task.WhenAll(content, background);
        }
    }
}
