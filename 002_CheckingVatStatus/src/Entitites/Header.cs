/*
 * Wrapper matching the JSON object under key "naglowek", which holds the FlatFileHeader.
 */
using Newtonsoft.Json;

namespace CheckingVatStatus.Entitites
{
    public class Header
    {
        [JsonProperty("naglowek")]
        public FlatFileHeader FlatFileHeader { get; set; }
    }
}
