/*
 * Backs the detail view of one service recipient: a birthday flag, today's messages with the sizes
 * used to lay them out, the recipient's assessments, navigation to the message and assessment
 * pages, and a call action. Setting SelectedServiceRecipient recomputes ShowBirthDay. The loading
 * methods all read that recipient, so it has to be set before they run. GetMessages either hides
 * the message grid for users without access, or loads today's messages and then derives the grid
 * width, height and visibility from the count. GetAssesmentProgress replaces the assessment list
 * with the service's results and moves the "Overall" entry to the front. CreateMessage checks
 * access before it navigates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class ServiceRecipientDetailViewModel : BaseViewModel
    {

        private ObservableCollection<Message> messageCollection;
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
        private ObservableCollection<Assessment> assesmentCollection;
        public ObservableCollection<Assessment> AssesmentCollection
        {
            get => assesmentCollection;
            set
            {
                if (Equals(AssesmentCollection, value))
                {
                    return;
                }
                assesmentCollection = value;
                OnPropertyChanged(nameof(AssesmentCollection));
            }
        }

        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand ShowMessagesCommand { get; }
        public AsyncCommand CreateMessageCommand { get; }
        public AsyncCommand SelectMessageCommand { get; }
        public AsyncCommand<Assessment> SelectAssessmentCommand { get; }

        private Message selectedMessage;
        public Message SelectedMessage
        {
            get => selectedMessage;
            set
            {
                if (Equals(selectedMessage, value))
                {
                    return;
                }
                selectedMessage = value;
                OnPropertyChanged(nameof(SelectedMessage));
            }
        }

        private double calculatedCellWidth;
        public double CalculatedCellWidth
        {
            get => calculatedCellWidth;
            set
            {
                if (calculatedCellWidth == value)
                {
                    return;
                }
                calculatedCellWidth = value;
                OnPropertyChanged(nameof(CalculatedCellWidth));
            }
        }

        private double messageGridHeight;
        public double MessageGridHeight
        {
            get => messageGridHeight;
            set
            {
                if (messageGridHeight == value)
                {
                    return;
                }
                messageGridHeight = value;
                OnPropertyChanged(nameof(MessageGridHeight));
            }
        }

        private bool showMessageGrid;
        public bool ShowMessageGrid
        {
            get => showMessageGrid;
            set
            {
                if (showMessageGrid == value)
                {
                    return;
                }
                showMessageGrid = value;
                OnPropertyChanged(nameof(ShowMessageGrid));
            }
        }

        private bool showBirthDay;
        public bool ShowBirthDay
        {
            get => showBirthDay;
            set
            {
                if (showBirthDay == value)
                {
                    return;
                }
                showBirthDay = value;
                OnPropertyChanged(nameof(ShowBirthDay));
            }
        }

        private Assessment selectedAssessment;
        public Assessment SelectedAssessment
        {
            get => selectedAssessment;
            set
            {
                if (Equals(selectedAssessment, value))
                {
                    return;
                }
                selectedAssessment = value;
                OnPropertyChanged(nameof(SelectedAssessment));
            }
        }

        ServiceRecipient selectedServiceRecipient;
        public ServiceRecipient SelectedServiceRecipient
        {
            get => selectedServiceRecipient;
            set
            {
                if (Equals(selectedServiceRecipient, value))
                {
                    return;
                }
                selectedServiceRecipient = value;
                OnPropertyChanged(nameof(SelectedServiceRecipient));
                // Compares only month and day, so the birth year is ignored. For example, a
                // dateOfBirth of 14 March 1950 gives true on 14 March of any year. This runs only
                // when the recipient actually changes.
                ShowBirthDay = selectedServiceRecipient.dateOfBirth.Month == DateTime.Today.Month && selectedServiceRecipient.dateOfBirth.Day == DateTime.Today.Day;
            }
        }

        public ServiceRecipientDetailViewModel()
        {
            MessageCollection = new ObservableCollection<Message>();
            AssesmentCollection = new ObservableCollection<Assessment>();
            RefreshCommand = new AsyncCommand(GetMessages);
            ShowMessagesCommand = new AsyncCommand(ShowMessages);
            CreateMessageCommand = new AsyncCommand(CreateMessage);
            SelectMessageCommand = new AsyncCommand(SelectMessage);
            SelectAssessmentCommand = new AsyncCommand<Assessment>(SelectAssesment);
        }

        #region Network
        public async Task GetAssesmentProgress()
        {
           
          
            // Returns early without touching AssesmentCollection, so whatever it held before stays
            // shown.
            if (selectedServiceRecipient.assessments == null)
            {
                return;
            }
            var service = new Assessment();
               // Each assessment id is sent as a string of the form "Ids=<id>", along with
               // one-item lists holding the recipient's id and epjId.
               var assessmentsList = await service.GetAssesmentsList(selectedServiceRecipient.assessments.Select(assessment => $"Ids={assessment.id}").ToList(),
                    new List<int>() { SelectedServiceRecipient.id }, 
                    new List<string>() { SelectedServiceRecipient.epjId });
           
            if (assessmentsList != null)
            {
                // index tracks each item's position. oindex keeps the position of the last item
                // whose type is "Overall", since a later match overwrites an earlier one.
                var index = 0;
                var oindex = 0;
                AssesmentCollection.Clear();
                foreach (var assessment in assessmentsList)
                {
                    if (assessment.assessmentType == "Overall")
                    {
                        oindex = index;
                    }
                    AssesmentCollection.Add(assessment);
                    index++;
                }
                // oindex 0 means either that no "Overall" item was found or that it is already
                // first, and neither case needs a move. For example, [A, B, Overall] gives oindex
                // 2, and Move(2, 0) yields [Overall, A, B], with the other items keeping their
                // order.
                if (oindex != 0)
                { 
                    AssesmentCollection.Move(oindex, 0);
                }
            }
        }
        public async Task GetMessages()
        {
            // When the check returns true for "NoAccess", no fetch happens and the grid is
            // collapsed to zero size and hidden.
            if (UserAccessHelper.CheckAccess("Message", new[] {"NoAccess"}))
            {
                CalculatedCellWidth = 0;
                MessageGridHeight = 0;
                ShowMessageGrid = false;

            }
            else
            {
                // The fetch must finish first, because the three layout values below all depend on
                // the MessageCollection count.
                await FecthMessageData();
                CalculatedCellWidth = GetCellWidth(MessageCollection);
                MessageGridHeight = GetMessageGridHeight();
                ShowMessageGrid = GetMessageShowState();
            }
        }

        private async Task FecthMessageData()
        {
            var recipientIDList = new List<int>() { SelectedServiceRecipient.id };
            MessageCollection.Clear();
            var service = new Message();
            // Both date bounds are today and the paging values are 0. The results are then sorted
            // by createdDate, newest first.
            var messageList = await service.GetMessages(KeyStore.DepartmentId, recipientIDList, DateTime.Today, DateTime.Today, 0, 0);
            if (messageList != null)
            {
                messageList = messageList.OrderByDescending(x => x.createdDate).ToList();
                foreach (var message in messageList)
                {
                    MessageCollection.Add(message);
                }
            }
        }

        /// <summary>
        /// Appends the recipient's own assessments without clearing first and without a service
        /// call, so each call adds the items again.
        /// </summary>
        public void FecthData()
        {
            if (SelectedServiceRecipient != null && SelectedServiceRecipient.assessments != null)
            {
                foreach (var item in SelectedServiceRecipient.assessments)
                {
                    AssesmentCollection.Add(item);
                }
            }
        }
        bool GetMessageShowState()
        {
            return MessageCollection.Count > 0;
        }
        double GetMessageGridHeight()
        {
            // 100 when there is at least one message, otherwise 30.
            return MessageCollection.Count > 0 ? 100 : 30;
        }
        double GetCellWidth(ObservableCollection<Message> messagesList)
        {
            // Reads the current MainPage width, so it depends on that page having been laid out.
            // For example, a width of 400 gives 340 for zero or one message and 340 / 1.2 ≈ 283.3
            // for two or more.
            var deviceWidth = Xamarin.Forms.Application.Current.MainPage.Width;
            var GridWidth = messagesList.Count > 1 ? (deviceWidth - 60) / 1.2 : deviceWidth - 60;
            return GridWidth;
        }
        #endregion


        async Task ShowMessages()
        {
            await Navigation.PushAsync(new MessageListPage(SelectedServiceRecipient));
        }
        async Task CreateMessage()
        {
            // Both "NoAccess" and "ReadOnly" lead to Redirect and stop here. GetMessages blocks
            // only "NoAccess", so read-only users see messages but cannot compose one.
            if (UserAccessHelper.CheckAccess("Message", new[] {"NoAccess", "ReadOnly"}))
            {
                await UserAccessHelper.Redirect();
                return;
            }
            await Navigation.PushAsync(new MessageComposePage(SelectedServiceRecipient, null));
        }
        async Task SelectMessage()
        {
          await Navigation.PushAsync(new MessageComposePage(null, SelectedMessage));
        }
        async Task SelectAssesment(Assessment assessment)
        {
            // Only the parameter is null-checked. The page is opened with the SelectedAssessment
            // property, not with the parameter.
            if (assessment == null)
            {
                return;
            }
            await Navigation.PushAsync(new AssesmentPage(SelectedServiceRecipient, SelectedAssessment));
        }

        #region Details
        public async Task GetDetailsAsync()
        {
            // IsLoading serves as a re-entry guard, so a call made while another is still running
            // returns at once.
            if (IsLoading) { return; }
            IsLoading = true;

            using (var webClient = AppClient.GetWebClient())
            {
                // With ConfigureAwait(false), the code after this await, including the reset of
                // IsLoading, may run off the UI thread.
                await GetCallOptionsAsync(webClient, SelectedServiceRecipient.zoneid).ConfigureAwait(false);


                try
                {
                    // The returned details are discarded. Any exception from this call is caught
                    // and ignored, so the method still goes on to clear IsLoading.
                    await webClient.AppZonesClient.GetZoneDetailsAsync(SelectedServiceRecipient.zoneid, "parents", CancellationTokenSource.Token).ConfigureAwait(false);
                }
                catch (Exception)
                {
                }
            }

            IsLoading = false;
        }
        #endregion
        /// <summary>
        /// Each read of this property builds a new Command, which shows the call options for
        /// two-way speech.
        /// </summary>
        public Command CallCommand => new Command(async () =>
        {
            await ShowCallOptions(CallCategory.TwoWaySpeech);

        });
    
    }



}
