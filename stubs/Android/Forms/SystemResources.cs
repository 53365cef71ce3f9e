// Stands in for the system resources and device information of Xamarin.Forms.Platform.Android: the Device.Styles label styles and a phone screen.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The Device.Styles keys that XAML reads as DynamicResource, with Android's text sizes.</summary>
    internal class ResourcesProvider : ISystemResourcesProvider
    {
        private ResourceDictionary _dictionary;

        public IResourceDictionary GetSystemResources()
        {
            if (_dictionary != null)
                return _dictionary;
            _dictionary = new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = LabelStyle(NamedSize.Title),
                [Device.Styles.SubtitleStyleKey] = LabelStyle(NamedSize.Subtitle),
                [Device.Styles.BodyStyleKey] = LabelStyle(NamedSize.Body),
                [Device.Styles.CaptionStyleKey] = LabelStyle(NamedSize.Caption),
                [Device.Styles.ListItemTextStyleKey] = LabelStyle(NamedSize.Medium),
                [Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(NamedSize.Small),
            };
            return _dictionary;
        }

        private static Style LabelStyle(NamedSize size)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) });
            return style;
        }
    }

    /// <summary>A 1080 x 1920 portrait phone screen at 420 dpi.</summary>
    internal class AndroidDeviceInfo : DeviceInfo
    {
        private const double Density = 2.625;
        private static readonly Size s_pixelSize = new Size(1080, 1920);

        public AndroidDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => s_pixelSize;

        public override Size ScaledScreenSize => new Size(s_pixelSize.Width / Density, s_pixelSize.Height / Density);

        public override double ScalingFactor => Density;
    }
}
