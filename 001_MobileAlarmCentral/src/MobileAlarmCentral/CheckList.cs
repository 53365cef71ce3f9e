/*
 * Models a checklist of checkpoints with its scoring setup (ResultProperty, its ResultOption
 * choices and ScoreRanges) and the computed flags a view binds to. It also holds calls that load
 * the checklists of an assessment and send an edited one back. The Show*Components flags all
 * derive from resultProperty.scoreType, and the status flags derive from counting checkpoints
 * marked Done. GetCheckLists and UpdateCheckList go through NetworkHelper, tag requests with
 * KeyStore.DepartmentId, and turn any exception into a printed message plus an empty list or
 * false. ResultOption raises change notifications, so edits made in the view are observed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;


namespace MobileAlarmCentral
{
    public class CheckList  
    {
        public string checklistResultsColor;

        public int id { get; set; }

        public IList<CheckPoint> checkPoints { get; set; }

        public ChecklistResults checklistResults { get; set; }

        public ResultProperty resultProperty { get; set; }

        
        /// <summary>
        /// True when the results carry a non-empty score; a missing checklistResults counts as no
        /// score.
        /// </summary>
        public bool ShowResultsView
        {
            get
            {
                return !string.IsNullOrEmpty(checklistResults?.score);
            }
        }
        /// <summary>
        /// Falls back to white when the results or their color are missing, so a binding always
        /// receives a non-empty color string.
        /// </summary>
        public string ChecklistResultsColor
        {
            get
            {
                if (string.IsNullOrEmpty(checklistResults?.color))
                    return "#FFFFFF";

                return checklistResults?.color;
            }

            set
            {
                checklistResultsColor = value;
            }
        }

        public string name { get; set; }

        public string shortName { get; set; }

        /// <summary>
        /// As a public getter, Json.NET includes it when UpdateCheckList serializes the checklist,
        /// so the request carries the department currently held in KeyStore.
        /// </summary>
        public int ChangedFromDepartmentId
        {
            get { return KeyStore.DepartmentId; } 
        }

        /// <summary>
        /// Empty string when resultProperty or its scoreType is null, which makes every
        /// Show*Components flag below false.
        /// </summary>
        public string scoreType
        {
            get
            {
                return resultProperty?.scoreType ?? "";
            }
        }

        /// <summary>
        /// Each of these four flags is an exact, case-sensitive match of scoreType against the name
        /// of one ResultPropertyScoreType member; ShowDateComponents matches Time.
        /// </summary>
        public bool ShowTextComponents
        {
            get
            {
                return scoreType?.Equals(nameof(ResultPropertyScoreType.Text).ToString()) ?? false;
            }
        }

        public bool ShowMultipleSelectionComponents
        {
            get
            {
                return scoreType?.Equals(nameof(ResultPropertyScoreType.MultipleSelection).ToString()) ?? false;
            }
        }
        public bool ShowScaleComponents
        {
            get
            {
                return scoreType?.Equals(nameof(ResultPropertyScoreType.Scale).ToString()) ?? false;
            }
        }

        public bool ShowDateComponents
        {
            get
            {
                return scoreType?.Equals(nameof(ResultPropertyScoreType.Time).ToString()) ?? false;
            }
        }

        /// <summary>
        /// Counts checkpoints whose CheckPointStatus equals "Done" and returns "Done" when all of
        /// them are, else done/total. For example, 2 of 5 done gives "2/5". An empty list gives 0
        /// == 0 and so returns "Done".
        /// </summary>
        public string status
        {
            get
            {
                var count = checkPoints.Count;
                var doneCount = 0;

                // Calculate done checkpoints
                foreach (var cp in checkPoints)
                {
                    if (cp.CheckPointStatus.Equals("Done"))
                        doneCount += 1;
                }

                if (doneCount == count)
                {
                    return "Done";
                }
                else
                {
                    return $"{doneCount}/{count}";
                }

            }
        }


        /// <summary>
        /// Both flags recompute status on each read and are exact opposites of each other.
        /// </summary>
        public bool statusStateDone
        {
            get
            {
                return status.Equals("Done");
            }
        }

        public bool statusStateInprogress
        {
            get
            {
                return !status.Equals("Done");
            }
        }

        // Hae lista tietyn tarkistuslistat
        public async Task<List<CheckList>> GetCheckLists(int assesmentIds)
        {
            // Loads the checklists of one assessment; the parameter is a single id, not a list. On
            // any exception the message is printed and the empty list created here is returned.
            var networkHelper = new NetworkHelper();   
            var checkList = new List<CheckList>();

            try
            {
                var url = $@"Dorvovo/Checklist?AssessmentIds={assesmentIds}&RequestedFromDepartmentId={KeyStore.DepartmentId}";

                var response = await networkHelper.SendRequest(url, HttpMethod.Get);
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                checkList = JsonConvert.DeserializeObject<List<CheckList>>(json, jsonSettings);

            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return checkList;
        }


        // Päivitä asetettu tarkistuslista
        public async Task<bool> UpdateCheckList(CheckList checkList)
        {
            // Null properties are left out of the body, so values that are null locally are not
            // sent as explicit nulls.
            var jsonSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            var content = new StringContent(JsonConvert.SerializeObject(checkList, jsonSettings), Encoding.UTF8, "application/json");

            var networkHelper = new NetworkHelper();
            try
            {
                var response = await networkHelper.SendRequest("dorvovo/UpdateChecklist", HttpMethod.Put, content);

                // True only for a success status. A failed status or any exception (printed below)
                // yields false, so a caller cannot tell the two apart.
                if(response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
                return false;
            }

        }
    }

    /// <summary>
    /// A selectable answer option of a checklist result. Each setter returns early when the value
    /// is unchanged, so OnPropertyChanged fires only on real changes; strings compare ordinally.
    /// </summary>
    public class ResultOption : ObservableObject
    {
        private int _order;

        public int order
        {
            get { return _order;  }
            set {
                if (_order == value)
                    return;

                _order = value;
                OnPropertyChanged(nameof(order));
            }
        }

        private string _name;

        public string name
        {
            get { return _name; }
            set {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;

                _name = value;
                OnPropertyChanged(nameof(name));
            }
        }

        private string _shortName;

        public string shortName
        {
            get { return _shortName; }
            set {
                if (string.Equals(_shortName, value, StringComparison.Ordinal))
                    return;

                _shortName = value;
                OnPropertyChanged(nameof(shortName));
            }
        }

        private bool _timeActivated;

        public bool timeActivated
        {
            get { return _timeActivated; }
            set {
                if (_timeActivated == value)
                    return;

                _timeActivated = value;
                OnPropertyChanged(nameof(timeActivated));
            }
        }
        
        /// <summary>
        /// Stored as given; no range is enforced on hour or minute here.
        /// </summary>
        private int _hour;

        public int hour
        {
            get { return _hour; }
            set {
                if (_hour == value) return;
                _hour = value;
                OnPropertyChanged(nameof(hour));
            }
        }

        private int _minute;

        public int minute
        {
            get { return _minute; }
            set {
                if (_minute == value) return;
                _minute = value;
                OnPropertyChanged(nameof(minute));
            }
        }
        // Onko valittu/pitääkö näyttää valittuna
        bool _selectedLocal;

        // Käytä kun tarvitaan tietoa mikä on valittu
        public bool _selected {
            get { return _selectedLocal; }
            set { 
                if (_selectedLocal == value) return;
                _selectedLocal = value;
                // Notifies under the name of the public property _selected, not the backing field
                // _selectedLocal.
                OnPropertyChanged(nameof(_selected));
            }
        }

    }

    /// <summary>
    /// Describes how a checklist is scored. scoreType selects which components CheckList shows,
    /// resultOptions hold the selectable answers, and scoreRanges list ranges that each carry a
    /// color.
    /// </summary>
    public class ResultProperty
    {
        public bool allowMultipleSelection { get; set; }

        public List<ResultOption> resultOptions { get; set; }

        public bool isDate { get; set; }

        public bool isDateWithTime { get; set; }

        public List<ScoreRanges> scoreRanges { get; set; }

        public string scoreType { get; set; }    }

    public class ScoreRanges
    {
        public int order { get; set; }
        public int minimum { get; set; }
        public double maximum { get; set; }
        public string color { get; set; }


        /// <summary>
        /// Label for the range: a single number when both bounds are equal, else minimum-maximum.
        /// Bounds of 3 and 3 give "3", while 1 and 5 give "1-5". Because maximum is a double, it is
        /// formatted with the current culture and may show decimals.
        /// </summary>
        public string name {
            get
            {
                if(minimum == maximum)
                {
                    return minimum.ToString();
                }
                else
                {
                    return $"{minimum.ToString()}-{ maximum.ToString()}";
                }
            }
        }


    }

}
