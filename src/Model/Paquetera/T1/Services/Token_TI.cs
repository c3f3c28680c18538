/*
 * Data shapes for the two T1 replies read in mdlT1: a tracking result (ResponseTI with a list of
 * Detail rows) and a token grant (Response_Token_TI). The attributes come from System.Text.Json.
 * The shown callers deserialize with Newtonsoft, which ignores JsonPropertyName and binds by C#
 * property name without regard to case. Every attribute name here except one equals its property
 * name.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
namespace Entitis.Model.Paquetera.T1.Services
{
    /// <summary>
    /// Top-level tracking reply; details carries one entry per tracking record returned.
    /// </summary>
    public class ResponseTI
    {
        [JsonPropertyName("success")]
        public bool success { get; set; }

        [JsonPropertyName("message")]
        public string message { get; set; }

        /// <summary>
        /// Declared as object, so the error value is taken in whatever JSON shape it arrives.
        /// </summary>
        [JsonPropertyName("error")]
        public object error { get; set; }

        [JsonPropertyName("details")]
        public System.Collections.Generic.List<Detail> details { get; set; }        
    }

    public class Detail
    {

        [JsonPropertyName("id_seller")]
        public int id_seller { get; set; }

        [JsonPropertyName("codigo")]
        public string codigo { get; set; }

        [JsonPropertyName("descripcion")]
        public string descripcion { get; set; }

        [JsonPropertyName("familia_interna")]
        public string familia_interna { get; set; }

        [JsonPropertyName("familia_generica")]
        public string familia_generica { get; set; }

        [JsonPropertyName("guia")]
        public string guia { get; set; }

        [JsonPropertyName("fecha")]
        public string fecha { get; set; }

        [JsonPropertyName("recibe")]
        public object recibe { get; set; }

        [JsonPropertyName("direccion")]
        public object direccion { get; set; }

        [JsonPropertyName("fecha_estimada")]
        public string fecha_estimada { get; set; }

        [JsonPropertyName("id_mensajeria")]
        public int id_mensajeria { get; set; }

        [JsonPropertyName("hora")]
        public string hora { get; set; }

        [JsonPropertyName("guia_retorno")]
        public object guia_retorno { get; set; }
    }

    /// <summary>
    /// Only access_token is read by mdlT1; the expiry and refresh fields are mapped but not
    /// consulted there.
    /// </summary>
    public class Response_Token_TI
    {
        [JsonPropertyName("access_token")]
        public string access_token { get; set; }

        [JsonPropertyName("expires_in")]
        public int expires_in { get; set; }

        [JsonPropertyName("refresh_expires_in")]
        public int refresh_expires_in { get; set; }

        [JsonPropertyName("refresh_token")]
        public string refresh_token { get; set; }

        [JsonPropertyName("token_type")]
        public string token_type { get; set; }

        /// <summary>
        /// Under the Newtonsoft call in mdlT1 the hyphenated key does not match this property name,
        /// so the value is left at 0.
        /// </summary>
        [JsonPropertyName("not-before-policy")]
        public int notbeforepolicy { get; set; }

        [JsonPropertyName("session_state")]
        public string session_state { get; set; }

        [JsonPropertyName("scope")]
        public string scope { get; set; }
    }
}
