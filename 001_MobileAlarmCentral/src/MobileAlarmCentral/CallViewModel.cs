using System.Linq;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One SIP call on the call page: placed by ShowCallOptions or coming in. It follows the
    /// answered, progress and closed messages of the platform's SIP manager for its session, is
    /// answered and hung up through ISip, and closes the page when the call ends.
    /// </summary>
    public class CallViewModel : BaseViewModel
    {
        private readonly long _sessionId;
        private bool _isClosed;

        private string _status;

        public string Name { get; }

        public string Status
        {
            get => _status;
            private set => ChangeAndNotify(ref _status, value, nameof(Status));
        }

        private bool _isAnswerVisible;

        /// <summary>
        /// An incoming call until it is answered.
        /// </summary>
        public bool IsAnswerVisible
        {
            get => _isAnswerVisible;
            private set => ChangeAndNotify(ref _isAnswerVisible, value, nameof(IsAnswerVisible));
        }

        public CallViewModel(string name, long sessionId, bool isIncoming)
        {
            Name = name;
            _sessionId = sessionId;
            IsAnswerVisible = isIncoming;
            Status = isIncoming ? AppResources.IncomingCall : AppResources.Calling;

            // The called party picked up: the ringing stops and the session counts as connected.
            MessagingCenter.Subscribe<object, long>(this, Utils.SipInviteAnswered, (sender, id) =>
            {
                if (id != _sessionId)
                    return;
                Utils.SipService.AnswerCall(_sessionId, false, false);
                Status = AppResources.CallConnected;
            });
            MessagingCenter.Subscribe<object, long>(this, Utils.SipSessionProgress, (sender, id) =>
            {
                if (id == _sessionId)
                    Status = AppResources.CallConnected;
            });
            // The other party hung up, or the call failed.
            MessagingCenter.Subscribe<object>(this, Utils.SipInviteClosed, sender => Close());
        }

        public ICommand AnswerCommand => new Command(() =>
        {
            if (!IsAnswerVisible)
                return;
            IsAnswerVisible = false;
            Utils.SipService.AnswerCall(_sessionId, false, false);
        });

        /// <summary>
        /// Rejects an incoming call that is not answered yet, otherwise hangs up.
        /// </summary>
        public ICommand HangUpCommand => new Command(() =>
        {
            Utils.SipService.RejectCall(_sessionId);
            Close();
        });

        private void Close()
        {
            if (_isClosed)
                return;
            _isClosed = true;
            MessagingCenter.Unsubscribe<object, long>(this, Utils.SipInviteAnswered);
            MessagingCenter.Unsubscribe<object, long>(this, Utils.SipSessionProgress);
            MessagingCenter.Unsubscribe<object>(this, Utils.SipInviteClosed);
            Status = AppResources.CallEnded;
            Device.BeginInvokeOnMainThread(async () =>
            {
                var navigation = Application.Current.MainPage.Navigation;
                if (navigation.ModalStack.LastOrDefault()?.BindingContext == this)
                    await navigation.PopModalAsync();
            });
        }
    }
}
