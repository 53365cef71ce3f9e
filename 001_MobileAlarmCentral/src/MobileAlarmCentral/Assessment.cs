/*
 * Holds one assessment of a service recipient as returned by the server, and turns its progress
 * into a ring chart for display. GetAssesmentsList is an instance method that does not use the
 * instance's own fields. It builds a GET query from the id lists and KeyStore.DepartmentId, sends
 * it through NetworkHelper and deserializes the reply into new Assessment objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Series;

namespace MobileAlarmCentral
{
    public class Assessment // (Value object)
    {
        public int id { get; set; }

        public int departmentId { get; set; }

        public int serviceRecipientId { get; set; }

        public string name { get; set; }

        public DateTime? deadLine { get; set; }

        public string lifeSituation { get; set; }

        public string lifeSituationColor { get; set; }

        public string assessmentType { get; set; }

        public int? progress { get; set; }


        /// <summary>
        /// A null progress formats as an empty string, so this is false only when no progress value
        /// is present; a progress of 0 still shows the chart.
        /// </summary>
        public bool progressChartIsVisible
        {
            get
            {
                return !string.IsNullOrEmpty(progress.ToString());
            }
        }

        /// <summary>
        /// Built anew on each read as a ring with a 60% inner diameter: a green slice for progress
        /// and a red slice for the rest up to 100, with labels and ticks suppressed, starting at
        /// 270 degrees. A progress of 30 gives slices of 30 and 70; null counts as 0, so the ring
        /// is all red.
        /// </summary>
        public PlotModel plotModel
        {
            get
            {
                int _progress = progress.GetValueOrDefault();

                var model = new PlotModel();
                var series = new PieSeries { InnerDiameter = 0.6 };
                series.Slices.Add(new PieSlice("", _progress) { IsExploded = false, Fill = OxyColors.Green });
                series.Slices.Add(new PieSlice("", 100- _progress) { IsExploded = false, Fill = OxyColors.Red });
                series.OutsideLabelFormat = "";
                series.TickHorizontalLength = 0;
                series.TickRadialLength = 0;
                series.StartAngle = 270;

                model.Series.Add(series);

                return model;

            }     
        }

        /// <summary>
        /// The id lists are joined into the query as given. On any exception the message is printed
        /// and the empty list created before the request is returned.
        /// </summary>
        public async Task<List<Assessment>> GetAssesmentsList(List<string> assesmentIds, List<int> serviceRecipientIds, List<string> epjIds) 
        {
            var networkHelper = new NetworkHelper();   
            var assessments = new List<Assessment>();

           try
            {
                var url = $@"Dorvovo/Assessment?{string.Join("&", assesmentIds)}&ServiceRecipientIds={string.Join(",", serviceRecipientIds)}&EpjIds={string.Join(",", epjIds)}&DepartmentId={KeyStore.DepartmentId}";

                var response = await networkHelper.SendRequest(url, HttpMethod.Get);
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                assessments = JsonConvert.DeserializeObject<List<Assessment>>(json, jsonSettings);

            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }

            return assessments;
        }
    }
}
