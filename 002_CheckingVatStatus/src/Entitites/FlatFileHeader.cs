/*
 * Maps the flat file header's JSON keys "dataGenerowaniaDanych" (kept as a string) and
 * "liczbaTransformacji" (an integer).
 */
using Newtonsoft.Json;

namespace CheckingVatStatus.Entitites
{
    public class FlatFileHeader
    {
        [JsonProperty("dataGenerowaniaDanych")]
        public string GeneratedDataDate { get; set; }
        
        [JsonProperty("liczbaTransformacji")]
        public int TransformationCount { get; set; }
    }
}
