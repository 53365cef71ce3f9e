/*
 * Shows a paged list of messages for one selected service recipient, newest first within each
 * page. GetMessages starts from page one with an empty list, and DelayLoadMore moves to the next
 * page and appends to what is already shown. Both go through FetchMessages, which asks
 * Message.GetMessages for one page of ItemsPerPage items for the recipient's id, with no date
 * bounds, and adds the results to MessageCollection. SelectMessageCommand opens MessageComposePage
 * for SelectedMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;

namespace MobileAlarmCentral
{
    public class MessageListViewModel : BaseViewModel
    {
        /// <summary>
        /// Page size sent with every request, together with PageNumber.
        /// </summary>
        readonly int ItemsPerPage = 8;
        
        ObservableCollection<Message> messageCollection;
        public ObservableCollection<Message> MessageCollection
        {
            get => messageCollection;
            set
            {
                if (Equals(MessageCollection, value))
                {
                    return;
                }
                messageCollection = value;
                OnPropertyChanged(nameof(MessageCollection));
            }
        }

        public AsyncCommand SelectMessageCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand DelayLoadMoreCommand { get; }

        /// <summary>
        /// Set to 1 by a fresh load and raised by one before each appended fetch.
        /// </summary>
        int pageNumber;
        public int PageNumber
        {
            get => pageNumber;
            set
            {
                if (pageNumber == value)
                {
                    return;
                }
                pageNumber = value;
                OnPropertyChanged(nameof(PageNumber));
            }
        }

        ServiceRecipient _selectedServiceRecipient;
        public ServiceRecipient SelectedServiceRecipient
        {
            get => _selectedServiceRecipient;
            set
            {
                if (Equals(_selectedServiceRecipient, value))
                {
                    return;
                }
                _selectedServiceRecipient = value;
                OnPropertyChanged(nameof(SelectedServiceRecipient));
            }
        }

        Message _selectedMessage;
        public Message SelectedMessage
        {
            get => _selectedMessage;
            set
            {
                if (Equals(_selectedMessage, value))
                {
                    return;
                }
                _selectedMessage = value;
                OnPropertyChanged(nameof(SelectedMessage));
            }
        }

        public MessageListViewModel()
        {
            MessageCollection = new ObservableCollection<Message>();
            SelectMessageCommand = new AsyncCommand(SelectMessage);
            DelayLoadMoreCommand = new AsyncCommand(DelayLoadMore);

        }
        #region Network
        public async Task GetMessages()
        {
            // FetchMessages reads SelectedServiceRecipient.id, so nothing is loaded until a
            // recipient is set.
            if (SelectedServiceRecipient != null)
            {
                IsBusy = true;
                await FetchMessages(false);
                IsBusy = false;
            }
        }

        private async Task FetchMessages(bool IsPaginating = false)
        {
            // A fresh load clears the list so that it replaces the old contents. A paginating call
            // keeps the old items and appends the new page after them.
            if (IsPaginating == false)
            {
                PageNumber = 1;
                MessageCollection.Clear();
            }
            var service = new Message();
            var messageList = await service.GetMessages(KeyStore.DepartmentId, new List<int>() { SelectedServiceRecipient.id },
                null,
                null,
                ItemsPerPage,
                PageNumber);
            if (messageList != null)
            {
                // Sorting covers only the page just fetched. A later page is appended after
                // earlier ones whatever its dates are.
                messageList = messageList.OrderByDescending(x => x.date).ToList();
                foreach (var message in messageList)
                {
                    MessageCollection.Add(message);
                }
            }
        }

        #endregion
        async Task SelectMessage()
        {
            await Navigation.PushAsync(new MessageComposePage(null, SelectedMessage));
        }
        async Task DelayLoadMore()
        {
            // Incremented before the fetch, so the first load-more after a fresh load asks for
            // page 2.
            PageNumber++;
            await FetchMessages(true);
        }
    }
}
