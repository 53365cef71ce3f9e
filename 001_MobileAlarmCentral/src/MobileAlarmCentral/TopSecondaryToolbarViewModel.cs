/*
 * Fills the secondary toolbar with a user label and a location title, and picks text and
 * background colours from application resources to match the title chosen. The constructor starts
 * UpdateDetailsLabelsAsync without awaiting it. That method reads App.User, asks the shared client
 * for site info when no primary zone is known and multi-location alarms are off, then takes the
 * title from the primary zone, the site name or the response-centre text. Each setter skips equal
 * values before raising change notifications, and the two label setters also notify IsViewVisible,
 * which depends on both.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Veltelio.UnityWebService.Client;
using MobileAlarmCentral.Resx;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class TopSecondaryToolbarViewModel : ObservableObject
    {
		private readonly HealthcareClient _client = App.Client;
        private string _userNameText;
        private string _zonesHierarchy;
        private Color _textColor;
        private Color _topSecondaryToolbarColor;
        private readonly CancellationToken cancellationToken;

	    public string UserNameText
	    {
		    get => _userNameText;
		    set
		    {
			    if (string.Equals(_userNameText, value, StringComparison.Ordinal))
				    return;

			    _userNameText = value;

                OnPropertyChanged(nameof(IsViewVisible));
                OnPropertyChanged(nameof(UserNameText));
            }
	    }        
		
		public string ZonesHierarchy
		{
		    get => _zonesHierarchy;
		    set
		    {
			    if (string.Equals(_zonesHierarchy, value, StringComparison.Ordinal))
				    return;

                _zonesHierarchy = value;

                OnPropertyChanged(nameof(IsViewVisible));
                OnPropertyChanged(nameof(ZonesHierarchy));
		    }
		}

	    public bool IsViewVisible => !string.IsNullOrEmpty(ZonesHierarchy) || !string.IsNullOrEmpty(UserNameText);

	    public Color TextColor
	    {
		    get => _textColor;
		    set
		    {
			    if (_textColor == value)
				    return;

			    _textColor = value;

			    OnPropertyChanged(nameof(TextColor));
		    }
	    }

	    public Color TopSecondaryToolbarColor
	    {
		    get => _topSecondaryToolbarColor;
		    set
		    {
			    if (_topSecondaryToolbarColor == value)
				    return;

			    _topSecondaryToolbarColor = value;

			    OnPropertyChanged(nameof(TopSecondaryToolbarColor));
		    }
	    }

		public TopSecondaryToolbarViewModel()
		{            
            this.UpdateDetailsLabelsAsync();            
		}

		public async Task UpdateDetailsLabelsAsync()
		{
		    var user = App.User;

		    var newHttpClient = new HttpClient();

		    if (user != null)
		    {
		        // A username that parses as a GUID, such as 3f2504e0-4f89-11d3-9a0c-0305e82c3301,
		        // is not shown. The display name is used instead, or an empty string if there is
		        // none, and the same happens for a null username.
		        if (user.Username != null && !Guid.TryParse(user.Username, out var _userGuidValue)) {
		            UserNameText = user.Username;
		        }
		        else {
		            UserNameText = user.Name ?? string.Empty;
		        }
		    }
		    
		    // ConfigureAwait(true) resumes on the captured context, so the setters below raise
		    // their notifications there.
		    if (App.PrimaryZone == null && !_client.ReceiveAlarmsFromMultipleLocations)
                using (var client = _client.GetWebClient(newHttpClient))
			        await _client.GetMySiteInfoCompatAsync(client, cancellationToken, false).ConfigureAwait(true);

			// The zone is read after the request rather than before it, so a zone set during the
			// request is seen.
			var primaryZone = App.PrimaryZone;
			
			if (!_client.ReceiveAlarmsFromMultipleLocations)
			{
			    if (primaryZone != null) {
				    ZonesHierarchy = primaryZone.Name;
                    TextColor = (Color)Application.Current.Resources["SystemWhite"];
                    TopSecondaryToolbarColor = (Color)Application.Current.Resources["MainDarkBlueColor"];                    
                }
			    else if (App.SiteName != null && !string.IsNullOrWhiteSpace(App.SiteName)){
				    ZonesHierarchy = App.SiteName;
                    TextColor = (Color)Application.Current.Resources["SystemWhite"];
                    TopSecondaryToolbarColor = (Color)Application.Current.Resources["MainDarkBlueColor"];
                }

                // This also covers the case where neither source exists, but if an earlier run
                // left a non-blank title, that title and its colours are kept.
                if (ZonesHierarchy == null || string.IsNullOrWhiteSpace(ZonesHierarchy))
			    {                    
			        ZonesHierarchy = AppResources.ResponseCenter;
                    TextColor = (Color)Application.Current.Resources["BlackDarkColor2"];
                    TopSecondaryToolbarColor = (Color)Application.Current.Resources["AccentGreenColor"];
                }
			}
			else
			{
			    // Multi-location mode ignores the primary zone and the site name entirely.
			    ZonesHierarchy = AppResources.ResponseCenter;
			    TextColor = (Color)Application.Current.Resources["BlackDarkColor2"];
			    TopSecondaryToolbarColor = (Color)Application.Current.Resources["AccentGreenColor"];
            }
		}
    }
}
