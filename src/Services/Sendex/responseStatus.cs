/*
 * Status reply read with System.Text.Json, where responseStatus holds a Data list and a Result
 * list side by side. Each Datum names a tracking number and its latest situation. It also holds a
 * details list of situation, location and date entries. Each Result carries a numeric code and a
 * description. destination is typed object, so it arrives as a JsonElement, or as null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.Sendex
{
    public class Datum
    {
        [JsonPropertyName("trackingNumber")]
        public string trackingNumber { get; set; }

        [JsonPropertyName("destination")]
        public object destination { get; set; }

        [JsonPropertyName("lastSituation")]
        public LastSituation lastSituation { get; set; }

        [JsonPropertyName("details")]
        public List<Detail> details { get; set; }
    }

    public class Detail
    {
        [JsonPropertyName("situation")]
        public string situation { get; set; }

        [JsonPropertyName("location")]
        public string location { get; set; }

        [JsonPropertyName("date")]
        public DateTime date { get; set; }

    }

    public class LastSituation
    {
        [JsonPropertyName("situation")]
        public string situation { get; set; }
    }

    public class Result
    {
        [JsonPropertyName("result")]
        public int result { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }
    }

    public class responseStatus
    {
        [JsonPropertyName("Data")]
        public List<Datum> Data { get; set; }

        [JsonPropertyName("Result")]
        public List<Result> Result { get; set; }
    }


}
