// Stands in for Android.Content.Res.Resources (Mono.Android): its NotFoundException, and string values from Resources/values/strings.xml.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static string GetStringValue(string name)
        {
            string file = ResourceIndex.ValuesFile("strings.xml");
            if (file == null) return null;
            // Each lookup reparses strings.xml; Android reads compiled resources, not XML text.
            return XDocument.Load(file).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
