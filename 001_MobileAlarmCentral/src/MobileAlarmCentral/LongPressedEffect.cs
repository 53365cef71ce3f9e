namespace MobileAlarmCentral
{
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// Long Pressed Effect.
    /// </summary>
    public class LongPressedEffect : RoutingEffect
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LongPressedEffect"/> class.
        /// </summary>
        public LongPressedEffect()
            : base($"{nameof(MobileAlarmCentral)}.{nameof(LongPressedEffect)}")
        {
        }

        /// <summary>
        /// A bindable property that returns the Command value from a BindableObject.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached(
                    "Command",
                    typeof(ICommand),
                    typeof(LongPressedEffect),
                    null);

        /// <summary>
        /// A bindable property that returns the CommandParameter value from a BindableObject.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached(
                "CommandParameter",
                typeof(object),
                typeof(LongPressedEffect),
                null);

        /// <summary>
        /// Gets the Command value from a BindableObject.
        /// </summary>
        /// <param name="view">Effect value.</param>
        /// <returns>Returns Command object.</returns>
        public static ICommand GetCommand(BindableObject view)
        {
            // Attached property, so the command lives on the view, not on the effect instance.
            // Returns null when nothing was attached, since the default is null.
            return (ICommand)view.GetValue(CommandProperty);
        }

        /// <summary>
        /// Sets Command value.
        /// </summary>
        /// <param name="view">Effect value.</param>
        /// <param name="value">E new value.</param>
        public static void SetCommand(BindableObject view, ICommand value)
        {
            // Stores the command on the given view. A null value clears it back to the default.
            view.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Gets the CommandParameter value from a BindableObject.
        /// </summary>
        /// <param name="view">Effect value.</param>
        /// <returns>Returns Command parameter object.</returns>
        public static object GetCommandParameter(BindableObject view)
        {
            // Null when unset. Typed as object, so a binding of any type can be passed through.
            return view.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// Sets Command Parameter value.
        /// </summary>
        /// <param name="view">BindableObject.</param>
        /// <param name="value">Command parameter value.</param>
        public static void SetCommandParameter(BindableObject view, object value)
        {
            // Stored on the view like Command, so the two are set and read independently.
            view.SetValue(CommandParameterProperty, value);
        }
    }
}
