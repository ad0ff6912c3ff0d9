/*
 * Maps the JSON array under key "maski" to a list of mask strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class Masks
    {
        [JsonProperty("maski")]
        public List<string> MasksList { get; set; }
    }
}
