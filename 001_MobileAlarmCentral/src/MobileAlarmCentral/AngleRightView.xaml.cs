using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Defines a view to display a FontAwesome "right-angle" icon.
    /// </summary>
    /// <remarks>
    /// See <seealso href="https://fontawesome.com/v5.15/icons/angle-right?style=duotone"/>
    /// </remarks>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AngleRightView : Label
    {
        #region .ctors
        /// <summary>
        /// Create an instance of a <see cref="AngleRightView"/>
        /// </summary>
        public AngleRightView()
        {
            // Applies the XAML: icon glyph, icon font, grey colour, size 24 and right alignment;
            // without it the label stays empty.
            InitializeComponent();
        }
        #endregion
    }
}
