/*
 * Request and response bodies for a username/password token call and for a confirmation reply. The
 * confirmation's folio key lands in numOrden under both System.Text.Json and Newtonsoft.Json,
 * because the property carries an attribute for each.
 */
using Common.Model.DB.Dramelio;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Entitis.Cyritra
{
    public class requestTokenCredi
    {

        [JsonPropertyName("username")]
        public string username { get; set; }

        [JsonPropertyName("password")]
        public string password { get; set; }

    }

    public class responseTokenCredi
    {

        /// <summary>
        /// Only access_token is mapped; any other keys in the reply are ignored by default.
        /// </summary>
        [JsonPropertyName("access_token")]
        public string access_token { get; set; }

    }

    public class responseConfirmaCredi
    {

        [JsonPropertyName("folio")]
        [Newtonsoft.Json.JsonProperty("folio")]
        public string numOrden { get; set; }

        [JsonPropertyName("estado")]
        public string estado { get; set; }


    }

}
