/*
 * Represents a department as listed by the server, observable so a picker can bind to it and track
 * IsSelected. Every setter returns early on an unchanged value and raises OnPropertyChanged only
 * on real changes; names compare ordinally. GetDepartments is an instance method that fetches the
 * full list through NetworkHelper and deserializes it into new Department objects.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class Department : ObservableObject
    {
        private int _id;
        public int id
        {
            get { return _id;  }
            set {
                if (_id == value)
                    return;

                _id = value;
                OnPropertyChanged(nameof(id));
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

        /// <summary>
        /// Selection flag for the view; starts false.
        /// </summary>
        bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                    return;

                isSelected = value;

                OnPropertyChanged(nameof(IsSelected));
            }
        }


        /// <summary>
        /// Unlike the other fetches, this request sends no query parameters, so
        /// KeyStore.DepartmentId does not filter it. On any exception the error is printed and an
        /// empty list is returned.
        /// </summary>
        public async Task<List<Department>> GetDepartments()
        {
            var networkHelper = new NetworkHelper();   
            var departments = new List<Department>();

            try
            {
                var response = await networkHelper.SendRequest("Dorvovo/Department", HttpMethod.Get);
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                departments = JsonConvert.DeserializeObject<List<Department>>(json, jsonSettings);

            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return departments;
        }

    }
}
