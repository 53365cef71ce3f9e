/*
 * Wraps one JournalCategory value for binding and turns it into a display name. Name is computed
 * from the category each time it is read, so the category setter also raises a change for Name.
 */
using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    public class JournalCategoryViewModel : ObservableObject
    {
        private JournalCategory mJournalCategory;

        /// <summary>
        /// Gets or sets the JournalCategory.
        /// </summary>
        public JournalCategory JournalCategory
        {
            get => mJournalCategory;
            private set
            {
                if (mJournalCategory == value)
                    return;
                mJournalCategory = value;
                // Name has no field of its own, so a category change must notify it here or bound
                // labels keep the old text.
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(JournalCategory));
            }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name => GetJournalCategoryName(JournalCategory);

        /// <summary>
        /// Initializes a new instance of <see cref="JournalCategoryViewModel"/>.
        /// </summary>
        /// <param name="journalCategory"></param>
        public JournalCategoryViewModel(JournalCategory journalCategory)
        {
            JournalCategory = journalCategory;
        }

        private string GetJournalCategoryName(JournalCategory journalCategory)
        {
            // Any value not listed in the switch keeps the NotAvailable resource text. The five
            // listed cases return fixed literals instead of localized resources.
            string result = AppResources.NotAvailable;
            switch (journalCategory)
            {
                case JournalCategory.DigitalSupervision:
                    result = "Digitalt Tilsyn";
                    break;
                case JournalCategory.SocialCareAlarm:
                    result = "Trygghetsalarm";
                    break;
                case JournalCategory.Localization:
                    result = "Lokalisering";
                    break;
                case JournalCategory.PatientSignal:
                    result = "Pasientvarsling";
                    break;
                case JournalCategory.Medication:
                    result = "Medisinering";
                    break;
            }

            return result;
        }
    }
}
