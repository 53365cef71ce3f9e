/*
 * Builds the help screen's article groups from Utils.HelpArticles, one HelpArticleGroup per
 * distinct category, and offers a command that opens the learning website in the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
	public class HelpViewModel : BaseViewModel
	{
        public List<HelpArticleGroup> HelpItems
        {
            get => _helpItems;
            private set
            {
                if (Equals(HelpItems, value))
                    return;
                _helpItems = value;
                OnPropertyChanged();
            }
        }
        List<HelpArticleGroup> _helpItems = new List<HelpArticleGroup>();
		public HelpViewModel()
		{
            if (Utils.HelpArticles != null)
            {
                try
                {
                    foreach (var category in Utils.HelpArticles.Select(s => s.Category).Distinct())
                    {
                        // Adds to the existing list in place, so no change notification is raised;
                        // an exception stops the loop and keeps the groups already added.
                        HelpItems.Add(new HelpArticleGroup(category, Utils.HelpArticles.Where(ha => ha.Category.Equals(category)).ToList()));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Henter kommandoen for å åpne læringsnettstedet
        /// </summary>
        public ICommand ShowLearnWebsite => new Command(async () =>
        {
            // The IsLoading guard ignores taps while the browser is opening; a failure to open is
            // swallowed and the flag is still cleared.
            if (IsLoading)
                return;
            IsLoading = true;
            try
            {
                await Browser.OpenAsync("http://learn.helpcenter.example");
            }
            catch (Exception)
            {
                // Hvis det ikke er mulig å åpne siden.
            }
            IsLoading = false;
        });
	}
}
