/*
 * Carries the waybill string taken from a System.Text.Json response.
 */
using System.Text.Json.Serialization;

namespace Entitis.Services.Estafeta
{
    public class responseEstafeta
    {
        [JsonPropertyName("waybill")]
        public string waybill { get; set; }

    }

}
