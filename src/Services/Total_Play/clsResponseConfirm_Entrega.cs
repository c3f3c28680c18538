/*
 * Delivery confirmation reply holding a list of additional order fields, each with a code, a type
 * and a value. value is declared as string, so a non-text JSON value there makes deserialization
 * fail.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.Total_Play
{
    public class clsResponseConfirm_Entrega
    {
        [JsonPropertyName("order_additional_fields")]
        public List<OrderAdditionalField> order_additional_fields { get; set; }
    }
    public class OrderAdditionalField
    {
        [JsonPropertyName("code")]
        public string code { get; set; }

        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("value")]
        public string value { get; set; }
    }
}
