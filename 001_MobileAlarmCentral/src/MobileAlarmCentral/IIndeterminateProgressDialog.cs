/*
 * Contract for a progress dialog that is indeterminate unless Init is passed false, with settable
 * text and a callback for user cancellation.
 */
using System;

namespace MobileAlarmCentral
{
    public interface IIndeterminateProgressDialog
    {
        void Init(bool indeterminate = true);

        void SetText(string text);

        void Show();

        void Hide();

        void OnCanceledByUser(Action action);

        void Cancel();

        void Dispose();
    }
}
