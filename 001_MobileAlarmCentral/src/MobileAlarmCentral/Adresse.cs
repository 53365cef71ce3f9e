using System.Collections.Generic;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The address service's answer to a point search (MapPage): the addresses within the radius,
    /// named as the service names its fields.
    /// </summary>
    public class Adresse
    {
        public List<AdresseTreff> adresser { get; set; }
    }

    public class AdresseTreff
    {
        public string adressenavn { get; set; }

        public string nummer { get; set; }

        public string postnummer { get; set; }

        public string poststed { get; set; }

        public Representasjonspunkt representasjonspunkt { get; set; }
    }

    /// <summary>
    /// The point that stands for the address; MapPage parses lat and lon with the invariant culture.
    /// </summary>
    public class Representasjonspunkt
    {
        public string lat { get; set; }

        public string lon { get; set; }
    }
}
