/*
 * Request body listing the tracking numbers to query, serialized as tracking_numbers.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.Castores
{
    public class RequestCastores
    {
        [JsonPropertyName("tracking_numbers")]
        public List<string> tracking_numbers { get; set; }
    }
}
