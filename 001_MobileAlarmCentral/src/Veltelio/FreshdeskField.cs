/*
 * Data shape for a field definition with id, name, label and description, and choices kept as a
 * raw JSON array or object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Veltelio
{
    public class FreshdeskField
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public JContainer Choices { get; set; }
    }
}
