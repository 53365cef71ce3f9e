namespace MobileAlarmCentral
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// TranslateExtension markup extension.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// Gets or sets the Converter property.
        /// </summary>
        public IValueConverter Converter { get; set; }

        /// <summary>
        /// Gets or sets the Converter parameter.
        /// </summary>
        public string ConverterParameter { get; set; }

        /// <summary>
        /// Gets or sets the Text property.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Must match the embedded resource name of AppResources in this assembly, or lookups
        /// cannot find the resources.
        /// </summary>
        private const string ResourceId = "MobileAlarmCentral.Resx.AppResources";

        /// <summary>
        /// ResourceManager.
        /// </summary>
        public static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(
            () => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        /// <summary>
        /// Stays null on platforms other than iOS and Android. GetString then uses the current UI
        /// culture.
        /// </summary>
        private readonly CultureInfo ci;

        /// <summary>
        /// Translate Extension class.
        /// </summary>
        public TranslateExtension()
        {
            if (Device.RuntimePlatform == Device.iOS ||
                Device.RuntimePlatform == Device.Android)
            {
                // Needs an ILocalize implementation registered with DependencyService on both
                // platforms.
                this.ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            }
        }

        /// <summary>
        /// Provide value.
        /// </summary>
        /// <param name="serviceProvider">Service provider (Unused).</param>
        /// <returns>Returns the text value.</returns>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null Text returns empty instead of passing a null key to GetString.
            if (this.Text == null)
            {
                return string.Empty;
            }

            // A key with no translation returns null, so the key text itself is shown.
            string value = ResMgr.Value.GetString(this.Text, this.ci);

            if (value == null)
            {
                value = this.Text;
            }

            if (this.Converter != null)
            {
                // The converter gets the same culture. A null result keeps the translated text.
                value = this.Converter.Convert(
                    value, typeof(string), this.ConverterParameter, this.ci)?.ToString() ?? value;
            }

            return value;
        }
    }
}
