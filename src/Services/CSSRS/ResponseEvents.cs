/*
 * Models an order response read with Newtonsoft.Json, plus a small status payload bound through
 * System.Text.Json attributes. Each Datum describes one order line: product, client, colocation
 * status, delivery data and package measures. It nests ClientData, ColocationStatus and a list of
 * Dimension_ objects. The file mixes two attribute families, and each attribute is honoured only
 * by the serializer it belongs to.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.CSSRS
{
    /// <summary>
    /// The status key is set with a System.Text.Json attribute, which Newtonsoft.Json does not
    /// read. Under Newtonsoft the property still binds, by its own name.
    /// </summary>
    public class requestCSSRS
    {
        [JsonPropertyName("status")]
        public string status { get; set; }
    }

    public class ClientData
    {
        [JsonProperty("id")]
        public string id { get; set; }

        [JsonProperty("fullname")]
        public string fullname { get; set; }

        [JsonProperty("email")]
        public string email { get; set; }
    }

    public class ColocationStatus
    {
        [JsonProperty("id")]
        public string id { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft.Json keeps whatever JSON arrives. Null stays null, a
        /// number or string becomes a boxed primitive, and an object becomes a JToken.
        /// </summary>
        [JsonProperty("reasonID")]
        public object reasonID { get; set; }

        [JsonProperty("reasonName")]
        public object reasonName { get; set; }
    }

    public class Datum
    {
        [JsonProperty("marketplace")]
        public string marketplace { get; set; }

        [JsonProperty("sellerID")]
        public string sellerID { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a JSON null here fails deserialization, while an absent key
        /// leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("purchase_date")]
        public DateTime purchase_date { get; set; }

        [JsonProperty("payment_status")]
        public object payment_status { get; set; }

        [JsonProperty("colocationId")]
        public string colocationId { get; set; }

        [JsonProperty("colocationStatus")]
        public ColocationStatus colocationStatus { get; set; }

        [JsonProperty("deliveryTrackId")]
        public object deliveryTrackId { get; set; }

        [JsonProperty("deliveryCarrierId")]
        public object deliveryCarrierId { get; set; }

        [JsonProperty("deliveryCarrierName")]
        public object deliveryCarrierName { get; set; }

        [JsonProperty("idProduct")]
        public string idProduct { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }

        [JsonProperty("sku")]
        public string sku { get; set; }

        [JsonProperty("idFulfillment")]
        public string idFulfillment { get; set; }

        [JsonProperty("universal_id")]
        public object universal_id { get; set; }

        [JsonProperty("productType")]
        public string productType { get; set; }

        [JsonProperty("deliveryType")]
        public string deliveryType { get; set; }

        /// <summary>
        /// Stored as a double, so an amount like 19.99 is held as the nearest binary value, not
        /// exactly.
        /// </summary>
        [JsonProperty("totalSale")]
        public double totalSale { get; set; }

        [JsonProperty("clientData")]
        public ClientData clientData { get; set; }

        [JsonProperty("shippingAddress")]
        public ShippingAddress shippingAddress { get; set; }

        /// <summary>
        /// Each entry holds whole-number measures only, since all four Dimension_ fields are int.
        /// </summary>
        [JsonProperty("dimensions")]
        public List<Dimension_> dimensions { get; set; }

        [JsonProperty("statusInvoice")]
        public string statusInvoice { get; set; }

        [JsonProperty("imageLinkThumbnail")]
        public string imageLinkThumbnail { get; set; }

        [JsonProperty("orderId")]
        public string orderId { get; set; }

        [JsonProperty("id")]
        public string id { get; set; }
    }

    public class Dimension_
    {
        [JsonProperty("height")]
        public int height { get; set; }

        [JsonProperty("width")]
        public int width { get; set; }

        [JsonProperty("depth")]
        public int depth { get; set; }

        [JsonProperty("weight")]
        public int weight { get; set; }
    }
}
