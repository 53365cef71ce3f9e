/*
 * Backs composing a new message, or viewing an existing one, for a service recipient. Setting
 * SelectedMessage switches to read-only mode and fills in the date and text; setting it to null
 * returns to edit mode. SendMessageCommand is enabled by a non-empty MessageText. It sends through
 * Message.SendMessage using the recipient's ids, the stored DepartmentId, the text and two
 * formatted timestamps, then pops the page.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class MessageComposeViewModel : BaseViewModel
    {
        private Command sendMessageCommand;
        /// <summary>
        /// Bindings to IsBusy on this view model use the property declared here.
        /// </summary>
        private bool isBusy;
        private bool isReadOnly;
        private string messageText;
        private string pickedDate;

        public Command SendMessageCommand
        {
            get { return sendMessageCommand; }
            set
            {
                if (Equals(sendMessageCommand, value))
                {
                    return;
                }

                sendMessageCommand = value;
                OnPropertyChanged(nameof(SendMessageCommand));
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                {
                    return;
                }

                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// SelectedMessage always sets this and IsReadOnly as opposites.
        /// </summary>
        bool isEditable = true;
        public bool IsEditable {
          get { return isEditable; }
          set {
            if (isEditable == value) {
              return;
            }

            isEditable = value;
            OnPropertyChanged(nameof(IsEditable));
          }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                if (isReadOnly == value)
                {
                    return;
                }

                isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        public string MessageText
        {
            get { return messageText; }
            set
            {
                if (string.Equals(messageText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                messageText = value;
                OnPropertyChanged(nameof(MessageText));
                // CanSend is announced again so any binding to it refreshes when the text changes.
                OnPropertyChanged(nameof(CanSend));
            }
        }

        /// <summary>
        /// An unset or empty date falls back to today at midnight, written with DateTime.ToString
        /// in the current culture.
        /// </summary>
        public string PickedDate
        {
            get
            {
                if (string.IsNullOrEmpty(pickedDate))
                {
                    return System.DateTime.Today.ToString();
                }

                return pickedDate;
            }
            set
            {
                if (string.Equals(pickedDate, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                pickedDate = value;
                OnPropertyChanged(nameof(PickedDate));
                OnPropertyChanged(nameof(CanSend));
            }
        }

        private ServiceRecipient selectedServiceRecipient;
        public ServiceRecipient SelectedServiceRecipient
        {
            get { return selectedServiceRecipient; }
            set
            {
                if (Equals(selectedServiceRecipient, value))
                {
                    return;
                }

                selectedServiceRecipient = value;
                OnPropertyChanged(nameof(SelectedServiceRecipient));
            }
        }

        private Message selectedMessage;
        public Message SelectedMessage
        {
            get { return selectedMessage; }
            set
            {
                if (Equals(selectedMessage, value))
                {
                    return;
                }

                selectedMessage = value;
                OnPropertyChanged(nameof(SelectedMessage));

                if (selectedMessage != null)
                {
                    IsEditable = false;
                    IsReadOnly = true;
                    // The message date is stored as culture-formatted text, and FortmatPickTime
                    // parses it back before sending.
                    PickedDate = selectedMessage.date.ToString();
                    MessageText = selectedMessage.messageText;
                }
                else
                {
                    IsEditable = true;
                    IsReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Only the text matters; the date always has a fallback.
        /// </summary>
        public bool CanSend => !string.IsNullOrEmpty(MessageText);

        public MessageComposeViewModel()
        {
            SendMessageCommand = new Command<bool>(SendMessage, CanSendCheck);
        }

        private bool CanSendCheck(bool canSend)
        {
            return CanSend;
        }

        /// <summary>
        /// The bool parameter is unused, and SelectedServiceRecipient must be set. The page is
        /// popped once the send call returns, and IsBusy is cleared afterwards.
        /// </summary>
        private async void SendMessage(bool canSend)
        {
            IsBusy = true;

            var _message = new Message();
            // The id is 0.
            await _message.SendMessage(
            id: 0,
            serviceRecipientId : SelectedServiceRecipient.id,
            epjId: SelectedServiceRecipient.epjId,
            departmentId: KeyStore.DepartmentId,
            messageText: MessageText,
            date: FortmatPickTime(),
            createdDate: FortmatCurrentTime());

            await Navigation.PopAsync();
            IsBusy = false;
        }

        /// <summary>
        /// Local time with no offset, in 24-hour form. The quoted separators stay fixed whatever
        /// the culture, so a time of 2:05:09 PM becomes "T14:05:09".
        /// </summary>
        private string FortmatCurrentTime()
        {
            return System.DateTime.Now.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss");
        }

        /// <summary>
        /// The time of day in PickedDate is kept, so the default of today's date is sent with
        /// "T00:00:00".
        /// </summary>
        private string FortmatPickTime()
        {
            System.DateTime result;
            // PickedDate is written with DateTime.ToString(), so it is read back in the same
            // culture. If parsing fails, result stays at DateTime.MinValue and is sent as
            // "0001-01-01T00:00:00".
            System.DateTime.TryParse(PickedDate, out result);
            return result.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss");
        }

    }
}
