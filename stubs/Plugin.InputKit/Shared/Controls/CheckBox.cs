// Stands in for Plugin.InputKit's CheckBox: a box that a tap checks or clears, running CheckChangedCommand after each tap.
using System.Windows.Input;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((CheckBox)bindable).ShowState());

        public static readonly BindableProperty CheckChangedCommandProperty =
            BindableProperty.Create(nameof(CheckChangedCommand), typeof(ICommand), typeof(CheckBox));

        private readonly Label _box = new Label();

        public CheckBox()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) =>
            {
                if (!IsEnabled)
                    return;
                IsChecked = !IsChecked;
                var command = CheckChangedCommand;
                if (command != null && command.CanExecute(null))
                    command.Execute(null);
            };
            GestureRecognizers.Add(tap);
            Content = _box;
            ShowState();
        }

        /// <summary>
        /// The look of the box; Check shows a tick.
        /// </summary>
        public enum CheckType
        {
            Check
        }

        /// <summary>
        /// Type is stored but never read: this stub always shows ☑ or ☐, whereas InputKit's
        /// CheckBox draws the mark that Type selects.
        /// </summary>
        public CheckType Type { get; set; }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public ICommand CheckChangedCommand
        {
            get => (ICommand)GetValue(CheckChangedCommandProperty);
            set => SetValue(CheckChangedCommandProperty, value);
        }

        private void ShowState()
        {
            _box.Text = IsChecked ? "☑" : "☐";
        }
    }
}
