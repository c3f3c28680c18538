/*
 * Status request; the wire key is trackingNumer, spelled exactly as the attribute gives it.
 */
using System.Text.Json.Serialization;

namespace Entitis.Services.Sendex
{
    public class RequestStatus
    {

        [JsonPropertyName("parcel_id")]
        public int parcel_id { get; set; }

        [JsonPropertyName("trackingNumer")]
        public string trackingNumer { get; set; }
    }

}
