// Stands in for Android.Widget.TextView, EditText and Button (Mono.Android): a text that input filters limit and whose changes are announced.
using System;
using Android.Content;
using Android.Text;

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        private string _text = string.Empty;
        private IInputFilter[] _filters = new IInputFilter[0];

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get => _text;
            set
            {
                string text = value ?? string.Empty;
                foreach (var filter in _filters) text = filter.Filter(text, string.Empty);
                _text = text;
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(_text));
            }
        }

        public InputTypes InputType { get; set; }

        public Android.Graphics.Color TextColor { get; private set; } = Android.Graphics.Color.Black;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void SetTextColor(Android.Graphics.Color color) => TextColor = color;

        /// <summary>
        /// A null array clears the filters here, where Android throws IllegalArgumentException.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }
}
