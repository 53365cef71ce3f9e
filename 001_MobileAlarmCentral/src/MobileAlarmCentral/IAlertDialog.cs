/*
 * Contract for a platform alert dialog with a title, text, a neutral button and a selectable item
 * list; the button, the item choice and dismissal by the user each report back through a callback.
 */
using System;

namespace MobileAlarmCentral
{
    public interface IAlertDialog
    {
        void Init();

        void SetTitle(string text);

        void SetText(string text);

        void SetNeutralButton(string text, Action action = null);

        void SetItems(string[] items, Action<int> action);

        void Show();

        void Hide();

        void OnDismissedByUser(Action action);

        void Dispose();
    }
}
