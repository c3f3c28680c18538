/*
 * Holds a token response for Newtonsoft.Json, whose JsonProperty attributes map each snake_case
 * key onto a property. It includes the access and refresh tokens, their lifetimes as plain
 * integers, the token type, session state and scope.
 */
using Newtonsoft.Json;

namespace Entitis.Services.CSSRS
{
    public class ResponseTokenCSSRS
    {
        [JsonProperty("access_token")]
        public string access_token { get; set; }

        [JsonProperty("expires_in")]
        public int expires_in { get; set; }

        [JsonProperty("refresh_expires_in")]
        public int refresh_expires_in { get; set; }

        [JsonProperty("refresh_token")]
        public string refresh_token { get; set; }

        [JsonProperty("token_type")]
        public string token_type { get; set; }

        /// <summary>
        /// The key contains hyphens, which a C# identifier cannot, so the attribute maps it onto
        /// notbeforepolicy.
        /// </summary>
        [JsonProperty("not-before-policy")]
        public int notbeforepolicy { get; set; }

        [JsonProperty("session_state")]
        public string session_state { get; set; }

        [JsonProperty("scope")]
        public string scope { get; set; }
    }
}
