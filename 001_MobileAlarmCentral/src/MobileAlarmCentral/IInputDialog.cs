using System;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Asks for a numeric code. Call Init before setting title, text or buttons, then Show;
    /// Dispose closes it.
    /// </summary>
    public interface IInputDialog
    {
        void Init();

        void SetTitle(string text);

        void SetText(string text);

        void SetValue(string textValue);

        void SetYesButton(string text, Guid id, Action<string, Guid> action = null);

        void SetNoButton(string text, Action action = null);

        void Show();

        void Hide();

        void OnDismissedByUser(Action action);

        void Dispose();
    }
}
