// Stands in for Android.Text.InputTypes, IInputFilter, InputFilterLengthFilter and AfterTextChangedEventArgs (Mono.Android).
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 0x1,
        ClassNumber = 0x2,
        ClassPhone = 0x3,
    }

    public interface IInputFilter
    {
        /// <summary>The text to keep of what was typed, given the text already there.</summary>
        string Filter(string source, string dest);
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; }

        public string Filter(string source, string dest)
        {
            int room = Max - (dest?.Length ?? 0);
            if (room <= 0) return string.Empty;
            return source.Length <= room ? source : source.Substring(0, room);
        }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(string editable)
        {
            Editable = editable;
        }

        public string Editable { get; }
    }
}
