/*
 * Token reply whose property names already equal the snake_case JSON keys, so no attributes are
 * needed.
 */
using System.Text.Json.Serialization;

namespace Entitis.Services.Fedex
{
    public class ResponseToken
    {
        public string access_token { get; set; }

        public string token_type { get; set; }

        public int expires_in { get; set; }

        public string scope { get; set; }
    }
}
