/*
 * Request body that lists tracking numbers, each wrapped twice. One number serializes as
 * {"trackingInfo":[{"trackingNumberInfo":{"trackingNumber":"123"}}],"includeDetailedScans":false}
 * when the flag is left at its default.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.Fedex.requestFDX
{
    public class requestFDX
    {
        [JsonPropertyName("trackingInfo")]
        public List<TrackingInfo> trackingInfo { get; set; }

        [JsonPropertyName("includeDetailedScans")]
        public bool includeDetailedScans { get; set; }
    }

    public class TrackingInfo
    {
        [JsonPropertyName("trackingNumberInfo")]
        public TrackingNumberInfo_ trackingNumberInfo { get; set; }
    }
    public class TrackingNumberInfo_
    {
        [JsonPropertyName("trackingNumber")]
        public string trackingNumber { get; set; }
    }



}
