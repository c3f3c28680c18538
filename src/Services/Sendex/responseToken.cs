/*
 * Token reply; expires_in is an int, so a fractional or quoted number in the JSON makes
 * deserialization throw.
 */
using System.Text.Json.Serialization;

namespace Entitis.Services.Sendex
{
    public class responseToken
    {
        [JsonPropertyName("access_token")]
        public string access_token { get; set; }

        [JsonPropertyName("token_type")]
        public string token_type { get; set; }

        [JsonPropertyName("expires_in")]
        public int expires_in { get; set; }
    }

}
