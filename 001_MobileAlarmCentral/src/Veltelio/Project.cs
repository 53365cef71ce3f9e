/*
 * Builds an in-memory model of one building-automation project from web-service records and
 * fetches weather forecasts for the project's position. The factory methods create the Project
 * shell with empty Zones, ControllerObjects and ControllerActions dictionaries. The static
 * Initialize methods then fill those shared dictionaries with zones, controller functions,
 * cameras, custom tiles and controllers. Integer addresses from the service become long dictionary
 * keys: a repeated address moves up in steps of 2^32 until it finds a free key. The Initialize
 * calls depend on each other's output, for example for zone lookups and for the link between
 * cameras and their timestamp objects.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using Veltelio.ControllerObjects;
using Veltelio.UnityWebService.Client;
using Veltelio.WeatherJsonTypes;

namespace Veltelio
{
	/// <summary>
	/// Equality and hashing use Id alone, so two instances loaded separately for the same project
	/// compare equal even when their contents differ. Most collection properties start null and are
	/// assigned by the factory methods and Initialize helpers below, which also mutate them in
	/// place.
	/// </summary>
	public class Project
	{
		/// <summary>
		/// Packs the loose controller fields into a new Controller and chains to the three-argument
		/// constructor, so both paths assign Id, Name and Controller the same way.
		/// </summary>
		public Project(Guid id, string name, Guid controllerId, DateTime? controllerLicenseExpireTimeLocal, string controllerLocalIp, string controllerMacAddress, string controllerPublicIp, string controllerSerialNumber, string controllerTrafficServerHostname)
			: this(id, name, new Controller
			{
				Id = controllerId,
				MacAddress = controllerMacAddress,
				SerialNumber = controllerSerialNumber,
				TrafficServerHostAddress = controllerTrafficServerHostname,
				LocalIp = controllerLocalIp,
				PublicIp = controllerPublicIp,
				LicenseExpireTimeLocal = controllerLicenseExpireTimeLocal
			})
		{
		}

		public Project(Guid id, string name, Controller controller)
		{
			Id = id;
			Name = name;
			Controller = controller;
		}

		/// <summary>
		/// Leaves Controller and every collection null; the factory methods create the dictionaries
		/// right after calling this constructor.
		/// </summary>
		public Project(Guid id, string name)
		{
			Id = id;
			Name = name;
		}

		public Guid Id { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// The factory methods set this to a materialized list in which each Gui holds a
		/// back-reference to this project.
		/// </summary>
		public IEnumerable<Gui> Guis { get; set; }

		public Controller Controller { get; set; }

		/// <summary>
		/// The factory methods always store this with DateTimeKind.Utc; see the normalization in
		/// CreateFromApiProject.
		/// </summary>
		public DateTime ProjectModifiedTimestamp { get; set; }

		/// <summary>
		/// Root zone of the project. It is set only when the API record carries a ZoneId, and the
		/// same instance is also stored in Zones under that id.
		/// </summary>
		public Zone Zone { get; set; }

		/// <summary>
		/// Keyed by zone id. Entries are added by the factory methods, InitializeZones,
		/// InitializeFunctions, InitializeTiles and InitializeDevices; each of these creates a
		/// missing zone on demand instead of failing.
		/// </summary>
		public IDictionary<Guid, Zone> Zones { get; set; }

		/// <summary>
		/// Keys are longs taken from GetControllerActionId. The low 32 bits carry the function's
		/// int address and the upper bits separate repeated registrations of that address. Example:
		/// the first action for address 7 gets key 7 and the second gets 4294967303.
		/// </summary>
		public IDictionary<long, ControllerAction> ControllerActions { get; set; }

		/// <summary>
		/// Same key scheme as ControllerActions, but drawn from GetControllerObjectId. The two
		/// dictionaries are probed independently, so one address can hold key 7 in both.
		/// </summary>
		public IDictionary<long, ControllerObject> ControllerObjects { get; set; }

		/// <summary>
		/// InitializeDevices replaces this whole dictionary on each call instead of merging into
		/// it.
		/// </summary>
		public IDictionary<Guid, Camera> Cameras { get; set; }
		
		public string YrWeatherUrl { get; set; }
		
		/// <summary>
		/// Holds the JSON form of the API record; only CreateFromApiProject sets it.
		/// </summary>
		public string Serialization { get; set; }
		
		public string ZonesSerialization { get; set; } // For internal usage only
		
		public string FunctionsSerialization { get; set; } // For internal usage only
		
		public string DevicesSerialization { get; set; } // For internal usage only
		
		public string CustomTilesSerialization { get; set; } // For internal usage only
		public string WeatherUrl1 { get; set; } // For internal usage only
		
		public string WeatherUrl2 { get; set; } // For internal usage only
		
		public List<ProjectController> ProjectControllers { get; set; } // For internal usage only
		
		public ProjectRebuildAdvice? RebuildAdvice { get; set; } // For internal usage only
		
		/// <summary>
		/// Copied from the API record by both factory methods; null when the record does not carry
		/// it.
		/// </summary>
		public int? CompatibilityLevel { get; set; }

		/// <summary>
		/// A missing level counts as 2. Examples: null gives true, 2 gives true, 1 or 3 gives
		/// false.
		/// </summary>
		public bool IsGeneratedByXSetup => (CompatibilityLevel ?? 2) == 2;

		public ProjectPreferences Preferences { get; set; } // For internal usage only
		public string SiteName { get; set; }

		public ProjectPosition Position { get; set; }

		/// <summary>
		/// Only PostalArea is read in this file, where it becomes the location label of JSON
		/// forecasts ("N/A" when Address or PostalArea is null).
		/// </summary>
		public ProjectAddressDto Address { get; internal set; }

		#region Method overrides

		public override string ToString() => Name;

		/// <summary>
		/// Uses the same single field as Equals, so equal projects land in the same hash bucket.
		/// </summary>
		public override int GetHashCode() => Id.GetHashCode();

		/// <summary>
		/// The reference check is a shortcut. The cast then yields null for null arguments and for
		/// any other type, and both of those return false before the Ids are compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			var project = obj as Project;

			if (project == null)
				return false;

			return Id == project.Id;
		}

		#endregion
		
		/// <summary>
		/// Instance form of the static GetControllerObjectId below: it starts at the int id and
		/// adds 2^32 until the key is free in ControllerObjects. Example: with keys 5 and
		/// 4294967301 present, id 5 yields 8589934597.
		/// </summary>
		long GetControllerObjectId(int id)
		{
			var answer = (long)id;
			while (ControllerObjects.ContainsKey(answer))
				answer += 0x100000000L;

			return answer;
		}

		/// <summary>
		/// Same probing as the method above, but against ControllerActions.
		/// </summary>
		long GetControllerActionId(int id)
		{
			var answer = (long)id;
			while (ControllerActions.ContainsKey(answer))
				answer += 0x100000000L;

			return answer;
		}
		
		/// <summary>
		/// Downloads an XML forecast from url, deserializes it with XmlSerializer into weatherdata,
		/// and maps the first numberOfItems tabular entries to WeatherForecast objects. It returns
		/// null when the document has no forecast element or an empty tabular array. The HttpClient
		/// and the response are disposed when the method leaves its using blocks, including on the
		/// early null returns.
		/// </summary>
		static async Task<List<WeatherForecast>> GetYrWeatherForecastAsync(string url, int numberOfItems = 1)
		{
			List<WeatherForecast> forecasts;

			using (var client = new HttpClient())
			{
				using (var response = await client.GetAsync(url))
				{
					// A non-success status throws HttpRequestException here, before the body is
					// read or parsed.
					response.EnsureSuccessStatusCode();
					weatherdata result;
					using (var s = new StringReader(await response.Content.ReadAsStringAsync()))
					{
						var serializer = new XmlSerializer(typeof(weatherdata));
						result = (weatherdata)serializer.Deserialize(s);
					}

					// The list is allocated before the null checks, but those early returns hand
					// back null, not this empty list.
					forecasts = new List<WeatherForecast>();

					if (result.forecast == null)
						return null;

					var count = result.forecast.tabular.Length;

					if (count == 0)
						return null;

					// Clamps the loop to the requested count. Example: 10 tabular entries with
					// numberOfItems 1 produce one forecast, while 2 entries with numberOfItems 5
					// produce two.
					if (count > numberOfItems)
						count = numberOfItems;
					for (var i = 0; i < count; i++)
					{
						var forecast = new WeatherForecast();
						var item = result.forecast.tabular[i];
						forecast.Period = (int) item.period;
						forecast.From = item.from;
						forecast.To = item.to;
						forecast.Location = result.location.name;
						forecast.Precipitation = (double) item.precipitation.value;
						// An unspecified minimum or maximum is stored as -1 instead of the
						// deserializer's default value.
						forecast.PrecipitationMin = (double) (item.precipitation.minvalueSpecified ? item.precipitation.minvalue : decimal.MinusOne);
						forecast.PrecipitationMax = (double) (item.precipitation.maxvalueSpecified ? item.precipitation.maxvalue : decimal.MinusOne);
						forecast.Pressure = (double) item.pressure.value;
						// A blank unit leaves PressureUnit at whatever WeatherForecast initializes
						// it to.
						if (!string.IsNullOrWhiteSpace(item.pressure.unit))
							forecast.PressureUnit = item.pressure.unit;

						// Picks the text period whose start is nearest to this item's start, by
						// absolute millisecond distance. OrderBy is stable, so on a tie the
						// earlier entry in the document wins. Without a text section, text is null
						// and Text stays unset.
						var text = result.forecast.text?.location.time.OrderBy(t => Math.Abs((item.from - t.from).TotalMilliseconds)).FirstOrDefault();
						// The body is HTML-decoded first and the tags are then stripped with a
						// lazy pattern. Example: "&lt;b&gt;Rain&lt;/b&gt;" becomes "<b>Rain</b>"
						// and then "Rain".
						if (text != null)
							forecast.Text = System.Text.RegularExpressions.Regex.Replace(WebUtility.HtmlDecode(text.body), "<.*?>", "");

						forecast.Credit = result.credit.link.text;

						// The value is kept only when the unit string is exactly "celsius"; any
						// other unit, or a missing element, gives NaN with no conversion.
						if (item.temperature != null && item.temperature.unit == "celsius")
							forecast.TemperatureInCelsius = (double) item.temperature.value;
						else
							forecast.TemperatureInCelsius = double.NaN;

						if (item.windSpeed != null)
							forecast.WindSpeed = (double) item.windSpeed.mps;
						else
							forecast.WindSpeed = double.NaN;

						if (item.windDirection != null)
							forecast.WindDirection = (double) item.windDirection.deg;
						else
							forecast.WindDirection = double.NaN;

						// Sunrise and sunset come from the document-level sun element, so every
						// forecast in the list gets the same pair.
						forecast.Sunrise = result.sun?.rise;
						forecast.Sunset = result.sun?.set;

						if (item.symbol != null)
						{
							// The symbol number is converted to the enum through int. The icon
							// URLs format the number with the invariant culture so the query text
							// does not vary with the device locale.
							forecast.Symbol = (WeatherForecastSymbol) (int) item.symbol.number;
							forecast.SymbolUrl = $"http://api.met.no/weatherapi/weathericon/1.1/?symbol={item.symbol.number.ToString(System.Globalization.CultureInfo.InvariantCulture)};content_type=image/svg%2Bxml";
							forecast.NightSymbolUrl = $"http://api.met.no/weatherapi/weathericon/1.1/?symbol={item.symbol.number.ToString(System.Globalization.CultureInfo.InvariantCulture)};is_night=1;content_type=image/svg%2Bxml";
						}

						// Uses the full tabular length, not the clamped count, so even the last
						// returned item usually gets the start of the following entry. Example:
						// numberOfItems 1 with 5 entries gives item 0 the start time of
						// tabular[1]. Only the last entry in the document falls back to one hour
						// from now, in local time.
						if (i + 1 < result.forecast.tabular.Length)
							forecast.NextForecastTime = result.forecast.tabular[i + 1].from;
						else
							forecast.NextForecastTime = System.DateTime.Now.AddHours(1);

						forecasts.Add(forecast);
					}
				}
			}

			return forecasts;
		}
		
		/// <summary>
		/// Returns null without any request when Position is null. Otherwise it fetches the JSON
		/// location forecast for the project's latitude and longitude and keeps the entries stamped
		/// exactly at 00, 06, 12 or 18 UTC for today and the next three days, so at most 16
		/// forecasts come back.
		/// </summary>
		static async Task<List<WeatherForecast>> GetYrWeatherForecastJsonAsync(Project project, int numberOfItems = 1, string userAgent = "veltelio.no")
		{
			if (project.Position == null)
				return null;

			string url = string.Format("https://api.met.no/weatherapi/locationforecast/2.0/compact?lat={0}&lon={1}",
										  project.Position.Latitude,
										  project.Position.Longitude);

			// string.Format uses the current culture, which in comma-decimal locales writes 59.9
			// as "59,9". The replace restores dots so the query parameters parse; the format
			// string itself contains no commas.
			url = url.Replace(",", ".");
				
			List<WeatherForecast> forecasts;

			using (var client = new HttpClient())
			{
				// Adds the given user-agent header to every request sent by this client.
				client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
				using (var response = await client.GetAsync(url))
				{
					response.EnsureSuccessStatusCode();

					WeatherDataJson result;
					using (var s = new StringReader(await response.Content.ReadAsStringAsync()))
					{
						result = Newtonsoft.Json.JsonConvert.DeserializeObject<WeatherDataJson>(s.ReadToEnd());
					}

					forecasts = new List<WeatherForecast>();

					// Null comes back when the body deserializes to null or when the time series
					// list is present but empty.
					if (result == null || result.Properties?.TimeSeries?.Count == 0)
						return null;

					var addr = project.Address?.PostalArea ?? "N/A";

					// Midnight UTC today is the anchor. Matching uses DateTime equality, which
					// compares ticks only, so only entries that fall exactly on the six-hour marks
					// are kept; entries at other hours are ignored.
					DateTime today = DateTime.UtcNow.Date;
					var list = result.Properties.TimeSeries.Where(t => new DateTime[] { today, today.AddHours(6), today.AddHours(12), today.AddHours(18) }.Contains(t.Time)).OrderBy(d => d.Time).ToList();

					// Numbers today's entries so the last one is period 3. Example: when only the
					// 12:00 and 18:00 entries match, the count is 2 and they get periods 2 and 3.
					Int32 firstItemPeriod = 4 - list.Count;
					
					// Each forecast covers six hours: To is the entry time plus six hours.
					for (int i = 0; i < list.Count; i++)
						forecasts.Add(CollectForecastItem(addr, firstItemPeriod++, list[i].Time.AddHours(6), list[i], result.Properties.Meta.Units));

					// For the following days the period is the loop index, so a day with all four
					// marks gets periods 0 to 3 in time order.
					DateTime nextDay = today.AddDays(1);
					list = result.Properties.TimeSeries.Where(t => new DateTime[] { nextDay, nextDay.AddHours(6), nextDay.AddHours(12), nextDay.AddHours(18) }.Contains(t.Time)).OrderBy(d => d.Time).ToList();
					for (int i = 0; i < list.Count; i++)
						forecasts.Add(CollectForecastItem(addr, i, list[i].Time.AddHours(6), list[i], result.Properties.Meta.Units));

					// Same selection for the day after tomorrow.
					nextDay = nextDay.AddDays(1);
					list = result.Properties.TimeSeries.Where(t => new DateTime[] { nextDay, nextDay.AddHours(6), nextDay.AddHours(12), nextDay.AddHours(18) }.Contains(t.Time)).OrderBy(d => d.Time).ToList();
					for (int i = 0; i < list.Count; i++)
						forecasts.Add(CollectForecastItem(addr, i, list[i].Time.AddHours(6), list[i], result.Properties.Meta.Units));

					// Same selection for the third day ahead; after this the method stops, so
					// later entries in the series are never used.
					nextDay = nextDay.AddDays(1);
					list = result.Properties.TimeSeries.Where(t => new DateTime[] { nextDay, nextDay.AddHours(6), nextDay.AddHours(12), nextDay.AddHours(18) }.Contains(t.Time)).OrderBy(d => d.Time).ToList();
					for (int i = 0; i < list.Count; i++)
						forecasts.Add(CollectForecastItem(addr, i, list[i].Time.AddHours(6), list[i], result.Properties.Meta.Units));
				}
			}

			return forecasts;
		}
		
		/// <summary>
		/// Maps one time-series entry to a WeatherForecast. Missing values fall back as follows:
		/// precipitation min and max become -1, pressure becomes 0, temperature and wind become
		/// NaN. Sunrise and sunset are left null, and the symbol code falls back from the six-hour
		/// summary to the twelve-hour one.
		/// </summary>
		static WeatherForecast CollectForecastItem(string place, int period, DateTime toTime, YRTimeSeries entry, YRUnits units)
		{
			var forecast = new WeatherForecast
			{
				Period = period,
				From = entry.Time,
				To = toTime,
				Location = place,
				Precipitation = entry.Data.Next6Hours.Details.PrecipitationAmount.Value,
				PrecipitationMin = entry.Data.Next6Hours.Details.PrecipitationAmountMin ?? -1,
				PrecipitationMax = entry.Data.Next6Hours.Details.PrecipitationAmountMax ?? -1,
				Pressure = entry.Data.Instant.Details.AirPressureAtSeaLevel ?? 0,
				PressureUnit = units.AirPressureAtSeaLevel,
				TemperatureInCelsius = entry.Data.Instant.Details.AirTemperature ?? Double.NaN,				
				WindSpeed = entry.Data.Instant.Details.WindSpeed ?? Double.NaN,
				WindDirection = entry.Data.Instant.Details.WindFromDirection ?? Double.NaN,
				Sunrise = null,
				Sunset = null,
				SymbolCode = entry.Data.Next6Hours.Summary.SymbolCode ?? entry.Data.Next12Hours.Summary.SymbolCode,
				NextForecastTime = System.DateTime.Now.AddHours(1),
			};

			return forecast;
		}
		
		/// <summary>
		/// Wraps the JSON fetch so callers get no exceptions. Null means the project has no
		/// position or the service returned no series, an empty list means the request or parsing
		/// threw, and anything else is the forecast list.
		/// </summary>
		public async Task<List<WeatherForecast>> GetWeatherForecastAsync(string preferedLanguage, int numberOfItems = 1, string userAgent = "veltelio.no")
		{
			List<WeatherForecast> results = null;
			try
			{
				results = await GetYrWeatherForecastJsonAsync(this, numberOfItems, userAgent);
			}
			catch (System.Exception ex)
			{
				// The full exception text goes to the console, and an empty list is returned in
				// place of the failed result.
				System.Console.WriteLine(ex.ToString());
				results = new List<WeatherForecast>();
			}

			return results;
		}										
		#region Factory methods

		/// <summary>
		/// Converts each record with CreateFromApiProject, keeping the input order.
		/// </summary>
		public static IEnumerable<Project> MakeOldProjects(List<UserProjectsProject> p)
		{
			var answer = new List<Project>();
			foreach (var pl in p)
			{
				var project = CreateFromApiProject(pl);
				answer.Add(project);
			}

			return answer;
		}

		/// <summary>
		/// Builds a Project shell from an API record: the GUIs, a JSON copy of the record, the
		/// compatibility level, the first controller, a UTC modification time, fresh empty
		/// dictionaries and the optional root zone. It has to run before any Initialize method,
		/// because those methods index into the dictionaries created here.
		/// </summary>
		public static Project CreateFromApiProject(UserProjectsProject apiProject)
		{
			var project = new Project(apiProject.ProjectId, apiProject.Name);
			// The lambda closes over project, so each Gui receives this new instance. ToList runs
			// the projection once, so later enumeration does not build new Gui objects.
			project.Guis = apiProject.Guis.Select(g => new Gui(g.GuiId, (GuiType?)g.Type, g.Name, project, g.Version, g.UploadTimeLocal, g.GroupId, g.Width, g.Height)).ToList();

			project.Serialization = apiProject.ToJson();
			project.CompatibilityLevel = apiProject.CompatibilityLevel;

			// Only the first controller is modelled; any further entries are ignored.
			var firstController = apiProject.Controllers.FirstOrDefault();

			if (firstController != null)
			{
				project.Controller = new Controller
				{
					Id = firstController.ControllerId,
					MacAddress = firstController.MacAddress,
					SerialNumber = firstController.SerialNumber,
					TrafficServerHostAddress = firstController.TrafficServerHostAddress,
					LocalIp = firstController.LocalIp,
					PublicIp = firstController.PublicIp,
					LicenseExpireTimeLocal = firstController.LicenseExpireTimeLocal
				};
			}

			// An Unspecified value is treated as already UTC and only re-stamped, with no shift.
			// Local values are converted and Utc values pass through unchanged. Example: 12:00
			// Unspecified becomes 12:00 Utc, while 12:00 Local at UTC+1 becomes 11:00 Utc. The
			// rebuild keeps precision down to the millisecond.
			DateTime utcTime = apiProject.LastModifiedTimeUtc;
			if (utcTime.Kind == DateTimeKind.Unspecified)								
				project.ProjectModifiedTimestamp = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, utcTime.Hour, utcTime.Minute, utcTime.Second, utcTime.Millisecond, DateTimeKind.Utc);
			else
				project.ProjectModifiedTimestamp = utcTime.ToUniversalTime();
			
			// New empty dictionaries are created here so the Initialize methods can add to them
			// without null checks.
			project.Zones = new Dictionary<Guid, Zone>();
			project.ControllerObjects = new Dictionary<long, ControllerObject>();
			project.ControllerActions = new Dictionary<long, ControllerAction>();
		
			// The root zone starts with an empty Children list, which InitializeZones later clears
			// and casts to List<Zone>.
			if (apiProject.ZoneId.HasValue)
				project.Zones.Add(apiProject.ZoneId.Value, project.Zone = new Zone(apiProject.ZoneId.Value) { Children = new List<Zone>() });

			return project;
		}
		
		/// <summary>
		/// Same steps as CreateFromApiProject for the older token record type, except that no
		/// Serialization is stored and SiteName is also copied. The GUI type is passed through
		/// without a nullable cast.
		/// </summary>
		public static Project CreateFromOldApiProject(Token.ApiProject apiProject)
		{
			var project = new Project(apiProject.ProjectId, apiProject.Name);
			project.Guis = apiProject.Guis.Select(g => new Gui(g.GuiId, g.Type, g.Name, project, g.Version, g.UploadTimeLocal, g.GroupId, g.Width, g.Height)).ToList();

			var firstController = apiProject.Controllers.FirstOrDefault();

			if (firstController != null)
			{
				project.Controller = new Controller
				{
					Id = firstController.ControllerId,
					MacAddress = firstController.MacAddress,
					SerialNumber = firstController.SerialNumber,
					TrafficServerHostAddress = firstController.TrafficServerHostAddress,
					LocalIp = firstController.LocalIp,
					PublicIp = firstController.PublicIp,
					LicenseExpireTimeLocal = firstController.LicenseExpireTimeLocal
				};
			}

			DateTime utcTime = apiProject.LastModifiedTimeUtc;
			if (utcTime.Kind == DateTimeKind.Unspecified)								
				project.ProjectModifiedTimestamp = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, utcTime.Hour, utcTime.Minute, utcTime.Second, utcTime.Millisecond, DateTimeKind.Utc);
			else
				project.ProjectModifiedTimestamp = utcTime.ToUniversalTime();
			
			project.Zones = new Dictionary<Guid, Zone>();
			project.ControllerObjects = new Dictionary<long, ControllerObject>();
			project.ControllerActions = new Dictionary<long, ControllerAction>();
		
			if (apiProject.ZoneId.HasValue)
				project.Zones.Add(apiProject.ZoneId.Value, project.Zone = new Zone(apiProject.ZoneId.Value) { Children = new List<Zone>() });

			// Set after the zone setup here, while CreateFromApiProject sets it before; nothing in
			// between reads it.
			project.CompatibilityLevel = apiProject.CompatibilityLevel;
			project.SiteName = apiProject.SiteName;

			return project;
		}
	
		internal class ApiZoneChildren
		{
			public IEnumerable<ApiZone> Children { get; set; }
		}

		/// <summary>
		/// Shape of a zone record from the service, with an optional link to its parent zone.
		/// </summary>
		public class ApiZone
		{
			public Guid ZoneId { get; set; }

			public string Name { get; set; }

			public Guid? ParentZoneId { get; set; }

			public ApiZoneType Type { get; set; }

			public ApiZoneSubType SubType { get; set; }

			public int? DisplayOrder { get; set; }

			public string DisplayImage { get; set; }
		}

        private class ApiEvents
		{
			public IEnumerable<ApiEvent> Events { get; set; }
		}

		private class ApiEvent
		{
			public DateTime TimestampUtc { get; set; }

			public string Subject { get; set; }

			public string Text { get; set; }
		}

		private class ApiMediaStream
		{
			public string Url { get; set; }
		}
		
		private class ApiXyzPosition
		{
			public float X { get; set; }

			public float Y { get; set; }

			public float Z { get; set; }

			public int Floor { get; set; }
		}
		
		
		private class ApiEventDefinition
		{
			public Guid EventDefinitionId { get; set; }

			public ApiEventDefinitionEventCode EventCode { get; set; }
		}

		private enum ApiEventDefinitionEventCode
		{
			MobileAlarmCallAlarm = 5,
			MobileAssaultAlarm = 6
		}

		/// <summary>
		/// Attaches custom tiles to zones, grouped by ZoneId. A group is processed only when some
		/// zone in Zones already has that Id, and that zone's CustomTiles list is replaced by the
		/// converted group. Afterwards every zone in the dictionary has a non-null CustomTiles
		/// list, including when apiCustomTiles is null.
		/// </summary>
		public static void InitializeTiles(Project project, List<CustomTileDto> apiCustomTiles)
		{
			if (apiCustomTiles != null)
			{
				foreach (var zoneGroup in apiCustomTiles.GroupBy(f => f.ZoneId))
				{
					// The Any test checks each zone's own Id, not the dictionary key, so tiles for
					// unknown zones are dropped without error.
					if (project.Zones.Any(z => z.Value.Id == zoneGroup.Key))
					{
						Zone zone;
						// The lookup is by dictionary key, so the Add branch runs only when a
						// zone's Id and its key differ.
						if (!project.Zones.TryGetValue(zoneGroup.Key, out zone))
							project.Zones.Add(zoneGroup.Key, zone = new Zone(zoneGroup.Key));

						List<CustomTile> customTiles;
						// Besides building the tiles, the conversion registers memory objects and
						// actions in the project's dictionaries.
						GroupApiCustomTiles(project, zoneGroup.ToList(), zone, out customTiles);
						zone.CustomTiles = customTiles;
					}
				}
			}

			// Zones that received no tiles get an empty list, so later readers can enumerate
			// CustomTiles without null checks.
			foreach (KeyValuePair<Guid, Zone> keyValue in project.Zones)
			{
				if (keyValue.Value.CustomTiles == null)
					keyValue.Value.CustomTiles = new List<CustomTile>();				
			}
		}

        private enum ApiDeviceTech
        {
            Meshtech = 23
        }

        /// <summary>
        /// Appends the given controllers, creating the list on first use. A null argument changes
        /// nothing, and calling twice with the same list adds its entries twice.
        /// </summary>
        public static void InitializeControllers(Project project, List<ProjectController> apiProjectControllers)
        {
            if (apiProjectControllers != null)
            {
                if (project.ProjectControllers == null)
                    project.ProjectControllers = new List<ProjectController>();
                project.ProjectControllers.AddRange(apiProjectControllers);
            }
        }

		/// <summary>
		/// Converts the DTOs in input order into a new list. Each conversion may add entries to the
		/// project's controller dictionaries.
		/// </summary>
		public static void GroupApiCustomTiles(Project project, List<CustomTileDto> apiCustomTiles, Zone zone, out List<CustomTile> customTiles)
		{
			customTiles = new List<CustomTile>();

			foreach (CustomTileDto apiCustomTile in apiCustomTiles)
			{
				CustomTile customTile = TryGetCustomTileFromApiCustomTile(project, apiCustomTile);
				customTiles.Add(customTile);
			}
		}

		/// <summary>
		/// Copies the tile's fields and converts each element. Depending on the element type, it
		/// also registers the memory objects and controller actions that the element refers to. A
		/// tile without elements comes back with an empty Elements list, and every path returns a
		/// tile.
		/// </summary>
		public static CustomTile TryGetCustomTileFromApiCustomTile(Project project, CustomTileDto apiCustomTile)
		{
			var customTile = new CustomTile();
			customTile.TileId = apiCustomTile.TileId;
			customTile.Name = apiCustomTile.Name;
			customTile.Image = apiCustomTile.Image;
			customTile.ZoneId = apiCustomTile.ZoneId;
			customTile.Elements = new List<TileElementSetup>();

			if (apiCustomTile.Elements == null)
				return customTile;

			foreach (TileElementDto elementDto in apiCustomTile.Elements)
			{
				var element = new TileElementSetup();
				element.CustomId = elementDto.CustomId;
				element.ElementId = elementDto.ElementId;
				element.Type = TileElementSetup.GetElementType(elementDto.Type);
				element.Name = elementDto.Name;
				element.Image = elementDto.Image;
				element.HAlignment = elementDto.HAlignment;
				element.VAlignment = elementDto.VAlignment;
				element.GridPos = elementDto.GridPos;
				element.Option = elementDto.Option;
				// A null ShortIds list stays null, and every case in the switch below then skips
				// registration for that element.
				element.ShortIds = elementDto.ShortIds?.ToArray();

				ControllerObject controllerObject = null;
				ControllerObjectAction controllerObjectAction = null;

				// Each case reads ShortIds by position: [0] is the memory or action address and
				// the later slots are related actions. The cases assume the array is long enough
				// for the indexes they read.
				switch (element.Type)
				{
					// The dictionary key comes from free-slot probing, while the action itself
					// keeps the raw short id and is named after the element.
					case TileElementSetup.ElementType.MacroAction:
						if (element.ShortIds != null)
						{
							long actionId = GetControllerActionId(project, element.ShortIds[0]);
							project.ControllerActions.Add(actionId, new ControllerAction(element.ShortIds[0], element.Name, element.Name));
						}
						break;

					// Expects three ids: [0] a memory object, [1] a plus action and [2] a minus
					// action. Each one is registered only when its raw id is not already a key.
					case TileElementSetup.ElementType.MemoryText:
						if (element.ShortIds != null)
						{
							if (!project.ControllerObjects.ContainsKey(element.ShortIds[0]))
							{
								controllerObject = new ControllerObject(GetControllerObjectId(project, element.ShortIds[0]), element.Name, element.Name);
								controllerObject.Type = ControllerObjectType.Memory;
								project.ControllerObjects.Add(controllerObject.Id, controllerObject);
							}

							if (!project.ControllerActions.ContainsKey(element.ShortIds[1]))
								project.ControllerActions.Add(GetControllerActionId(project, element.ShortIds[1]), new ControllerAction(element.ShortIds[1], "RAA_PlusButtonAction", "PlusButtonAction"));

							if (!project.ControllerActions.ContainsKey(element.ShortIds[2]))
								project.ControllerActions.Add(GetControllerActionId(project, element.ShortIds[2]), new ControllerAction(element.ShortIds[2], "RAA_MinusButtonAction", "MinusButtonAction"));
						}
						break;

					// [0] is the memory object and [1] is either the group action id or -1.
					case TileElementSetup.ElementType.MemoryGroup:
						if (element.ShortIds != null)
						{
							if (!project.ControllerObjects.ContainsKey(element.ShortIds[0]))
							{
								controllerObject = new ControllerObject(GetControllerObjectId(project, element.ShortIds[0]), element.Name, element.Name);
								controllerObject.Type = ControllerObjectType.Memory;
								project.ControllerObjects.Add(controllerObject.Id, controllerObject);
							}

							// With a real action id, the SetControllerAction targets memory [0]
							// and is registered only when its probed key is not yet taken.
							if (element.ShortIds[1] != -1)
							{
								long actionId = GetControllerActionId(project, element.ShortIds[1]);
								if (!project.ControllerActions.ContainsKey(actionId))
									project.ControllerActions.Add(actionId, new SetControllerAction(actionId, element.ShortIds[1], "RAA_GroupAction", element.Name, element.ShortIds[0]));
							}
							else
							{
								// With -1, a substitute key is formed by offset. Example:
								// ShortIds[0] = 42 gives 100000042, which is checked for presence
								// before a SetControllerAction carrying the -1 is registered under
								// a probed key.
								int groupId = 100000000 + element.ShortIds[0];
								if (!project.ControllerActions.ContainsKey(groupId))
								{
									long actionId = GetControllerActionId(project, groupId);
									project.ControllerActions.Add(actionId, new SetControllerAction(element.ShortIds[1], "RAA_GroupAction", element.Name, element.ShortIds[0]));
								}
							}
						}
						break;

					// Turns the memory object at [0] into a ControllerObjectAction that carries
					// the slider's SetAction. If a plain object already sits under that id, it is
					// replaced under its existing Id with its name and friendly name copied.
					case TileElementSetup.ElementType.MemorySlider:
						if (element.ShortIds != null)
						{
							bool addObject = false;

							// The presence check uses the raw short id as the key, so entries that
							// were moved up by 2^32 probing are not seen here.
							if (!project.ControllerObjects.ContainsKey(element.ShortIds[0]))
							{
								controllerObjectAction = new ControllerObjectAction(ActionType.On, GetControllerObjectId(project, element.ShortIds[0]), element.Name, element.Name);
								controllerObjectAction.Type = ControllerObjectType.Memory;
								addObject = true;
							}
							else
							{
								project.ControllerObjects.TryGetValue(element.ShortIds[0], out controllerObject);
								if (controllerObject != null)
								{
									controllerObjectAction = new ControllerObjectAction(ActionType.On, controllerObject.Id, controllerObject.Name, controllerObject.FriendlyName);
									// The old entry is removed first so that the later Add under
									// the same Id does not throw.
									project.ControllerObjects.Remove(controllerObject.Id);
									addObject = true;
								}
							}

							if (element.ShortIds[1] != -1)
							{
								if (!project.ControllerActions.ContainsKey(element.ShortIds[1]))
									project.ControllerActions.Add(GetControllerActionId(project, element.ShortIds[1]), new SetControllerAction(element.ShortIds[1], "RAA_SliderAction", element.Name, element.ShortIds[0]));
							}
							else
							{
								int sliderId = 100000000 + element.ShortIds[0];
								if (!project.ControllerActions.ContainsKey(sliderId))
								{
									long actionId = GetControllerActionId(project, sliderId);
									project.ControllerActions.Add(actionId, new SetControllerAction(element.ShortIds[1], "RAA_SliderAction", element.Name, element.ShortIds[0]));
								}
							}

							// This SetControllerAction is a separate instance from the one stored
							// in ControllerActions above, and it is the one the object holds.
							var sliderAction = new SetControllerAction(element.ShortIds[1], "RAA_SliderAction", element.Name, element.ShortIds[0]);
							if (controllerObjectAction != null)
								controllerObjectAction.SetAction = sliderAction;

							if (addObject && controllerObjectAction != null)
								project.ControllerObjects.Add(controllerObjectAction.Id, controllerObjectAction);
						}
						break;

					// Both string memory types just register one memory object for [0] if that raw
					// key is not yet present.
					case TileElementSetup.ElementType.MemoryStringTable:
					case TileElementSetup.ElementType.MemoryString:
						if (element.ShortIds != null && !project.ControllerObjects.ContainsKey(element.ShortIds[0]))
						{
							controllerObject = new ControllerObject(GetControllerObjectId(project, element.ShortIds[0]), element.Name, element.Name);
							controllerObject.Type = ControllerObjectType.Memory;
							project.ControllerObjects.Add(controllerObject.Id, controllerObject);
						}
						break;
				}

				customTile.Elements.Add(element);
			}

			return customTile;
		}

		public enum ApiZoneType
		{
			SubZone = 0,
			Residence = 1,
			Area = 2
		}

		public enum ApiZoneSubType
		{
			Unspecified = 0,
			Kitchen = 1,
			Bathroom = 2,
			Livingroom = 3,
			Bedroom = 4,
			Hall = 5,
			Basement = 6,
			Corridor = 7,
			Office = 8,
			Attic = 9,
			Storage = 10,
			Bedpost = 11,

			// Type 1
			House = 1001,
			Apartment = 1002,
			Room = 1003,
			// Type 2
			GeographicArea = 2001,
			BuildingArea = 2002,
			Building = 2003,
			BuildingZone = 2004,
		}

		public enum ApiDeviceType
		{
			Text = 1,
			Timer = 4,
			Thermostat = 7,
			Relay = 8,
			TempSensor = 10,
			Switch = 11,
			Delay = 13,
			IROut = 14,
			Dimmer = 21,
			Memory = 23,
			Socket = 24,
			Macro = 25,
			IO = 28,
			Buffer = 29,
			MemoryString = 31,
			ExtThermostat = 34,
			TwelveChannel = 36,

			Door = 1000,
			Lock = 1001,
			Alarm = 1002,
			Meter = 1003,
			Usage = 1004,
			InternalLock = 1005,
			HeatPump = 1006,

			AssaultAlarm = 1036,
			SocialCareAlarm = 1037,
			Camera = 1038,
			Tracker = 1039,
			Beacon = 1040,
			TrackerLargeButton = 1041,
			ClientApplication = 10000,
		}

		/// <summary>
		/// Builds the Cameras dictionary from camera-type devices and skips every other type. A
		/// zone that is referenced but missing is created with an empty camera list. Each camera is
		/// linked to the CamTimeStamp object whose Properties hold the camera's id, so
		/// InitializeFunctions must run first for that link to be made.
		/// </summary>
		public static void InitializeDevices(Project project, List<DeviceEntry> devices, Token token)
		{
			var cameras = new Dictionary<Guid, Camera>();
			project.Cameras = cameras;

			// The Cameras dictionary is replaced before this loop, so cameras from a previous call
			// are dropped even if devices is empty.
			foreach (var item in devices)
			{
				// Extract all camera devices
				if (item.Type != UnityWebService.Client.DeviceType.Camera)
					continue;

				Zone zone = null;
				if (item.ZoneId != null)
				{
					// A zone created here gets a camera list right away, unlike zones created by
					// InitializeFunctions or InitializeTiles.
					if (!project.Zones.TryGetValue(item.ZoneId.Value, out zone))
						project.Zones.Add(item.ZoneId.Value, zone = new Zone(item.ZoneId.Value) { Cameras = new List<Camera>() });
				}

				var camera = new Camera(item.DeviceId, item.Name, zone, token);

				// Assign the URLs - globally
				camera.VideoStreams = item.VideoStreams == null ? new string[] { } : item.VideoStreams.Select(s => s.Url).ToArray();
				camera.ImageStreams = item.ImageStreams == null ? new string[] { } : item.ImageStreams.Select(s => s.Url).ToArray();
				// Looks for a controller object whose Properties string equals the camera Guid in
				// its default hyphenated form, as stored by the CamTimeStamp case. It is null when
				// there is no match.
				camera.MakeTimeStampAction = (ControllerObjectAction)project.ControllerObjects
					.Where(k => k.Value.Properties == camera.Id.ToString())
					.Select(v => v.Value).FirstOrDefault();
				
				// Add to camera list
				project.Cameras[camera.Id] = camera;

				// A camera without a zone is kept in the project-wide dictionary only.
				if (zone == null)
					continue;
				
				if (zone.Cameras == null)
					zone.Cameras = new List<Camera>();

				// The Id check keeps a camera from being added to its zone twice when the device
				// list repeats it or the method runs again.
				if (!zone.Cameras.Any(c => c.Id == camera.Id))
					((List<Camera>)zone.Cameras).Add(camera);
			}
		}

		// Initialize zones.
		public static void InitializeZones(Project project, List<ProjectZone> zones)
		{
			// First, create all Zone objects. Also, delete already existing children - to avoid duplicate children.
			foreach (var item in zones)
			{
				Zone zone;
				// An existing zone keeps its object but loses its children, so rerunning with the
				// same data does not duplicate them; this assumes Children is already a
				// List<Zone>. A new zone with display order 32767 is created hidden with its name
				// in Tag, and any other value gives a visible zone with an empty Tag.
				if (project.Zones.TryGetValue(item.ZoneId, out zone))
					((List<Zone>)zone.Children).Clear();
				else
					project.Zones.Add(item.ZoneId, zone = new Zone(item.ZoneId) { Children = new List<Zone>(), IsVisible = item.DisplayOrder != 32767, Tag = item.DisplayOrder == 32767 ? item.Name : string.Empty });
			}
			
			// Then assign the parents
			foreach (var item in zones)
			{
				// This second pass relies on the first having created every listed zone, so a
				// child listed before its parent still finds the parent.
				var zone = project.Zones[item.ZoneId];
				zone.Name = item.Name;
				zone.Type = (ZoneType)item.Type;
				zone.SubType = (ZoneSubType)item.SubType;
				zone.DisplaySortOrder = item.DisplayOrder;
				zone.DisplayImage = item.DisplayImage;
				zone.HasControlPermission = item.HasControlPermission;

				// Runs only when the service gave no subtype. The name is searched
				// case-insensitively for a fixed series of substrings, and the first match wins.
				// Example: a name containing both "stue" and "kjøkken" becomes Kitchen, because
				// that substring is tested first.
				if (zone.SubType == ZoneSubType.Unspecified)
				{
					if (zone.Name.IndexOf("kjøkken", StringComparison.OrdinalIgnoreCase) != -1)
						zone.SubType = ZoneSubType.Kitchen;
					else if (zone.Name.IndexOf("gang", StringComparison.OrdinalIgnoreCase) != -1)
						zone.SubType = ZoneSubType.Hall;
					else if (zone.Name.IndexOf("sov", StringComparison.OrdinalIgnoreCase) != -1)
						zone.SubType = ZoneSubType.Bedroom;
					else if (zone.Name.IndexOf("stue", StringComparison.OrdinalIgnoreCase) != -1)
						zone.SubType = ZoneSubType.Livingroom;
					else if (zone.Name.IndexOf("bad", StringComparison.OrdinalIgnoreCase) != -1)
						zone.SubType = ZoneSubType.Bathroom;
				}

				// When the parent id resolves, the zone is attached to that parent and the loop
				// moves on to the next zone.
				if (item.ParentZoneId.HasValue)
				{
					Zone parent;
					if (project.Zones.TryGetValue(item.ParentZoneId.Value, out parent))
					{
						((List<Zone>)(zone.Parent = parent).Children).Add(zone);
						continue;
					}
				}

				// A zone with no resolvable parent is detached from any parent it had from an
				// earlier call, so it becomes a top-level zone.
				if (zone.Parent != null)
				{
					((List<Zone>)zone.Parent.Children).Remove(zone);
					zone.Parent = null;
				}
			}

			// Children are sorted by DisplaySortOrder with a stable OrderBy and stored as a new
			// List<Zone>, which keeps the List casts in later calls valid.
			foreach (var keyValue in project.Zones)
				keyValue.Value.Children = keyValue.Value.Children.OrderBy(Z => Z.DisplaySortOrder).ToList();
		}
		
		// Initialize functions.
		public static void InitializeFunctions(Project project, List<ProjectFunction> functions)
		{
			// Functions are converted zone by zone, and each zone's list becomes the siblings
			// list. Sibling lookups in the converter therefore never cross zones, and a missing
			// zone is created here before conversion.
			foreach (var zoneGroup in functions.GroupBy(f => f.ZoneId))
			{
				Zone zone;
				if (!project.Zones.TryGetValue(zoneGroup.Key, out zone))
					project.Zones.Add(zoneGroup.Key, zone = new Zone(zoneGroup.Key));

				List<ControllerObject> controllerObjects;
				// The zone's ControllerObjects list is replaced, not merged, with the objects from
				// this group.
				GroupApiFunctions(project, zoneGroup.ToList(), zone, out controllerObjects);
				zone.ControllerObjects = controllerObjects;
			}

			// Zones without any functions get an empty list, so every zone in the dictionary ends
			// with a non-null ControllerObjects.
			foreach (var keyValue in project.Zones)
			{
				if (keyValue.Value.ControllerObjects == null)
					keyValue.Value.ControllerObjects = new List<ControllerObject>();
			}
		}
		
		/// <summary>
		/// Returns the first free key, starting at the int address and adding 2^32 per step.
		/// Example: with keys 7 and 4294967303 taken, address 7 yields 8589934599. The key is not
		/// reserved: two calls for the same address before an Add return the same value.
		/// </summary>
		public static long GetControllerObjectId(Project project, int id)
		{
			var answer = (long)id;
			while (project.ControllerObjects.ContainsKey(answer))
				answer += 0x100000000L;

			return answer;
		}

		/// <summary>
		/// Same probing as GetControllerObjectId, but against ControllerActions.
		/// </summary>
		public static long GetControllerActionId(Project project, int id)
		{
			var answer = (long)id;
			while (project.ControllerActions.ContainsKey(answer))
				answer += 0x100000000L;

			return answer;
		}
		
		/// <summary>
		/// Converts each function in the zone and collects every object produced. It keeps the last
		/// single-object result of each composite type and then wires those together: the modus
		/// settings get the thermostat modus, and the heating pump gets its thermostat, fan,
		/// cool/heat object and scheduler. The min/max sensor gets the settings, and the meter
		/// reader gets its tariff and power-cost objects.
		/// </summary>
		public static void GroupApiFunctions(Project project, List<ProjectFunction> functions, Zone zone, out List<ControllerObject> controllerObjects)
		{
			controllerObjects = new List<ControllerObject>();

			ThermostatModusSettings thermostatModusSettings = null;
			ThermostatModus thermostatModus = null;
			HeatingPump heatingPump = null;
			HeatingPumpThermostat heatingPumpThermostat = null;
			HeatingPumpFan heatingPumpFan = null;
			HeatingPumpCoolHeat heatingPumpCoolHeat = null;
			ThermostatScheduler thermostatScheduler = null;
			MinMaxSensor minMaxSensor = null;
			MeterReader meterReader = null;
			PowerCost powerCost = null;
			Tariff24h tariff24h = null;

			// Maps exact runtime types to switch indexes. GetType is compared for equality, so a
			// subclass of a listed type is not tracked.
			var objectDictionary = new Dictionary<Type, int>
			{
				{ typeof(ThermostatModusSettings), 0 },
				{ typeof(ThermostatModus), 1 },
				{ typeof(HeatingPump), 2 },
				{ typeof(HeatingPumpThermostat), 3 },
				{ typeof(HeatingPumpFan), 4 },
				{ typeof(HeatingPumpCoolHeat), 5 },
				{ typeof(ThermostatScheduler), 6 },
				{ typeof(MinMaxSensor), 7 },
				{ typeof(PowerCost), 8 },
				{ typeof(Tariff24h), 9 },
				{ typeof(MeterReader), 10 }
			};
			
			foreach (ProjectFunction f in functions)
			{
				ControllerObject[] controlObjects;
				if (TryGetControllerObjectFromApiFunction(project, f, functions, out controlObjects))
				{
					controllerObjects.AddRange(controlObjects);
					
					// Only results with exactly one object are tracked, so multi-object results
					// such as an alarm with its parts are only collected. When the same type
					// appears twice in a zone, the later one replaces the earlier.
					Type objectType = controlObjects[0].GetType();

					if (controlObjects.Length == 1 && objectDictionary.ContainsKey(objectType))
					{
						switch (objectDictionary[objectType])
						{
							case 0:
								thermostatModusSettings = (ThermostatModusSettings)controlObjects[0];
								break;
							case 1:
								thermostatModus = (ThermostatModus) controlObjects[0];
								break;
							case 2:
								heatingPump = (HeatingPump) controlObjects[0];
								break;
							case 3:
								heatingPumpThermostat = (HeatingPumpThermostat) controlObjects[0];
								break;
							case 4:
								heatingPumpFan = (HeatingPumpFan) controlObjects[0];
								break;
							case 5:
								heatingPumpCoolHeat = (HeatingPumpCoolHeat) controlObjects[0];
								break;
							case 6:
								thermostatScheduler = (ThermostatScheduler) controlObjects[0];
								break;
							case 7:
								minMaxSensor = (MinMaxSensor) controlObjects[0];
								break;
							case 8:
								powerCost = (PowerCost) controlObjects[0];
								break;
							case 9:
								tariff24h = (Tariff24h) controlObjects[0];
								break;
							case 10:
								meterReader = (MeterReader) controlObjects[0];
								break;
						}
					}
					
				}
			}

			// The link is made only when a settings object exists; the assigned ThermostatModus
			// may still be null.
			switch (thermostatModusSettings != null)
			{
				case true:
					thermostatModusSettings.ThermostatModus = thermostatModus;
					break;
			}

			// Each of the four parts assigned here may be null when the zone has no matching
			// function.
			switch (heatingPump != null)
			{
				case true:
					heatingPump.HeatingPumpThermostat = heatingPumpThermostat;
					heatingPump.HeatingPumpFan = heatingPumpFan;
					heatingPump.HeatingPumpCoolHeat = heatingPumpCoolHeat;
					heatingPump.ThermostatScheduler = thermostatScheduler;
					break;
			}					

			// The link needs both objects; otherwise the sensor's ThermostatModusSettings stays as
			// it was.
			if (minMaxSensor != null && thermostatModusSettings != null)
				minMaxSensor.ThermostatModusSettings = thermostatModusSettings;

			// Assigns both links even when they are null; MeterReader creation already set them to
			// null.
			if (meterReader != null)
			{
				// power cost settings optional
				meterReader.Tariff24h = tariff24h;
				meterReader.PowerCost = powerCost;
			}
		}
		
		/// <summary>
		/// Dispatches on the function's SubType. Each handled case creates one or more controller
		/// objects and registers them, plus any related actions, in the project's dictionaries,
		/// then returns true. False comes back with a null array for filtered functions. Related
		/// functions are found among siblings, usually those with the same SubGroupId. Every key is
		/// probed first, so these Add calls do not collide on keys.
		/// </summary>
		public static bool TryGetControllerObjectFromApiFunction(Project project, ProjectFunction f, List<ProjectFunction> siblings, out ControllerObject[] controllerObjects)
		{
			long id;

			string functionType = f.SubType;
			// Any SubType that starts with "Execute" in any letter case is reduced to "Execute".
			// Example: "ExecuteScene" takes the Macro/Execute branch.
			if (functionType.StartsWith("Execute", StringComparison.OrdinalIgnoreCase))
				functionType = "Execute";
			
			switch (functionType)
			{
				// blind control functions
				case "JalOpen":
				case "WinOpen":
				{
					// The three-letter prefix ("Jal" or "Win") builds the sibling names, such as
					// "JalClose". The function itself is among its siblings, but "JalOpen" matches
					// none of the four tests, so it is not registered twice.
					string action = functionType.Substring(0, 3);

					ControllerAction closeAction = null, openAction = null, stopAction = null, downAction = null, upAction = null;

					// The first argument assigns id and the second reads it. C# evaluates
					// arguments left to right, so the action's own Id equals its dictionary key;
					// the same pattern is used throughout this method.
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), openAction = new ControllerAction(id, f.Name, f.DisplayName));

					// If a subgroup has several siblings with the same subtype, each is
					// registered, and the last one is the one attached to the blinds.
					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
						{
							if (se.SubType.Equals(action + "Close", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), closeAction = new ControllerAction(id, se.Name, se.DisplayName));
							else if (se.SubType.Equals(action + "Stop", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), stopAction = new ControllerAction(id, se.Name, se.DisplayName));
							else if (se.SubType.Equals(action + "Down", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), downAction = new ControllerAction(id, se.Name, se.DisplayName));
							else if (se.SubType.Equals(action + "Up", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), upAction = new ControllerAction(id, se.Name, se.DisplayName));
						}

					// A "Win" prefix marks the blinds as motorized; "Jal" keeps whatever
					// BlindsType the Blinds constructor sets.
					var blinds = new Blinds(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					if (action.Equals("Win", StringComparison.Ordinal))
						blinds.BlindsType = BlindsType.Motorized;
					// add to project
					project.ControllerObjects.Add(blinds.Id, blinds);

					blinds.CloseAction = closeAction;
					blinds.OpenAction = openAction;
					blinds.StopAction = stopAction;
					blinds.DownAction = downAction;
					blinds.UpAction = upAction;

					controllerObjects = new ControllerObject[] { blinds };
					return true;
				}

				case "jal_open":
				case "win_open":
				{
					// Lower-case variant: the sibling names use underscores, such as "jal_close".
					// It builds IndividualBlinds and copies DisplayOrder.
					string action = functionType.Substring(0, 3);

					ControllerAction closeAction = null, openAction = null, stopAction = null, downAction = null, upAction = null;

					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), openAction = new ControllerAction(id, f.Name, f.DisplayName));

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
						{
							if (se.SubType.Equals(action + "_close", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), closeAction = new ControllerAction(id, se.Name, se.DisplayName));
							else if (se.SubType.Equals(action + "_stop", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), stopAction = new ControllerAction(id, se.Name, se.DisplayName));
							else if (se.SubType.Equals(action + "_down", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), downAction = new ControllerAction(id, se.Name, se.DisplayName));
							else if (se.SubType.Equals(action + "_up", StringComparison.Ordinal))
								project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), upAction = new ControllerAction(id, se.Name, se.DisplayName));
						}

					// These blinds get their object key from their own address, independent of the
					// keys their actions received.
					var blinds = new IndividualBlinds(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					blinds.DisplayOrder = f.DisplayOrder;

					if (action.Equals("win", StringComparison.Ordinal))
						blinds.BlindsType = BlindsType.Motorized;
					
					// add to project
					project.ControllerObjects.Add(blinds.Id, blinds);

					blinds.CloseAction = closeAction;
					blinds.OpenAction = openAction;
					blinds.StopAction = stopAction;
					blinds.DownAction = downAction;
					blinds.UpAction = upAction;

					controllerObjects = new ControllerObject[] { blinds };
					return true;
				}

				// app tv control functions
				case "AppleTVStart":
				{					
					ControllerAction appleTVStart = null, appleTVStop = null, appleTVMenuLeft = null, appleTVMenuUp = null, appleTVMenuRight = null, appleTVMenuDown = null, appleTVMenuOK = null, appleTVMenu = null, appleTVPlay = null, tvVolInc = null, tvVolDec = null;

					// The start action comes from the function itself, and the other controls from
					// same-subgroup siblings with exactly matching subtypes. Controls without a
					// sibling stay null.
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), appleTVStart = new ControllerAction(id, f.Name, f.DisplayName));

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
						{
							switch (se.SubType)
							{
								case "AppleTVStop":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVStop = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVMenuLeft":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVMenuLeft = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVMenuUp":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVMenuUp = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVMenuRight":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVMenuRight = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVMenuDown":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVMenuDown = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVMenuOK":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVMenuOK = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVMenu":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVMenu = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "AppleTVPlay":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), appleTVPlay = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "TVVolInc":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), tvVolInc = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "TVVolDec":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), tvVolDec = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}
						}
					

					var appleTV = new AppleTV(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					
					// add to project
					project.ControllerObjects.Add(appleTV.Id, appleTV);
					
					appleTV.AppleTVStart = appleTVStart;
					appleTV.AppleTVStop = appleTVStop;
					appleTV.AppleTVMenuLeft = appleTVMenuLeft;
					appleTV.AppleTVMenuUp = appleTVMenuUp;
					appleTV.AppleTVMenuRight = appleTVMenuRight;
					appleTV.AppleTVMenuDown = appleTVMenuDown;
					appleTV.AppleTVMenuOK = appleTVMenuOK;
					appleTV.AppleTVMenu = appleTVMenu;
					appleTV.AppleTVPlay = appleTVPlay;
					appleTV.TVVolInc = tvVolInc;
					appleTV.TVVolDec = tvVolDec;
					
					controllerObjects = new ControllerObject[] { appleTV };
					return true;
				}

				// dimmer functions
				case "dim_value":
				{
					// The dimmer is registered before its siblings are scanned. A light_mem
					// sibling at the same address therefore finds the dimmer in the lookup below.
					var dimmer = new Dimmer(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					dimmer.Properties = f.Properties;
					dimmer.DisplayOrder = f.DisplayOrder;
					LightMem lightMemScenes = null;

					// add to project
					project.ControllerObjects.Add(dimmer.Id, dimmer);

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "dim_set":
									// The set action targets the dimmer's raw address (f.Address),
									// not the probed key the dimmer may have received.
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), dimmer.SetAction = new SetControllerAction(id, se.Name, se.DisplayName, f.Address));
									break;
								case "light_mem":
									// If any object is already stored under the light_mem address,
									// the LightMem reuses that raw address as its Id; otherwise it
									// gets a free probed id. In both cases the LightMem is only
									// attached to the dimmer and is not added to
									// ControllerObjects, and the last light_mem sibling wins.
									ControllerObject co = null;
									project.ControllerObjects.TryGetValue(se.Address, out co);
									if (co != null)
										// Re-cast to light memory
										lightMemScenes = new LightMem(se.Address, se.Name, se.DisplayName);
									else
										// Map to disabled controller type
										lightMemScenes = new LightMem(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									break;
							}

					dimmer.Scenes = lightMemScenes;

					controllerObjects = new ControllerObject[] { dimmer };
					return true;
				}

				// Switch functions
				case "light_state":
				{
					// Built like the dimmer case: on and off actions come from siblings, and a
					// light_mem sibling is resolved the same way into Scenes.
					var onOffSwitch = new OnOffSwitch(OnOffSwitchType.LightBulb, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					onOffSwitch.Properties = f.Properties;
					onOffSwitch.DisplayOrder = f.DisplayOrder;
					LightMem ligthMemLightState = null;

					project.ControllerObjects.Add(onOffSwitch.Id, onOffSwitch);

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "light_on":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), onOffSwitch.OnAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "light_off":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), onOffSwitch.OffAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "light_mem":
									ControllerObject co = null;
									project.ControllerObjects.TryGetValue(se.Address, out co);
									if (co != null)
										ligthMemLightState = new LightMem(se.Address, se.Name, se.DisplayName);
									else
										// Map to disabled controller type
										ligthMemLightState = new LightMem(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									break;
							}

					onOffSwitch.Scenes = ligthMemLightState;
					controllerObjects = new ControllerObject[] { onOffSwitch };
					return true;
				}

				// mem_light_x functions
				case "memLightIn":
				{
					// The setting object and its action are both derived from the function's own
					// address, in separate dictionaries. The case label selects only the mode; the
					// next five cases repeat this for the other light and heat modes.
					var houseModusLightSetting = new HouseModusLightSetting(ModusSettingType.Home, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusLightSetting.Id, houseModusLightSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusLightSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusLightSetting };
					return true;
				}

				// mem_heat_x functions
				case "memHeatIn":
				{
					// Heat counterpart of memLightIn: HouseModusHeatSetting instead of the light
					// setting, with the same key handling.
					var houseModusHeatSetting = new HouseModusHeatSetting(ModusSettingType.Home, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusHeatSetting.Id, houseModusHeatSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusHeatSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusHeatSetting };
					return true;
				}

				// mem_light_x functions
				case "memLightNight":
				{
					var houseModusLightSetting = new HouseModusLightSetting(ModusSettingType.Night, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusLightSetting.Id, houseModusLightSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusLightSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusLightSetting };
					return true;
				}

				// mem_heat_x functions
				case "memHeatNight":
				{
					var houseModusHeatSetting = new HouseModusHeatSetting(ModusSettingType.Night, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusHeatSetting.Id, houseModusHeatSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusHeatSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusHeatSetting };
					return true;
				}

				// mem_light_x functions
				case "memLightVacation":
				{
					var houseModusLightSetting = new HouseModusLightSetting(ModusSettingType.Vacation, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusLightSetting.Id, houseModusLightSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusLightSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusLightSetting };
					return true;
				}

				// mem_heat_x functions
				case "memHeatVacation":
				{
					var houseModusHeatSetting = new HouseModusHeatSetting(ModusSettingType.Vacation, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusHeatSetting.Id, houseModusHeatSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusHeatSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusHeatSetting };
					return true;
				}

				// mem_light_x functions
				case "memLightAway":
				{
					var houseModusLightSetting = new HouseModusLightSetting(ModusSettingType.Away, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusLightSetting.Id, houseModusLightSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusLightSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusLightSetting };
					return true;
				}

				// mem_heat_x functions
				case "memHeatAway":
				{
					var houseModusHeatSetting = new HouseModusHeatSetting(ModusSettingType.Away, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					project.ControllerObjects.Add(houseModusHeatSetting.Id, houseModusHeatSetting);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), houseModusHeatSetting.Action = new ControllerAction(id, f.Name, f.DisplayName));
					controllerObjects = new ControllerObject[] { houseModusHeatSetting };
					return true;
				}
				// Light

				case "memLightRoomCurSc":
				{
					// Collects the room's scene, save-scene and all-on/off actions from its
					// subgroup, plus custom scenes. The room object is created and registered
					// after the scan.
					ControllerAction normalAction = null, dimmedAction = null, nightAction = null, awayAction = null,
						saveNormalAction = null, saveDimmedAction = null, saveNightAction = null, saveAwayAction = null,
						saveAction = null, allOnAction = null, allOffAction = null;
					List<CustomLightScene> customLightScenes = new List<CustomLightScene>();

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "LigthSc1Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), normalAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSaveSc1Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveNormalAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSc2Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), dimmedAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSaveSc2Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveDimmedAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSc3Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), nightAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSaveSc3Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveNightAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSc4Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), awayAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSaveSc4Room":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveAwayAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LigthSaveRoom":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LightOnRoom":
									// A light_all_on sibling in the same subgroup takes precedence
									// whatever the list order: continue moves on to the next
									// sibling without registering LightOnRoom. light_all_off
									// suppresses LightOffRoom the same way.
									if (siblings.Any(s => s.SubGroupId == f.SubGroupId && s.SubType == "light_all_on"))
										continue;
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), allOnAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "LightOffRoom":
									if (siblings.Any(s => s.SubGroupId == f.SubGroupId && s.SubType == "light_all_off"))
										continue;
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), allOffAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "light_all_on":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), allOnAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "light_all_off":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), allOffAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}
						else if (se.SubType == "CustomScene")
						{
							// The else pairs with the subgroup test, so CustomScene entries come
							// only from siblings in other subgroups of the same zone. Each one
							// becomes a set action that targets this room function's address.
							id = GetControllerActionId(project, se.Address);
							SetControllerAction setControllerAction = new SetControllerAction(id, se.Name, se.DisplayName, f.Address);
							CustomLightScene customLightScene = new CustomLightScene(setControllerAction, se.Properties, se.Image);
							customLightScenes.Add(customLightScene);
							project.ControllerActions.Add(id, setControllerAction);
						}

					// The room object is registered last, after all of its actions.
					var roomLightModus = new RoomLightModus(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(roomLightModus.Id, roomLightModus);

					roomLightModus.NormalAction = normalAction;
					roomLightModus.SaveNormalAction = saveNormalAction;
					roomLightModus.DimmedAction = dimmedAction;
					roomLightModus.SaveDimmedAction = saveDimmedAction;
					roomLightModus.NightAction = nightAction;
					roomLightModus.SaveNightAction = saveNightAction;
					roomLightModus.AwayAction = awayAction;
					roomLightModus.SaveAwayAction = saveAwayAction;
					roomLightModus.SaveAction = saveAction;
					roomLightModus.AllOnAction = allOnAction;
					roomLightModus.AllOffAction = allOffAction;
					roomLightModus.CustomLightScenes = customLightScenes;
					
					controllerObjects = new ControllerObject[] { roomLightModus };
					return true;
				}
				// Air Flow

				case "AirFlow":
				{
					// AirFlow scene actions come from the subgroup; an "AirFlowCurScene" sibling
					// produces the AirFlow object, which has no names.
					ControllerAction normalAction = null, dimmedAction = null, nightAction = null, awayAction = null, saveAction = null, allOnAction = null, allOffAction = null;
					AirFlow airFlow = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "AirFlowSc1":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), normalAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "AirFlowCurScene":
									// The AirFlow object's id is taken from GetControllerObjectId,
									// so it follows object-key collisions.
									airFlow = new AirFlow(GetControllerObjectId(project, se.Address), null, null);
									break;

								case "AirFlowSc2":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), dimmedAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "AirFlowSc3":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), nightAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "AirFlowSc4":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), awayAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "AirFlowSave":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "AirFlowOn":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), allOnAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "AirFlowOff":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), allOffAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					// id is reused here for the object key, overwriting the last action id.
					var airFlowModus = new AirFlowModus(id = GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(airFlowModus.Id, airFlowModus);
					
					// The AirFlow object is registered only when a sibling created it; its key was
					// probed during the scan, before the modus object was added.
					if (airFlow != null)
						project.ControllerObjects.Add(airFlow.Id, airFlow);
					
					airFlowModus.AirFlow = airFlow;
					airFlowModus.SetAction = new SetControllerAction(-1L, f.Name, f.DisplayName, f.Address);
					airFlowModus.NormalAction = normalAction;
					airFlowModus.DimmedAction = dimmedAction;
					airFlowModus.NightAction = nightAction;
					airFlowModus.AwayAction = awayAction;
					airFlowModus.SaveAction = saveAction;
					airFlowModus.AllOnAction = allOnAction;
					airFlowModus.AllOffAction = allOffAction;

					// The array has two slots; the second is null when the subgroup has no
					// AirFlowCurScene function. The SetAction above, with id -1, targets the
					// function's address and is not stored in ControllerActions.
					controllerObjects = new ControllerObject[] { airFlowModus, airFlow };
					return true;
				}

				// pc house control functions

				case "memHomeAway":
				{
					// Each of the five house modes is an action from a same-subgroup sibling; a
					// mode without a sibling stays null on the HouseModus object.
					ControllerAction setInAction = null, setNightAction = null, setOutAction = null, setAwayAction = null, setVacationAction = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "house_in":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), setInAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "house_night":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), setNightAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "house_out":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), setOutAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "house_away":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), setAwayAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "house_vacation":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), setVacationAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					var houseModusSettings = new HouseModus(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(houseModusSettings.Id, houseModusSettings);

					houseModusSettings.InAction = setInAction;
					houseModusSettings.NightAction = setNightAction;
					houseModusSettings.OutAction = setOutAction;
					houseModusSettings.AwayAction = setAwayAction;
					houseModusSettings.VacationAction = setVacationAction;

					controllerObjects = new ControllerObject[] { houseModusSettings };
					return true;
				}

				// Pc House on/off control functions

				case "house_light_all_on":
				{
					// The On object and its action come from the same address. The off counterpart
					// below uses the label "light_house_all_off", which is matched exactly as
					// written.
					var allOn = new ControllerObjectAction(ActionType.On, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(allOn.Id, allOn);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), allOn.Action = new ControllerAction(id, f.Name, f.DisplayName));
					
					controllerObjects = new ControllerObject[] { allOn };
					return true;
				}
				
				case "light_house_all_off":
				{
					var allOff = new ControllerObjectAction(ActionType.Off, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(allOff.Id, allOff);
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), allOff.Action = new ControllerAction(id, f.Name, f.DisplayName));
					
					controllerObjects = new ControllerObject[] { allOff };
					return true;
				}
				
				case "RoomState":
				{
					ControllerAction resetAction = null;

					// The object is created with a null friendly name, while the reset action
					// carries DisplayName.
					var roomStateResetAction = new RoomState(GetControllerObjectId(project, f.Address), f.Name, null);

					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), resetAction = new ControllerAction(id, f.Name, f.DisplayName));
					roomStateResetAction.ResetAction = resetAction;
					// add to project
					project.ControllerObjects.Add(roomStateResetAction.Id, roomStateResetAction);
					
					controllerObjects = new ControllerObject[] { roomStateResetAction };

					return true;
				}

				// ************ ALARM CONTROLS ************

				#region Pc alarm type control functions

				case "AlarmState":
				{
					// Gathers the alarm's parts from its subgroup: a reset action, a pre-alarm
					// countdown, condition and enabled objects, up to four valid modes keyed 0 to
					// 3, and one timeout object per mode.
					ControllerAction alarmReset = null;
					AlarmCountdown countdown = null;
					ControllerObject alarmCond = null;
					ControllerObject alarmEnabled = null;

					// Keys 0 to 3 mirror the numeric suffix of the AlarmValidMode_n subtypes; a
					// later duplicate subtype replaces the earlier entry.
					var alarmValidModes = new Dictionary<int, AlarmValidMode>(4);
					AlarmValidMode AlarmValidModeSC = null;
					AlarmValidMode AlarmValidModeH = null;
					AlarmValidMode AlarmValidModeA = null;
					AlarmValidMode AlarmValidModeV = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "AlarmReset":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), alarmReset = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "PreAlarm":
									countdown = new AlarmCountdown(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(countdown.Id, countdown);
									break;
								case "AlarmCondCnt":
									alarmCond = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(alarmCond.Id, alarmCond);
									break;
								case "AlarmEnabled":
									alarmEnabled = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(alarmEnabled.Id, alarmEnabled);
									break;
								// the 4 below is Modes
								case "AlarmValidMode_0":
									AlarmValidModeSC = new AlarmValidMode(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(AlarmValidModeSC.Id, AlarmValidModeSC);
									alarmValidModes[0] = AlarmValidModeSC;
									break;
								case "AlarmValidMode_1":
									AlarmValidModeH = new AlarmValidMode(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(AlarmValidModeH.Id, AlarmValidModeH);
									alarmValidModes[1] = AlarmValidModeH;	
									break;
								case "AlarmValidMode_2":
									AlarmValidModeA = new AlarmValidMode(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(AlarmValidModeA.Id, AlarmValidModeA);
									alarmValidModes[2] = AlarmValidModeA;									
									break;
								case "AlarmValidMode_3":
									AlarmValidModeV = new AlarmValidMode(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(AlarmValidModeV.Id, AlarmValidModeV);
									alarmValidModes[3] = AlarmValidModeV;
									break;
								// the 4 below is Modes TimeOut
								case "AlarmValidTime_0":
								{
									// A timeout is attached only if its mode was seen earlier in
									// sibling order. It is registered in ControllerObjects either
									// way.
									var alarmValidTime = new AlarmValidTime(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(alarmValidTime.Id, alarmValidTime);
									if (AlarmValidModeSC != null)
										AlarmValidModeSC.AlarmValidTime = alarmValidTime;
									break;
								}
								case "AlarmValidTime_1":
								{
									var alarmValidTime = new AlarmValidTime(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(alarmValidTime.Id, alarmValidTime);
									if (AlarmValidModeH != null)
										AlarmValidModeH.AlarmValidTime = alarmValidTime;
									break;
								}
								case "AlarmValidTime_2":
								{
									var alarmValidTime = new AlarmValidTime(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(alarmValidTime.Id, alarmValidTime);
									if (AlarmValidModeA != null)
										AlarmValidModeA.AlarmValidTime = alarmValidTime;
									break;
								}
								case "AlarmValidTime_3":
								{
									var alarmValidTime = new AlarmValidTime(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerObjects.Add(alarmValidTime.Id, alarmValidTime);
									if (AlarmValidModeV != null)
										AlarmValidModeV.AlarmValidTime = alarmValidTime;
									break;
								}
							}


					#region Find out what type of alarm this is

					var alarmType = AlarmTypeCodes.Unknown;
					string alarmName;

					// Properties in the form "code:name" are split at the first colon. Example:
					// "3:Kitchen" gives the code 3 as AlarmTypeCodes and the name "Kitchen". A
					// non-numeric prefix leaves the type Unknown but still uses the suffix. Null
					// or colon-free Properties fall back to DisplayName.
					if (f.Properties != null)
					{
						int split = f.Properties.IndexOf(":");

						if (split != -1)
						{
							alarmName = f.Properties.Substring(split + 1);
							if (int.TryParse(f.Properties.Substring(0, split), out int at))
								alarmType = (AlarmTypeCodes)at;
						}
						else
							alarmName = f.DisplayName;
					}
					else
						alarmName = f.DisplayName;

					#endregion

					var alarm = new Alarm(AlarmType.Unknown, alarmType, GetControllerObjectId(project, f.Address), f.Name, alarmName);

					project.ControllerObjects.Add(alarm.Id, alarm);

					// The alarm comes first in the returned array, followed by its countdown,
					// enabled flag and condition object, then the modes and their timeouts.
					var cos = new List<ControllerObject>();
					cos.Add(alarm);

					if (countdown != null)
					{
						alarm.Countdown = countdown;
						countdown.Alarm = alarm;
						cos.Add(countdown);
					}

					if (alarmEnabled != null)
					{
						alarm.AlarmEnabled = alarmEnabled;
						cos.Add(alarmEnabled);
					}

					if (alarmCond != null)
					{
						alarm.AlarmCondCnt = alarmCond;
						cos.Add(alarmCond);
					}

					// The dictionary is assigned even when it is empty.
					alarm.AlarmValidModes = alarmValidModes;
					if (alarmValidModes.Any())
					{
						var validModes = alarmValidModes.Values;
						cos.AddRange(validModes);
						cos.AddRange(validModes.Select(avm => avm.AlarmValidTime));
					}


					alarm.ResetAction = alarmReset;

					controllerObjects = cos.ToArray();

					return true;
				}

				case "ZoneAlarmState":
				case "ZoneAlarmPresent":
				case "ZoneAlarmNormal":
				case "ZoneAlarmEmergency":
				case "ZoneAlarmAssistance":
				{
					ControllerAction alarmReset = null;

					// The alarm type comes from the subtype name through AlarmUtils. The reset
					// action shares the alarm's address.
					var alarm = new Alarm(AlarmUtils.GetAlarmTypeByFunctionName(functionType), AlarmTypeCodes.Unknown, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), alarmReset = new ControllerAction(id, f.Name, f.DisplayName));

					alarm.ResetAction = alarmReset;

					// add to project
					project.ControllerObjects.Add(alarm.Id, alarm);

					controllerObjects = new ControllerObject[] { alarm };

					return true;
				}
					
				case "FridgeState":
				{
					// Fridge alarms register only the object; no reset action is created.
					var alarm = new Alarm(AlarmType.Refrigirator, AlarmTypeCodes.Unknown, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(alarm.Id, alarm);

					controllerObjects = new ControllerObject[] { alarm };

					return true;
				}

				#endregion

				case "HeatRelay":
				case "HeatRelayVeltelioHomeAutomationServiceVeltelioGuid":
				{
					// Both labels produce the same HeatRelay with no actions.
					var result = new HeatRelay(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					
					// add to project
					project.ControllerObjects.Add(result.Id, result);

					controllerObjects = new ControllerObject[] { result };
					return true;
				}

				case "metOutsideTemp":
				case "temp_out":
				{
					// Both outside-temperature labels map to one Outside sensor.
					var temperatureSensor = new TemperatureSensor(TemperatureSensorType.Outside, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(temperatureSensor.Id, temperatureSensor);

					controllerObjects = new ControllerObject[] { temperatureSensor };
					return true;
				}

				case "SavingFunctionRelay":
				{
					var savingFunction = new SavingFunction(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(savingFunction.Id, savingFunction);

					controllerObjects = new ControllerObject[] { savingFunction };
					return true;
				}

				case "Thermostat":
				{
					LastHourHeating lastHourHeating = null;

					var thermostat = new Thermostat(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					// SetRx is searched across all siblings in the zone, ignoring case and
					// subgroup, and is linked only when exactly one exists. Knx receives the
					// object whose Id equals that address, or null when none is registered yet.
					// Only functions converted earlier in the zone can match.
					var knxFn = siblings.Where(k => k.SubType.Equals("SetRx", StringComparison.OrdinalIgnoreCase)).ToList();
					if (knxFn?.Count() == 1)
					{
						var co = project.ControllerObjects.Where(c => c.Value.Id == knxFn[0].Address).FirstOrDefault();
						thermostat.Knx = co.Value;
						thermostat.IsKnxType = true;
					}

					project.ControllerObjects.Add(thermostat.Id, thermostat);

					// LastHourHeating uses the sibling's raw address as its Id and is returned
					// with the thermostat, but it is not added to ControllerObjects.
					foreach (ProjectFunction s in siblings)
						if (s.SubGroupId == f.SubGroupId)
							if (s.SubType == "LastHourHeating")
								lastHourHeating = new LastHourHeating(s.Address, s.Name, s.DisplayName);

					thermostat.LastHourHeating = lastHourHeating;

					if (lastHourHeating != null)
						controllerObjects = new ControllerObject[] { thermostat, lastHourHeating };
					else
						controllerObjects = new ControllerObject[] { thermostat };
					
					// Properties "low|high" set the temperature range when both parts parse
					// through TryParseInvariantDouble. Example: "10|28" gives 10 to 28. Anything
					// else falls through to the 5 to 35 default below.
					if (f.Properties != null)
					{
						string[] limitations = f.Properties.Split('|');
						if (limitations.Length == 2 &&
						    limitations[0].TryParseInvariantDouble(out var toplow) &&
						    limitations[1].TryParseInvariantDouble(out var tophigh))
						{
							thermostat.MinTemperature = toplow;
							thermostat.MaxTemperature = tophigh;
							return (true);
						}
					}

					thermostat.MinTemperature = 5;
					thermostat.MaxTemperature = 35;
					return true;
				}

				case "ThermSc":
				{
					// A "SetHeat" sibling becomes the activate action, and the function's own
					// address becomes the set action; the last SetHeat sibling wins.
					var thermostatSettings = new ThermostatModusSettings(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					ControllerAction activateAction = null;

					// add to project
					project.ControllerObjects.Add(thermostatSettings.Id, thermostatSettings);
					controllerObjects = new ControllerObject[] { thermostatSettings };

					foreach (ProjectFunction se in siblings)
					{
						if (se.SubGroupId == f.SubGroupId && se.SubType == "SetHeat")
							project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), activateAction = new ControllerAction(id, se.Name, se.DisplayName));
					}

					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), thermostatSettings.SetAction = new ControllerAction(id, f.Name, f.DisplayName));
					thermostatSettings.ActivateAction = activateAction;
					
					return true;
				}
				
				case "ThermCur":
				case "HeatCur":
				{
					// The three heat-scene actions are registered for both labels.
					ControllerAction savingAction = null, comfortAction = null, frostProtectionAction = null;
					
					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
						{
							switch (se.SubType)
							{
								case "HeatScene2":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), savingAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "HeatScene1":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), comfortAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "HeatScene3":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), frostProtectionAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}
						}

					var thermostatModus = new ThermostatModus(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(thermostatModus.Id, thermostatModus);

					// HeatCur marks the object as a saving function and leaves the
					// frost-protection action unattached, although it is registered. ThermCur
					// attaches it.
					thermostatModus.SavingAction = savingAction;
					thermostatModus.ComfortAction = comfortAction;

					// Saving function
					if (functionType.Equals("HeatCur", StringComparison.OrdinalIgnoreCase))
						thermostatModus.IsSavingFunction = true;
					else // ThermCur
						thermostatModus.FrostProtectionAction = frostProtectionAction;

					controllerObjects = new ControllerObject[] { thermostatModus };
					return true;
				}
				
				case "mem_cur_heat_sc":
				{
					// If the subgroup also has a ThermCur function, this one returns false and
					// registers nothing, leaving the thermostat modus to the ThermCur case.
					var isLossControl = true;
					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId && se.SubType == "ThermCur")
							isLossControl = false;

					if (isLossControl == false)
					{
						controllerObjects = null;
						return false;
					}

					{
						// The scene actions are set actions that target this function's address,
						// and the resulting object carries the function's ZoneId.
						SetControllerAction savingAction = null, comfortAction = null, frostProtectionAction = null;

						foreach (ProjectFunction se in siblings)
							if (se.SubGroupId == f.SubGroupId)
								switch (se.SubType)
								{
									case "HeatScene1":
										project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), comfortAction = new SetControllerAction(id, se.Name, se.DisplayName, f.Address));
										break;
									case "HeatScene2":
										project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), savingAction = new SetControllerAction(id, se.Name, se.DisplayName, f.Address));
										break;
									case "HeatScene3":
										project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), frostProtectionAction = new SetControllerAction(id, se.Name, se.DisplayName, f.Address));
										break;
								}

						var houseThermostatModus = new HouseThermostatModus(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
						houseThermostatModus.ZoneId = f.ZoneId;

						// add to project
						project.ControllerObjects.Add(houseThermostatModus.Id, houseThermostatModus);

						houseThermostatModus.SavingAction = savingAction;
						houseThermostatModus.ComfortAction = comfortAction;
						houseThermostatModus.FrostProtectionAction = frostProtectionAction;

						controllerObjects = new ControllerObject[] { houseThermostatModus };
						return true;
					}
				}

				case "IsMinMax":
				{
					// The actual, min and max value objects get probed ids but are not added to
					// ControllerObjects, so repeated probes for one address return the same id.
					var minMaxSensor = new MinMaxSensor(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					ControllerAction lowestAction = null, maxValueAction = null, activateAction = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "TempMinMax":
								case "TempMinMaxVeltelioHomeAutomationServiceVeltelioGuid":
									minMaxSensor.ActualValue = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									break;
								case "MinValue":
									minMaxSensor.MinValue = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									// TryParse leaves min at 0 when Properties is null or not an
									// integer. Example: "-20" gives -20 and "abc" gives 0.
									int min = 0;
									// Extract limitations for the MinValue object - this is stored in the fn.Properties field
									int.TryParse(se.Properties, out min);
									minMaxSensor.LowestMinValue = min;
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), lowestAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "MaxValue":
									minMaxSensor.MaxValue = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), maxValueAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "CheckMinMax":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), activateAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					minMaxSensor.ActivateAction = activateAction;
					minMaxSensor.SetMinValueAction = lowestAction;
					minMaxSensor.SetMaxValueAction = maxValueAction;
					// add to project
					project.ControllerObjects.Add(minMaxSensor.Id, minMaxSensor);

					controllerObjects = new ControllerObject[] { minMaxSensor };
					return true;
				}
				
				case "alarmStatus":
				{
					// Plain alarm input with no function type or properties; doorStatus below
					// differs only in its BinaryInputType.
					var sensor = new BinaryInput(BinaryInputType.Alarm, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, null, null);

					// add to project
					project.ControllerObjects.Add(sensor.Id, sensor);

					controllerObjects = new ControllerObject[] { sensor };
					return true;
				}

				case "doorStatus":
				{
					var sensor = new BinaryInput(BinaryInputType.Door, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, null, null);

					// add to project
					project.ControllerObjects.Add(sensor.Id, sensor);

					controllerObjects = new ControllerObject[] { sensor };
					return true;
				}

				case "NotShow_analougeStatus":
				case "analougeStatus":
				{
					// Only the two analogue function types are accepted; any other type returns
					// false before anything is registered.
					if (f.Type != (int) ApiFunctionType.AnalougeStatus && f.Type != (int) ApiFunctionType.AnalougeUnit)
					{
						controllerObjects = null;
						return false;
					}

					var analougeType = BinaryInputType.AnalougeStatus;
					if (f.Type == (int) ApiFunctionType.AnalougeUnit)
						analougeType = BinaryInputType.Unit;

					var analougeStatus = new BinaryInput(analougeType, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, (ApiFunctionType?) f.Type, f.Properties);
					analougeStatus.DisplayOrder = f.DisplayOrder;
					analougeStatus.SubType = f.SubType;

					// add to project
					project.ControllerObjects.Add(analougeStatus.Id, analougeStatus);

					controllerObjects = new ControllerObject[] { analougeStatus };
					return true;
				}

				case "Watt":
				{
					// Passes "W" where the analogue case passes the function's properties, and
					// then also copies Properties.
					var watt = new BinaryInput(BinaryInputType.Watt, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, (ApiFunctionType) f.Type, "W");
					watt.Properties = f.Properties;
					watt.DisplayOrder = f.DisplayOrder;
					watt.SubType = f.SubType;

					// add to project
					project.ControllerObjects.Add(watt.Id, watt);

					controllerObjects = new ControllerObject[] { watt };
					return true;
				}

				case "MeterReader":
				{
					// Links start null; GroupApiFunctions fills them once the zone's tariff and
					// power-cost objects are known.
					var meterReader = new MeterReader(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					meterReader.Tariff24h = null;
					meterReader.PowerCost = null;

					// add to project
					project.ControllerObjects.Add(meterReader.Id, meterReader);
					
					controllerObjects = new ControllerObject[] { meterReader };
					return true;
				}

				case "PowerCost":
				{
					var powerCost = new PowerCost(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(powerCost.Id, powerCost);

					controllerObjects = new ControllerObject[] { powerCost };
					return true;
				}

				case "Tariff24h":
				{
					var tariff24h = new Tariff24h(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					
					// add to project
					project.ControllerObjects.Add(tariff24h.Id, tariff24h);

					controllerObjects = new ControllerObject[] { tariff24h };
					return true;
				}

				case "NotShow_binaryStatus":
				case "binaryStatus":
				{
					// Shown and NotShow variants share this branch, and SubType keeps the variant
					// so the difference is preserved.
					var binaryStatus = new BinaryInput(BinaryInputType.BinaryStatus, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, null, null);
					binaryStatus.Properties = f.Properties;
					binaryStatus.DisplayOrder = f.DisplayOrder;
					binaryStatus.SubType = f.SubType;

					// Find the timestamp of this object in the siblings
					foreach (ProjectFunction projectFunction in siblings)
					{
						if (projectFunction.SubGroupId == f.SubGroupId)
						{
							// A timestamp sibling needs the matching subtype and the TimeStamp
							// function type. It is attached to the input but not registered, and
							// the last match wins.
							if (projectFunction.SubType == "timestamp" || projectFunction.SubType == "NotShow_timestamp")
							{
								if (projectFunction.Type == (int) ApiFunctionType.TimeStamp)
								{
									binaryStatus.Timestamp = new ControllerObject(GetControllerObjectId(project, projectFunction.Address), projectFunction.Name, projectFunction.DisplayName);
									binaryStatus.Timestamp.SubType = projectFunction.SubType;
								}
							}
						}
					}

					// add to project
					project.ControllerObjects.Add(binaryStatus.Id, binaryStatus);

					controllerObjects = new ControllerObject[] { binaryStatus };
					return true;
				}

				case "NotShow_outputStatus":
				case "outputStatus":
				{
					// The on and off actions are registered and attached; the NotShow variants of
					// each subtype behave the same.
					ControllerAction actionOn = null, actionOff = null;
					ControllerObject delay = null;

					var outputStatus = new BinaryInput(BinaryInputType.OutputStatus, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, null, null);
					outputStatus.Properties = f.Properties;
					outputStatus.DisplayOrder = f.DisplayOrder;
					outputStatus.SubType = f.SubType;

					foreach (ProjectFunction projectFunction in siblings)
						if (projectFunction.SubGroupId == f.SubGroupId)
						{
							switch (projectFunction.SubType)
							{
								case "outputOn":
								case "NotShow_outputOn":
									project.ControllerActions.Add(id = GetControllerActionId(project, projectFunction.Address),
										actionOn = new ControllerAction(id, projectFunction.Name, projectFunction.DisplayName));
									outputStatus.ActionOn = actionOn;
									break;
								case "outputOff":
								case "NotShow_outputOff":
									project.ControllerActions.Add(id = GetControllerActionId(project, projectFunction.Address),
										actionOff = new ControllerAction(id, projectFunction.Name, projectFunction.DisplayName));
									outputStatus.ActionOff = actionOff;
									break;
								case "outputDelay":
								case "NotShow_outputDelay":
								{
									// The delay object uses the sibling's raw address, is typed
									// Delay, and is not added to ControllerObjects.
									delay = new ControllerObject(projectFunction.Address, projectFunction.Name, projectFunction.DisplayName);
									delay.Type = ControllerObjectType.Delay;
									delay.SubType = projectFunction.SubType;
									outputStatus.Delay = delay;
									break;
								}
							}
						}

					// add to project
					project.ControllerObjects.Add(outputStatus.Id, outputStatus);

					controllerObjects = new ControllerObject[] { outputStatus };
					return true;
				}

				case "timer_heat":
				{
					// Single-object scheduler; the light and blinds schedulers below follow the
					// same shape.
					var scheduler = new ThermostatScheduler(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(scheduler.Id, scheduler);

					controllerObjects = new ControllerObject[] { scheduler };
					return true;
				}

				case "LigthTimerRoom":
				{
					var scheduler = new LightScheduler(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					
					// add to project
					project.ControllerObjects.Add(scheduler.Id, scheduler);

					controllerObjects = new ControllerObject[] { scheduler };
					return true;
				}

				case "timer_jal":
				{
					var scheduler = new UBlindsScheduler(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(scheduler.Id, scheduler);

					controllerObjects = new ControllerObject[] { scheduler };
					return true;
				}

				case "timer_win":
				{
					var scheduler = new UBlindsScheduler(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					// Only the window variant marks the blinds scheduler as motorized.
					scheduler.BlindsType = BlindsType.Motorized;

					// add to project
					project.ControllerObjects.Add(scheduler.Id, scheduler);

					controllerObjects = new ControllerObject[] { scheduler };
					return true;
				}

				// Heatpump general functions
				case "HpActSc":
				{
					// Gathers the heat pump's scene actions and three memory-backed set actions
					// from its subgroup.
					ControllerAction cmfAction = null, saveAction = null, offAction = null, settingAction = null;

					ControllerObject tempMem = null, ccMem = null, fanMem = null;
					
					SetControllerAction setTempScAction = null, setCoolHeatScAction = null, setFanScAction = null;
				
					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
						{
							switch (se.SubType)
							{
								case "HPSC1":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), cmfAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "HPSC2":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), saveAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "HPSCOff":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), offAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "HpSave":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), settingAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "HpTempSc":
									// A memory object is created only when its raw address is not
									// already a key. Otherwise the local stays null, and the
									// pump's matching memory property is left null.
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										tempMem = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										tempMem.Type = ControllerObjectType.Memory;
										project.ControllerObjects.Add(tempMem.Id, tempMem);
									}
									// The set action carries id -1 but is stored under a probed
									// key, and it targets the sibling's own address.
									project.ControllerActions.Add(GetControllerActionId(project, se.Address), setTempScAction = new SetControllerAction(-1L, se.Name, se.DisplayName, se.Address));
									break;
								case "HpCoolHeatSc":
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										ccMem = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										ccMem.Type = ControllerObjectType.Memory;
										project.ControllerObjects.Add(ccMem.Id, ccMem);
									}
									project.ControllerActions.Add(GetControllerActionId(project, se.Address), setCoolHeatScAction = new SetControllerAction(-1L, se.Name, se.DisplayName, se.Address));
									break;
								case "HpFanSc":
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										fanMem = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										fanMem.Type = ControllerObjectType.Memory;
										project.ControllerObjects.Add(fanMem.Id, fanMem);
									}
									project.ControllerActions.Add(GetControllerActionId(project, se.Address), setFanScAction = new SetControllerAction(-1L, se.Name, se.DisplayName, se.Address));
									break;
							}
						}

					var heatingPump = new HeatingPump(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					heatingPump.SavingAction = saveAction;
					heatingPump.ComfortAction = cmfAction;
					heatingPump.OffAction = offAction;
					heatingPump.SaveSettingAction = settingAction;
					heatingPump.SetHpTempScAction = setTempScAction;
					heatingPump.SetHpCoolHeatScAction = setCoolHeatScAction;
					heatingPump.SetHpFanScAction = setFanScAction;
					heatingPump.HpTempScMemory = tempMem;
					heatingPump.HpCoolHeatScMemory = ccMem;
					heatingPump.HpFanScMemory = fanMem;
					// add to project
					project.ControllerObjects.Add(heatingPump.Id, heatingPump);
					controllerObjects = new ControllerObject[] { heatingPump };
					return true;
				}

				// Heatpump Temperature control
				case "HpSetTemp":
				{
					ControllerAction actionUp = null, actionDown = null;

					var heatingPumpThermostat = new HeatingPumpThermostat(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(heatingPumpThermostat.Id, heatingPumpThermostat);

					// A fixed 16 to 30 range applies; Properties is not read for heat pumps.
					heatingPumpThermostat.MinTemperature = 16;
					heatingPumpThermostat.MaxTemperature = 30;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "HpSetValue":
									// Unlike the memory set actions above, this one targets the
									// thermostat function's address.
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), heatingPumpThermostat.SetAction = new SetControllerAction(id, se.Name, se.DisplayName, f.Address));
									break;

								case "HpIncTemp":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), actionUp = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "HpDecTemp":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), actionDown = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					heatingPumpThermostat.IncAction = actionUp;
					heatingPumpThermostat.DecAction = actionDown;

					controllerObjects = new ControllerObject[] { heatingPumpThermostat };
					return true;
				}
					
				// Heatpump fans control
				case "HpFanState":
				{
					ControllerAction autoAction = null, lowAction = null, highAction = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "HPAuto":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), autoAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "HPLow":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), lowAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "HPHigh":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), highAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					var heatingPumpFan = new HeatingPumpFan(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(heatingPumpFan.Id, heatingPumpFan);

					heatingPumpFan.AutoAction = autoAction;
					heatingPumpFan.LowAction = lowAction;
					heatingPumpFan.HighAction = highAction;

					controllerObjects = new ControllerObject[] { heatingPumpFan };
					return true;
				}

				// Heatpump cooling/heating control
				case "HpCoolHeatState":
				{
					ControllerAction coolAction = null, heatAction = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "HPCool":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), coolAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "HPHeat":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), heatAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					var heatingPumpCoolHeat = new HeatingPumpCoolHeat(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(heatingPumpCoolHeat.Id, heatingPumpCoolHeat);

					heatingPumpCoolHeat.CoolAction = coolAction;
					heatingPumpCoolHeat.HeatAction = heatAction;

					controllerObjects = new ControllerObject[] { heatingPumpCoolHeat };
					return true;
				}

				case "Macro":
				case "Execute":
				{
					// Properties null or "false" (compared ignoring case) filters the macro out
					// before anything is registered.
					if (f.Properties == null || f.Properties.Equals("false", StringComparison.CurrentCultureIgnoreCase))
					{
						controllerObjects = null;
						return false;
					}

					// InitializeFunctions creates the zone entry before conversion, so this lookup
					// finds a zone; its Name may be unset if only that method created it.
					var macroControllerObject = new MacroControllerObjectAction(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, f.Image, project.Zones[f.ZoneId].Name);
					
					// add to project
					project.ControllerObjects.Add(macroControllerObject.Id, macroControllerObject);
					
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), macroControllerObject.Action = new ControllerAction(id, f.Name, f.DisplayName));

					controllerObjects = new ControllerObject[] { macroControllerObject };
					return true;
				}

				case "TunerStart":
				{
					ControllerObject tunerVolume = null;
					ControllerObject currentChannel = null;
					SetControllerAction setTunerVolumeAction = null;
					ControllerAction tunerVolumeAction = null;
					ControllerAction volInc = null;
					ControllerAction volDec = null;
					ControllerAction startAction = null;
					ControllerAction stopAction = null;
					ControllerAction chInc = null;
					ControllerAction chDec = null;

					// The start action comes from the function itself; the other controls and the
					// channel list come from siblings.
					var tuner = new Tuner(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// Start
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), startAction = new ControllerAction(id, f.Name, f.DisplayName));

					foreach (ProjectFunction se in siblings)
					{
						if (se.SubGroupId == f.SubGroupId)
						{
							switch (se.SubType)
							{
								// Current channel
								case "CurTunerCh":
									currentChannel = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									break;
								// Tuner volume
								case "TunerVolume":
									id = GetControllerActionId(project, se.Address);
									tunerVolumeAction = new ControllerAction(id, se.Name, se.DisplayName);
									tunerVolume = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
									break;
								// Tuner set volume
								case "TunerSetVolume":
									id = GetControllerActionId(project, se.Address);
									setTunerVolumeAction = new SetControllerAction(id, se.Name, se.DisplayName, -1L);
									break;
								case "TunerChDec":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), chDec = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "TunerChInc":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), chInc = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "TunerStop":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), stopAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "TunerVolDec":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), volDec = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "TunerVolInc":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), volInc = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}
						}

						// This test sits outside the subgroup test, so channel actions come from
						// every TunerChannel function in the zone.
						if (se.SubType == "TunerChannel")
						{
							id = GetControllerActionId(project, se.Address);
							var channel = new ControllerAction(id, se.Name, se.DisplayName) { Image = se.Image, Properties = se.Properties };
							tuner.TunerChannels.Add(channel);
							project.ControllerActions.Add(id, channel);
						}
					}

					// The volume actions are registered only when both the volume and the
					// set-volume siblings exist; ValueId then links the set action to the volume
					// action.
					if (tunerVolumeAction != null && setTunerVolumeAction != null)
					{
						setTunerVolumeAction.ValueId = tunerVolumeAction.Id;
						project.ControllerActions.Add(setTunerVolumeAction.Id, setTunerVolumeAction);
						project.ControllerActions.Add(tunerVolumeAction.Id, tunerVolumeAction);
						tuner.SetTunerVolumeAction = setTunerVolumeAction;
					}
					tuner.CurrentChannel = currentChannel;
					tuner.TunerVolume = tunerVolume;

					tuner.ChDecAction = chDec;
					tuner.ChIncAction = chInc;
					tuner.StartAction = startAction;
					tuner.StopAction = stopAction;
					tuner.VolDec = volDec;
					tuner.VolInc = volInc;

					if (tuner.TunerChannels.Count > 0)
					{
						// Channels sort by Properties left-padded with '0' to the longest length,
						// so numeric strings order by value. Example: "2" and "10" compare as "02"
						// and "10".
						int maxLength = tuner.TunerChannels.Max(x => x.Properties.Length);
						tuner.TunerChannels = tuner.TunerChannels.OrderBy(x => x.Properties.PadLeft(maxLength, '0')).ToList();
					}
					
					project.ControllerObjects.Add(tuner.Id, tuner);

					controllerObjects = new ControllerObject[] { tuner };
					return true;
				}

				case "ErrorMode":
				{
					// The warning carries the name of the zone it belongs to; the zone lookup
					// depends on InitializeFunctions having created the entry.
					Zone zone = project.Zones[f.ZoneId];
					var zoneWarning = new ZoneWarning(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName, zone.Name);
					
					// add to project
					project.ControllerObjects.Add(zoneWarning.Id, zoneWarning);
					controllerObjects = new ControllerObject[] { zoneWarning };
					return true;
				}
				
				case "SonosAux":
				{
					var sonosAux = new SonosAux(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);

					// add to project
					project.ControllerObjects.Add(sonosAux.Id, sonosAux);

					// The AUX action shares the object's address.
					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), sonosAux.AuxAction = new ControllerAction(id, f.Name, f.DisplayName));

					controllerObjects = new ControllerObject[] { sonosAux };
					return true;
				}
				
				case "GoogleTimer":
				{
					var googleTimer = new GoogleTimer(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					// The object is typed Timer after construction.
					googleTimer.Type = ControllerObjectType.Timer;
					// add to project
					project.ControllerObjects.Add(googleTimer.Id, googleTimer);
					controllerObjects = new ControllerObject[] { googleTimer };
					return true;
				}

				case "CamTimeStamp":
				{
					// Properties is stored so InitializeDevices can match this object to a camera
					// by id string.
					var controllerObjectAction = new ControllerObjectAction(ActionType.On, GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					controllerObjectAction.Properties = f.Properties;

					// The snapshot action must share both the subgroup and the Properties value;
					// the last match becomes the object's Action.
					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId && f.Properties == se.Properties && se.SubType == "CamSnapShot")
							project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), controllerObjectAction.Action = new ControllerAction(id, se.Name, se.DisplayName));

					// add to project
					project.ControllerObjects.Add(controllerObjectAction.Id, controllerObjectAction);

					controllerObjects = new ControllerObject[] { controllerObjectAction };
					return true;
				}

				// Car charger - function group

				case "MemChargeState":
				{
					// Charge power and on-state reuse an object already stored under the raw
					// address, or else create and register a new memory object.
					ControllerObject chargePower = null, isCharging = null;
					ControllerAction chargeOn = null, chargeOff = null;

					foreach (ProjectFunction se in siblings)
						if (se.SubGroupId == f.SubGroupId)
							switch (se.SubType)
							{
								case "MemChargePwr":
									// A reused object keeps its existing type; only newly created
									// ones are typed Memory here.
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										chargePower = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										chargePower.Type = ControllerObjectType.Memory;
										project.ControllerObjects.Add(chargePower.Id, chargePower);
									}
									else
										project.ControllerObjects.TryGetValue(se.Address, out chargePower);
									break;

								case "MemChargeOn":
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										isCharging = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										isCharging.Type = ControllerObjectType.Memory;
										project.ControllerObjects.Add(isCharging.Id, isCharging);
									}
									else
										project.ControllerObjects.TryGetValue(se.Address, out isCharging);
									break;

								case "ChOn":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), chargeOn = new ControllerAction(id, se.Name, se.DisplayName));
									break;

								case "ChOff":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), chargeOff = new ControllerAction(id, se.Name, se.DisplayName));
									break;
							}

					var carCharger = new CarCharger(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					carCharger.ZoneId = f.ZoneId;
					// add to project
					project.ControllerObjects.Add(carCharger.Id, carCharger);

					carCharger.ChargeOnAction = chargeOn;
					carCharger.ChargeOffAction = chargeOff;
					carCharger.ChargeOn = isCharging;
					carCharger.ChargePower = chargePower;
					
					controllerObjects = new ControllerObject[] { carCharger };
					return true;
				}

				case "LightSensor":
				{
					// The sensor object itself is typed Memory.
					var lightSensor = new BlindsLightSensor(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					lightSensor.Type = ControllerObjectType.Memory;

					ControllerObject enableLightSensor = null, lightLimit = null;

					// Siblings are filtered by zone rather than subgroup, which here matches every
					// sibling because the caller groups by zone.
					foreach (ProjectFunction se in siblings)
						if (se.ZoneId == f.ZoneId)
							switch (se.SubType)
							{
								case "lightLimit":
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										lightLimit = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										lightLimit.Type = ControllerObjectType.Memory;
										project.ControllerObjects.Add(lightLimit.Id, lightLimit);
									}
									else
										project.ControllerObjects.TryGetValue(se.Address, out lightLimit);
									lightSensor.LightLimit = lightLimit;
									// The limit and enable set-actions use raw addresses and are
									// not stored in ControllerActions. Only the increment and
									// decrement actions are registered.
									lightSensor.SetLightLimitAction = new ControllerAction(se.Address, se.Name, se.DisplayName);
									break;
								case "DecLightLimit":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), lightSensor.DecLightLimitAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "IncLightLimit":
									project.ControllerActions.Add(id = GetControllerActionId(project, se.Address), lightSensor.IncLightLimitAction = new ControllerAction(id, se.Name, se.DisplayName));
									break;
								case "EnableLightSensor":
									if (!project.ControllerObjects.ContainsKey(se.Address))
									{
										enableLightSensor = new ControllerObject(GetControllerObjectId(project, se.Address), se.Name, se.DisplayName);
										project.ControllerObjects.Add(enableLightSensor.Id, enableLightSensor);
									}
									else
										project.ControllerObjects.TryGetValue(se.Address, out enableLightSensor);
									lightSensor.EnableSensor = enableLightSensor;
									lightSensor.SetEnableSensorAction = new ControllerAction(se.Address, se.Name, se.DisplayName);
									break;
							}
					
					// add to project
					project.ControllerObjects.Add(lightSensor.Id, lightSensor);

					controllerObjects = new ControllerObject[] { lightSensor };
					return true;
				}

				case "DefaultSetting":
				{
					ControllerAction resetAction = null;

					// Same shape as RoomState: the object has a null friendly name and its reset
					// action shares the address.
					var defaultSetting = new DefaultSetting(GetControllerObjectId(project, f.Address), f.Name, null);

					project.ControllerActions.Add(id = GetControllerActionId(project, f.Address), resetAction = new ControllerAction(id, f.Name, f.DisplayName));
					defaultSetting.ResetAction = resetAction;
					// add to project
					project.ControllerObjects.Add(defaultSetting.Id, defaultSetting);
					
					controllerObjects = new ControllerObject[] { defaultSetting };

					return true;
				}
				
				case "txtSunRise":
				{
					// Sunrise and sunset text objects have no actions.
					var sunRise = new SunRise(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					
					// add to project
					project.ControllerObjects.Add(sunRise.Id, sunRise);

					controllerObjects = new ControllerObject[] { sunRise };
					return true;
				}

				case "txtSunSet":
				{
					var sunSet = new SunSet(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName);
					
					// add to project
					project.ControllerObjects.Add(sunSet.Id, sunSet);

					controllerObjects = new ControllerObject[] { sunSet };
					return true;
				}

				default:
				{
					// Unknown subtypes with function type 0 are dropped. Any other type becomes a
					// plain ControllerObject, so unrecognised functions still appear in the zone.
					if (f.Type == 0)
					{
						controllerObjects = null;
						return false;
					}

					// generic controller object
					controllerObjects = new ControllerObject[] { new ControllerObject(GetControllerObjectId(project, f.Address), f.Name, f.DisplayName) };

					// add to project
					project.ControllerObjects.Add(controllerObjects[0].Id, controllerObjects[0]);

					return true;
				}
			}
		}

		#endregion

	}
}
