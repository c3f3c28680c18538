/*
 * Maps a CodigoEnvio shipment with System.Text.Json, rooted at ResponseCodigoEnvio. The root holds
 * price, status and codes, the From and To addresses, and the Item list. It also holds a
 * DeliveryInfo whose Receiver names who took the package, and a StatusHistory list whose Details
 * add receiver data, signature, picture and courier position. ActiveSetting rules and
 * RelatedShippings links complete it. Many fields are typed object, so their values stay as
 * JsonElement and readers must check the element kind first. Each key comes from a
 * JsonPropertyName attribute and is matched case-sensitively unless the serializer options enable
 * case-insensitive matching.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace Entitis.Services.CodigoEnvio
{
    /// <summary>
    /// A setting record attached to the shipment. id and apply_to_all are object, so a number,
    /// boolean or string all bind, while the created, updated and deleted markers keep their raw
    /// form.
    /// </summary>
    public class ActiveSetting
    {
        [JsonPropertyName("id")]
        public object id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("apply_to_all")]
        public object apply_to_all { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }

        [JsonPropertyName("message")]
        public string message { get; set; }

        [JsonPropertyName("created_at")]
        public string created_at { get; set; }

        [JsonPropertyName("updated_at")]
        public string updated_at { get; set; }

        [JsonPropertyName("deleted_at")]
        public object deleted_at { get; set; }

        [JsonPropertyName("laravel_through_key")]
        public string laravel_through_key { get; set; }
    }

    /// <summary>
    /// Holds numeric coordinates. From.coords and To.coords are declared object, so those payload
    /// values land as JsonElement and are not bound to this type.
    /// </summary>
    public class Coords
    {
        [JsonPropertyName("lat")]
        public double lat { get; set; }

        [JsonPropertyName("lng")]
        public double lng { get; set; }
    }

    /// <summary>
    /// Here lat and lng are strings, unlike in Coords, so they need parsing. A double.Parse under a
    /// culture that uses a comma as the decimal separator would misread a value like 19.43.
    /// </summary>
    public class CourierPosition
    {
        [JsonPropertyName("lat")]
        public string lat { get; set; }

        [JsonPropertyName("lng")]
        public string lng { get; set; }
    }

    public class DeliveryInfo
    {
        [JsonPropertyName("courier")]
        public string courier { get; set; }

        /// <summary>
        /// lat and lng are object here, so whatever the payload sends, whether number, string or
        /// null, is kept as a JsonElement or null.
        /// </summary>
        [JsonPropertyName("lat")]
        public object lat { get; set; }

        [JsonPropertyName("lng")]
        public object lng { get; set; }

        [JsonPropertyName("receiver")]
        public Receiver receiver { get; set; }
    }

    public class Details
    {
        [JsonPropertyName("receiverUid")]
        public string receiverUid { get; set; }

        [JsonPropertyName("receiverPhone")]
        public string receiverPhone { get; set; }

        [JsonPropertyName("courierPosition")]
        public CourierPosition courierPosition { get; set; }

        /// <summary>
        /// receiverTypeId is object, so both a numeric and a text identifier bind.
        /// </summary>
        [JsonPropertyName("receiverTypeId")]
        public object receiverTypeId { get; set; }

        [JsonPropertyName("receiverLastName")]
        public string receiverLastName { get; set; }

        [JsonPropertyName("receiverSignature")]
        public string receiverSignature { get; set; }

        [JsonPropertyName("receiverFirstName")]
        public string receiverFirstName { get; set; }

        [JsonPropertyName("receiverAddressExtra")]
        public string receiverAddressExtra { get; set; }

        [JsonPropertyName("receiverAddressNumber")]
        public string receiverAddressNumber { get; set; }

        [JsonPropertyName("receiverAddressStreet")]
        public string receiverAddressStreet { get; set; }

        /// <summary>
        /// reason and picture sit beside the receiver fields, so the single Details type serves
        /// every StatusHistory entry, and any keys the payload leaves out stay null.
        /// </summary>
        [JsonPropertyName("reason")]
        public string reason { get; set; }

        [JsonPropertyName("picture")]
        public string picture { get; set; }
    }

    /// <summary>
    /// Origin address block. contact, email and phone are strings, while placeId, instructions and
    /// coords are object and arrive as JsonElement.
    /// </summary>
    public class From
    {
        [JsonPropertyName("placeId")]
        public object placeId { get; set; }

        [JsonPropertyName("googlePlaceId")]
        public string googlePlaceId { get; set; }

        [JsonPropertyName("address")]
        public string address { get; set; }

        [JsonPropertyName("addressExtra")]
        public string addressExtra { get; set; }

        [JsonPropertyName("contact")]
        public string contact { get; set; }

        [JsonPropertyName("email")]
        public string email { get; set; }

        [JsonPropertyName("phone")]
        public string phone { get; set; }

        [JsonPropertyName("instructions")]
        public object instructions { get; set; }

        [JsonPropertyName("coords")]
        public object coords { get; set; }
    }

    /// <summary>
    /// Every measure and the quantity are object, so a quantity of 2 binds whether sent as the
    /// number 2 or the string "2". The reader must check the JsonElement kind before calling
    /// GetInt32 or GetString.
    /// </summary>
    public class Item
    {
        [JsonPropertyName("description")]
        public string description { get; set; }

        [JsonPropertyName("referenceCode")]
        public object referenceCode { get; set; }

        [JsonPropertyName("serialNumber")]
        public object serialNumber { get; set; }

        [JsonPropertyName("weight")]
        public object weight { get; set; }

        [JsonPropertyName("length")]
        public object length { get; set; }

        [JsonPropertyName("width")]
        public object width { get; set; }

        [JsonPropertyName("height")]
        public object height { get; set; }

        [JsonPropertyName("quantity")]
        public object quantity { get; set; }

        [JsonPropertyName("meta")]
        public object meta { get; set; }
    }

    public class Receiver
    {
        [JsonPropertyName("firstName")]
        public string firstName { get; set; }

        [JsonPropertyName("lastName")]
        public string lastName { get; set; }

        /// <summary>
        /// scannedInfo is object, so it can hold any nested JSON the payload supplies, as a
        /// JsonElement.
        /// </summary>
        [JsonPropertyName("scannedInfo")]
        public object scannedInfo { get; set; }
    }

    /// <summary>
    /// Links to earlier and later shipments, held as raw JsonElement values or null when absent.
    /// </summary>
    public class RelatedShippings
    {
        [JsonPropertyName("previous")]
        public object previous { get; set; }

        [JsonPropertyName("next")]
        public object next { get; set; }
    }

    public class ResponseCodigoEnvio
    {
        [JsonPropertyName("id")]
        public string id { get; set; }

        [JsonPropertyName("scheduledDate")]
        public object scheduledDate { get; set; }

        [JsonPropertyName("deliveryTimeRange")]
        public object deliveryTimeRange { get; set; }

        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("size")]
        public string size { get; set; }

        /// <summary>
        /// price and priceFormatted are both strings, so any arithmetic needs price parsed first.
        /// </summary>
        [JsonPropertyName("priceFormatted")]
        public string priceFormatted { get; set; }

        [JsonPropertyName("price")]
        public string price { get; set; }

        [JsonPropertyName("currency")]
        public string currency { get; set; }

        [JsonPropertyName("from")]
        public From from { get; set; }

        [JsonPropertyName("to")]
        public To to { get; set; }

        [JsonPropertyName("status")]
        public string status { get; set; }

        /// <summary>
        /// secretCode, hash and message are kept as plain strings with no processing in this type.
        /// </summary>
        [JsonPropertyName("secretCode")]
        public string secretCode { get; set; }

        [JsonPropertyName("internalCode")]
        public object internalCode { get; set; }

        [JsonPropertyName("internalOrderId")]
        public object internalOrderId { get; set; }

        [JsonPropertyName("description")]
        public object description { get; set; }

        [JsonPropertyName("hash")]
        public string hash { get; set; }

        [JsonPropertyName("message")]
        public string message { get; set; }

        /// <summary>
        /// extra and services are lists of object, so each element becomes a JsonElement whatever
        /// its shape.
        /// </summary>
        [JsonPropertyName("extra")]
        public List<object> extra { get; set; }

        [JsonPropertyName("conf")]
        public object conf { get; set; }

        [JsonPropertyName("deliveryInfo")]
        public DeliveryInfo deliveryInfo { get; set; }

        /// <summary>
        /// statusHistory keeps the payload order; nothing here sorts the entries by createdAt,
        /// which is a string.
        /// </summary>
        [JsonPropertyName("statusHistory")]
        public List<StatusHistory> statusHistory { get; set; }

        [JsonPropertyName("activeSettings")]
        public List<ActiveSetting> activeSettings { get; set; }

        [JsonPropertyName("services")]
        public List<object> services { get; set; }

        [JsonPropertyName("relatedShippings")]
        public RelatedShippings relatedShippings { get; set; }

        [JsonPropertyName("items")]
        public List<Item> items { get; set; }

        [JsonPropertyName("createdAt")]
        public string createdAt { get; set; }

        [JsonPropertyName("addressErrors")]
        public object addressErrors { get; set; }
    }

    /// <summary>
    /// A status entry pairs the status text with its Details and the createdAt string.
    /// </summary>
    public class StatusHistory
    {
        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("details")]
        public Details details { get; set; }

        [JsonPropertyName("createdAt")]
        public string createdAt { get; set; }
    }

    /// <summary>
    /// Destination address block; it mirrors From except that addressExtra is object here rather
    /// than string.
    /// </summary>
    public class To
    {
        [JsonPropertyName("placeId")]
        public object placeId { get; set; }

        [JsonPropertyName("googlePlaceId")]
        public string googlePlaceId { get; set; }

        [JsonPropertyName("address")]
        public string address { get; set; }

        [JsonPropertyName("addressExtra")]
        public object addressExtra { get; set; }

        [JsonPropertyName("contact")]
        public string contact { get; set; }

        [JsonPropertyName("email")]
        public string email { get; set; }

        [JsonPropertyName("phone")]
        public string phone { get; set; }

        [JsonPropertyName("instructions")]
        public object instructions { get; set; }

        [JsonPropertyName("coords")]
        public object coords { get; set; }
    }


}
