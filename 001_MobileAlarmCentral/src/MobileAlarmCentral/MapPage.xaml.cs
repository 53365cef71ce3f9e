/*
 * Shows an alarm's position on a map inside a web view and keeps it current while the page is
 * visible. The constructor picks the device position or, failing that, the alarm's trigger
 * position, fills the page's HTML template with it and starts an address lookup. When the page's
 * script calls back, Loaded fills the marker popup, adds the user's own location and completes
 * _loadedTcs, which both the address lookup and the polling loop await before touching the map.
 * OnAppearing starts a loop that asks the server for a newer position after each ten-second wait,
 * and OnDisappearing cancels it.
 */
using MobileAlarmCentral.Resx;
using Newtonsoft.Json;
using Veltelio;
using Veltelio.UnityWebService.Client;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : ContentPageBase
    {
        /// <summary>
        /// Formats the degree, minute and second numbers in the popup, so their decimal separator
        /// follows the app's resource culture.
        /// </summary>
        private static CultureInfo _cultureInfo = AppResources.Culture;
        private HealthcareAlarmOrAlert _alarmOrAlert;
        private string _streetAddress;
        private string _postalAddress;
        /// <summary>
        /// Set only by SetTimeStamp, which only the polling loop calls, so the popup has no "last
        /// updated" line until the first poll returns a GPS location.
        /// </summary>
        private string _timeStamp;
        private double _lat;
        private double _long;
        /// <summary>
        /// Invariant culture keeps the decimal separator a dot, so the comma only separates
        /// latitude from longitude; the result is pasted directly into JavaScript array literals
        /// such as [59.91, 10.75].
        /// </summary>
        private string _position
        {
            get
            {
                return $"{_lat.ToString(CultureInfo.InvariantCulture)}, {_long.ToString(CultureInfo.InvariantCulture)}";
            }
        }
        private HealthcareClient _client;

        /// <summary>
        /// Created by StartUpdateCoordinates; its token also cancels address lookups started while
        /// polling runs.
        /// </summary>
        private CancellationTokenSource _updateCoordinatesCts;
        /// <summary>
        /// Completes once, on the first Loaded call; the address lookup and the polling loop await
        /// it so they never call into the page script before the marker and popup exist.
        /// </summary>
        private TaskCompletionSource<bool> _loadedTcs = new TaskCompletionSource<bool>();

        public MapPage(HealthcareAlarmOrAlert alarmOrAlert, PositionItem devicePosition)
        {
            InitializeComponent();
            _alarmOrAlert = alarmOrAlert;
            _client = App.Client;

            // A device position, when given, wins over the alarm's trigger position for both
            // coordinates.
            _lat = devicePosition?.GpsLocation.Latitude ?? Convert.ToDouble(alarmOrAlert.AlarmOrAlert.TriggerPosition.Latitude);
            _long = devicePosition?.GpsLocation.Longitude ?? Convert.ToDouble(alarmOrAlert.AlarmOrAlert.TriggerPosition.Longitude);

            // Runs in the background; its result reaches the popup only after the web view has
            // loaded.
            _ = Task.Run(() => PopulateAddressAsync());

            // The two platforms expose the native callback to the page's script under different
            // names, so the template receives the matching call.
            var jsActionInvoke = Device.RuntimePlatform == Device.Android ? "jsBridge.invokeAction('');" : "invokeCSharpAction('');";
            // Any call from the page's script counts as "loaded"; the data it sends is ignored.
            _webView.RegisterAction(data => { Loaded(); });

            // The placeholders include their single quotes, so the values land in the script as
            // bare expressions rather than strings.
            string htmlSource = Properties.Resources.MapContentOpen
                .Replace("'{0}'", _position)
                .Replace("'{1}'", "scalex")
                .Replace("'{2}'", _position)
                .Replace("'{3}'", jsActionInvoke);

            _webView.Uri = htmlSource;
        }

        private void SetTimeStamp(PositionItem devicePosition)
        {
            if (devicePosition != null)
                _timeStamp = devicePosition.TimestampUtc.ToLocalTime().ToString(Utils.DateTimeFormat2);
        }

        public void Loaded()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                SetPopupContent();
                // The popup content must be set before the popup is opened.
                _webView.Eval($"marker.openPopup();");
                SetLocation();

                try
                {
                    // A second Loaded call makes SetResult throw; the catch below treats it as a
                    // reload and only moves the marker.
                    _loadedTcs.SetResult(true);
                }
                catch (InvalidOperationException)
                {
                    // We've done this already ?
                    _webView.Eval($"marker.setLatLng([{_position}]);");
                }
            });
        }

        private void SetLocation()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Without granted permission the map simply shows no own-location marker.
                    var permissionStatus = await PermissionsHelper.CheckAndRequestLocationPermission();
                    if (permissionStatus != PermissionStatus.Granted)
                        return;

                    // Uses the cached last known location rather than a fresh fix; a null result
                    // adds nothing.
                    var position = await Geolocation.GetLastKnownLocationAsync();

                    if (position != null)
                    {
                        _webView.Eval($"assignLocationMarker(new L.latLng({position.Latitude.ToString(CultureInfo.InvariantCulture)}, {position.Longitude.ToString(CultureInfo.InvariantCulture)}));");
                    }
                }
                catch (Exception) { }
            });
        }

        private void SetPopupContent()
        {
            string popupContent;
            // Exactly 0,0 is treated as "no position", so no address or coordinates are shown.
            if (_lat.Equals(0) && _long.Equals(0))
            {
                popupContent = $"<b>{AppResources.PositionNotFound}</b>";
            }
            else
            {
                popupContent = GeneratePopupContent();
            }

            // The content goes inside a single-quoted JavaScript string. The text parts are
            // HTML-encoded, so a quote in them becomes &#39; and cannot end the string.
            _webView?.Eval($"popup.setContent('{popupContent}');");
        }

        private string GeneratePopupContent()
        {
            // Names that are null or whitespace are dropped; when none remain, the alarm title is
            // used instead.
            var people = _alarmOrAlert.AlarmOrAlert.Users?.Select(u => u.Name).Where(n => !string.IsNullOrWhiteSpace(n)).ToList();

            string content;

            if (people != null && people.Any())
            {
                content = $"<b>{WebUtility.HtmlEncode(string.Join(", ", people))}</b>";
            }
            else
            {
                content = $"<b>{WebUtility.HtmlEncode(AlarmDisplayUtils.GetTitle(_alarmOrAlert))}</b>";
            }


            if (!string.IsNullOrWhiteSpace(_streetAddress))
            {
                content += $"<br />{WebUtility.HtmlEncode(_streetAddress)}";
            }

            if (!string.IsNullOrWhiteSpace(_postalAddress))
            {
                content += $"<br />{WebUtility.HtmlEncode(_postalAddress)}";
            }

            // build coordinates
            var lat = _lat;
            // Degrees, minutes and seconds come from the absolute value, and the hemisphere letter
            // carries the sign. For 59.9139: 59°, 0.9139×60 = 54.834 gives 54′, 0.834×60 = 50.04
            // gives 50.04″, so "59°54′50.04″N, ".
            var latitude = Math.Abs(lat);
            var degrees = (int)latitude;
            var coordinates = $"{degrees.ToString(_cultureInfo)}°";
            latitude -= degrees;
            latitude *= 60;
            degrees = (int)latitude;
            var minutes = degrees.ToString(_cultureInfo);
            // Minutes below ten get a leading zero, such as 05; seconds are not padded.
            if (minutes.Length == 1)
                minutes = "0" + minutes;
            coordinates += $"{minutes}′";
            latitude -= degrees;
            latitude *= 60;
            coordinates += $"{latitude.ToString("F2", _cultureInfo)}″";

            // A latitude of exactly zero gets no letter.
            if (0 < lat)
                coordinates += "N, ";
            else if (lat < 0)
                coordinates += "S, ";

            var lon = _long;
            // For 10.7522: 10°, 0.7522×60 = 45.132 gives 45′, 0.132×60 = 7.92 gives 7.92″,
            // followed by Ø.
            var longitude = Math.Abs(lon);
            degrees = (int)longitude;
            coordinates += $"{degrees.ToString(_cultureInfo)}°";
            longitude -= degrees;
            longitude *= 60;
            degrees = (int)longitude;
            minutes = degrees.ToString(_cultureInfo);
            if (minutes.Length == 1)
                minutes = "0" + minutes;
            coordinates += $"{minutes}′";
            longitude -= degrees;
            longitude *= 60;
            coordinates += $"{longitude.ToString("F2", _cultureInfo)}″";

            // Positive longitudes get Ø, negative ones V, and zero gets no letter.
            if (0 < lon)
                coordinates += "Ø";
            else if (lon < 0)
                coordinates += "V";

            content += $"<br />{WebUtility.HtmlEncode(coordinates)}";

            if (!string.IsNullOrEmpty(_timeStamp))
                content += $"<br />{WebUtility.HtmlEncode($"{AppResources.LastUpdated}: {_timeStamp}")}";

            return content;
        }

        private async Task PopulateAddressAsync()
        {
            using (var client = new HttpClient())
            {
                // Queries the public Norwegian address point search for addresses within the given
                // radius of the current coordinates.
                var url = $"https://ws.geonorge.no/adresser/v1/punktsok?lat={_lat.ToString(CultureInfo.InvariantCulture)}&lon={_long.ToString(CultureInfo.InvariantCulture)}&radius=100&asciiKompatibel=true";
                try
                {
                    // Before polling has started there is no token source, so this lookup cannot
                    // be cancelled.
                    var response = await client.GetAsync(url, _updateCoordinatesCts?.Token ?? CancellationToken.None).ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var data = JsonConvert.DeserializeObject<Adresse>(content);

                        if (data != null && data.adresser != null && data.adresser.Any())
                        {
                            // Picks the address whose representation point is nearest by haversine
                            // distance; a point coordinate that fails to parse throws and ends the
                            // lookup silently.
                            var adresseNavn = data.adresser.OrderBy(a => MapUtils.HaversineDistance(_lat, _long, double.Parse(a.representasjonspunkt.lat, CultureInfo.InvariantCulture), double.Parse(a.representasjonspunkt.lon, CultureInfo.InvariantCulture))).First();

                            // Blank parts are skipped, so a missing house number leaves no
                            // trailing space.
                            _streetAddress = string.Join(" ", new[] { adresseNavn.adressenavn, adresseNavn.nummer }.Where(s => !string.IsNullOrWhiteSpace(s)));
                            _postalAddress = string.Join(" ", new[] { MapUtils.FormatPostalCode(adresseNavn.postnummer), adresseNavn.poststed }.Where(s => !string.IsNullOrWhiteSpace(s)));
                        }
                        else
                        {
                            // An empty result clears an earlier address, so a moved marker never
                            // shows a stale one; a failed request keeps it.
                            _streetAddress = null;
                            _postalAddress = null;
                        }

                        // Wait for web view to have fully loaded
                        await _loadedTcs.Task.ConfigureAwait(false);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SetPopupContent();
                        });
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Opens the platform's map app at the current coordinates, with driving navigation and the
        /// alarm title as the place name.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var location = new Location(_lat, _long);
            var options = new MapLaunchOptions
            {
                Name = AlarmDisplayUtils.GetTitle(_alarmOrAlert),
                NavigationMode = NavigationMode.Driving
            };

            await Map.OpenAsync(location, options);
        }

        private void StartUpdateCoordinates()
        {
            // Cancels any running loop first, so appearing twice never leaves two loops polling.
            StopUpdateCoordinates();

            _updateCoordinatesCts = new CancellationTokenSource();
            
            _ = Task.Run(() => UpdateCoordinatesContinuouslyAsync(_updateCoordinatesCts.Token));
        }

        private void StopUpdateCoordinates()
        {
            _updateCoordinatesCts?.Cancel();
        }

        private static readonly TimeSpan UpdateCoordinatesInterval = TimeSpan.FromSeconds(10);

        /// <summary>
        /// While the page is shown, asks the server for the alarm's latest device position; when it
        /// has moved, the marker, the "last updated" line and the address follow it.
        /// </summary>
        private async Task UpdateCoordinatesContinuouslyAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // The wait comes first, so the first server request is sent ten seconds after
                    // the page appears.
                    await Task.Delay(UpdateCoordinatesInterval, cancellationToken).ConfigureAwait(false);

                    GetEventDetailsResponse details;
                    using (var webClient = _client.GetWebClient())
                    {
                        details = await webClient.AppEventsClient.GetEventDetailsAsync(_alarmOrAlert.AlarmOrAlert.Id, "Position", cancellationToken).ConfigureAwait(false);
                    }

                    // Only the first entry of the position history is used; an entry without a GPS
                    // location skips this round.
                    var devicePosition = details?.PositionHistory?.FirstOrDefault();
                    if (devicePosition?.GpsLocation == null)
                        continue;

                    SetTimeStamp(devicePosition);
                    // Exact comparison: any change at all triggers a new address lookup, and an
                    // unchanged position only refreshes the timestamp.
                    var moved = !devicePosition.GpsLocation.Latitude.Equals(_lat) || !devicePosition.GpsLocation.Longitude.Equals(_long);
                    _lat = devicePosition.GpsLocation.Latitude;
                    _long = devicePosition.GpsLocation.Longitude;

                    if (moved)
                        _ = Task.Run(() => PopulateAddressAsync());

                    // The marker exists once the web view has loaded; a page left before that ends
                    // the loop here.
                    await Task.WhenAny(_loadedTcs.Task, Task.Delay(Timeout.Infinite, cancellationToken)).ConfigureAwait(false);
                    // WhenAny returns normally even when its delay task is cancelled, so
                    // cancellation is raised here to reach the break below.
                    cancellationToken.ThrowIfCancellationRequested();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _webView.Eval($"marker.setLatLng([{_position}]);");
                        SetPopupContent();
                    });
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (Exception)
                {
                    // A failed request is tried again at the next interval.
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            StartPage();
        }

        protected override void OnDisappearing()
        {
            StopPage();
            base.OnDisappearing();
        }

        public void StartPage()
        {
            StartUpdateCoordinates();

            // The flyout's swipe gesture stays off while this page is shown and is turned back on
            // by StopPage.
            if (Application.Current.MainPage is FlyoutPage flyoutPage)
            {
                flyoutPage.IsGestureEnabled = false;
            }
        }

        public void StopPage()
        {
            StopUpdateCoordinates();

            if (Application.Current.MainPage is FlyoutPage flyoutPage)
            {
                flyoutPage.IsGestureEnabled = true;
            }
        }
    }
}
