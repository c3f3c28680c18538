/*
 * Holds the single message field of a Cyritra confirmation response.
 */
using System.Text.Json.Serialization;

namespace Entitis.Services.Cyritra
{
    public class responseConfirm
    {
        [JsonPropertyName("message")]
        public string message { get; set; }
    }
}
