/*
 * Defines the JSON shapes that System.Text.Json uses to read an order listing and an access-token
 * reply. The order root class holds the items, customer profile, shipping data (address and
 * per-item logistics), a package attachment with shipped packages, and totals. The nested classes
 * are filled only when they are reached from that root. Every property has a JsonPropertyName
 * equal to its own name, so keys must match exactly under the serializer's default case-sensitive
 * matching. Fields whose JSON shape is not modelled are typed object, which System.Text.Json fills
 * with a JsonElement, or with null for a JSON null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Common.Model.DB.Dramelio
{
    public class Address
    {
        [JsonPropertyName("addressType")]
        public string addressType { get; set; }

        [JsonPropertyName("receiverName")]
        public string receiverName { get; set; }

        [JsonPropertyName("addressId")]
        public string addressId { get; set; }

        [JsonPropertyName("postalCode")]
        public string postalCode { get; set; }

        [JsonPropertyName("city")]
        public string city { get; set; }

        [JsonPropertyName("state")]
        public string state { get; set; }

        [JsonPropertyName("country")]
        public string country { get; set; }

        [JsonPropertyName("street")]
        public string street { get; set; }

        [JsonPropertyName("number")]
        public string number { get; set; }

        [JsonPropertyName("neighborhood")]
        public string neighborhood { get; set; }

        [JsonPropertyName("complement")]
        public string complement { get; set; }

        /// <summary>
        /// Typed object, so a string, number or nested object all deserialize without error;
        /// readers must check the JsonElement kind before using it.
        /// </summary>
        [JsonPropertyName("reference")]
        public object reference { get; set; }
    }

    /// <summary>
    /// Only email, the names and phone are typed as strings; the document and corporate fields stay
    /// object, so reading them means inspecting a JsonElement.
    /// </summary>
    public class ClientProfileData
    {
        [JsonPropertyName("id")]
        public object id { get; set; }

        [JsonPropertyName("email")]
        public string email { get; set; }

        [JsonPropertyName("firstName")]
        public string firstName { get; set; }

        [JsonPropertyName("lastName")]
        public string lastName { get; set; }

        [JsonPropertyName("documentType")]
        public object documentType { get; set; }

        [JsonPropertyName("document")]
        public object document { get; set; }

        [JsonPropertyName("phone")]
        public string phone { get; set; }

        [JsonPropertyName("corporateName")]
        public object corporateName { get; set; }

        [JsonPropertyName("tradeName")]
        public object tradeName { get; set; }

        [JsonPropertyName("corporateDocument")]
        public object corporateDocument { get; set; }

        [JsonPropertyName("stateInscription")]
        public object stateInscription { get; set; }

        [JsonPropertyName("corporatePhone")]
        public object corporatePhone { get; set; }

        /// <summary>
        /// isCorporate is a non-nullable bool: a missing key leaves false, while a JSON null makes
        /// deserialization throw.
        /// </summary>
        [JsonPropertyName("isCorporate")]
        public bool isCorporate { get; set; }

        [JsonPropertyName("userProfileId")]
        public object userProfileId { get; set; }
    }

    public class CourierStatus
    {
        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("finished")]
        public bool finished { get; set; }
    }

    /// <summary>
    /// Used both for the order's item list and for each package's items, so package entries must
    /// fit this full shape; keys they lack keep the defaults 0, false or null.
    /// </summary>
    public class Item
    {
        [JsonPropertyName("id")]
        public string id { get; set; }

        /// <summary>
        /// An int, so a fractional JSON number such as 1.5 makes System.Text.Json throw, while
        /// price and unitMultiplier take decimals as double.
        /// </summary>
        [JsonPropertyName("quantity")]
        public int quantity { get; set; }

        [JsonPropertyName("seller")]
        public string seller { get; set; }

        [JsonPropertyName("price")]
        public double price { get; set; }

        [JsonPropertyName("measurementUnit")]
        public string measurementUnit { get; set; }

        [JsonPropertyName("unitMultiplier")]
        public double unitMultiplier { get; set; }

        [JsonPropertyName("isGift")]
        public bool isGift { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("priceTags")]
        public List<object> priceTags { get; set; }

        [JsonPropertyName("upc")]
        public object upc { get; set; }

        /// <summary>
        /// Typed object here, unlike the int itemIndex in LogisticsInfo, so any JSON type or null
        /// is accepted.
        /// </summary>
        [JsonPropertyName("itemIndex")]
        public object itemIndex { get; set; }
    }

    public class LogisticsInfo
    {
        /// <summary>
        /// Must be a JSON integer; a string or null here fails the whole response, not just this
        /// entry.
        /// </summary>
        [JsonPropertyName("itemIndex")]
        public int itemIndex { get; set; }

        [JsonPropertyName("selectedSla")]
        public string selectedSla { get; set; }

        /// <summary>
        /// lockTTL and shippingEstimate are kept as raw text and are never parsed into durations or
        /// dates.
        /// </summary>
        [JsonPropertyName("lockTTL")]
        public string lockTTL { get; set; }

        [JsonPropertyName("shippingEstimate")]
        public string shippingEstimate { get; set; }

        [JsonPropertyName("price")]
        public double price { get; set; }

        [JsonPropertyName("deliveryWindow")]
        public object deliveryWindow { get; set; }

        [JsonPropertyName("deliveryCompany")]
        public string deliveryCompany { get; set; }

        /// <summary>
        /// Parsed from an ISO 8601 string; a missing key leaves DateTime.MinValue, and a null or
        /// non-ISO text throws.
        /// </summary>
        [JsonPropertyName("shippingEstimateDate")]
        public DateTime shippingEstimateDate { get; set; }
    }

    /// <summary>
    /// A shipped package: courierStatus is a nested object and items reuses the full Item shape.
    /// </summary>
    public class Package
    {
        [JsonPropertyName("courier")]
        public string courier { get; set; }

        [JsonPropertyName("invoiceValue")]
        public double invoiceValue { get; set; }

        [JsonPropertyName("trackingNumber")]
        public string trackingNumber { get; set; }

        [JsonPropertyName("invoiceNumber")]
        public string invoiceNumber { get; set; }

        [JsonPropertyName("invoiceUrl")]
        public object invoiceUrl { get; set; }

        /// <summary>
        /// Same DateTime rule as above: absent gives DateTime.MinValue, null throws.
        /// </summary>
        [JsonPropertyName("issuanceDate")]
        public DateTime issuanceDate { get; set; }

        [JsonPropertyName("invoiceKey")]
        public object invoiceKey { get; set; }

        [JsonPropertyName("trackingUrl")]
        public string trackingUrl { get; set; }

        [JsonPropertyName("embeddedInvoice")]
        public string embeddedInvoice { get; set; }

        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("courierStatus")]
        public CourierStatus courierStatus { get; set; }

        [JsonPropertyName("items")]
        public List<Item> items { get; set; }

        [JsonPropertyName("urlTrackingLabel")]
        public object urlTrackingLabel { get; set; }
    }

    public class PackageAttachment
    {
        [JsonPropertyName("packages")]
        public List<Package> packages { get; set; }
    }

    /// <summary>
    /// Root of the order response; items, shippingData, packageAttachment and totals are reference
    /// types left null when their keys are absent, so readers must null-check before walking into
    /// them.
    /// </summary>
    public class ResponseGetOrders_Dramelio
    {
        [JsonPropertyName("id")]
        public string id { get; set; }

        [JsonPropertyName("marketplacePaymentValue")]
        public double marketplacePaymentValue { get; set; }

        [JsonPropertyName("items")]
        public List<Item> items { get; set; }

        [JsonPropertyName("clientProfileData")]
        public ClientProfileData clientProfileData { get; set; }

        [JsonPropertyName("shippingData")]
        public ShippingData shippingData { get; set; }

        [JsonPropertyName("openTextField")]
        public object openTextField { get; set; }

        /// <summary>
        /// creationDate and updateDate are non-nullable DateTime values, so a JSON null in either
        /// fails the entire order.
        /// </summary>
        [JsonPropertyName("creationDate")]
        public DateTime creationDate { get; set; }

        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("packageAttachment")]
        public PackageAttachment packageAttachment { get; set; }

        [JsonPropertyName("value")]
        public double value { get; set; }

        [JsonPropertyName("totals")]
        public List<Total> totals { get; set; }

        [JsonPropertyName("accountName")]
        public string accountName { get; set; }

        [JsonPropertyName("liquidated")]
        public object liquidated { get; set; }

        [JsonPropertyName("punishment")]
        public object punishment { get; set; }

        [JsonPropertyName("tags")]
        public List<object> tags { get; set; }

        [JsonPropertyName("updateDate")]
        public DateTime updateDate { get; set; }
    }

    public class ShippingData
    {
        [JsonPropertyName("id")]
        public object id { get; set; }

        [JsonPropertyName("address")]
        public Address address { get; set; }

        [JsonPropertyName("logisticsInfo")]
        public List<LogisticsInfo> logisticsInfo { get; set; }
    }

    public class Total
    {
        [JsonPropertyName("id")]
        public string id { get; set; }

        [JsonPropertyName("name")]
        public string name { get; set; }

        [JsonPropertyName("value")]
        public double value { get; set; }
    }

    /// <summary>
    /// Reply of the token endpoint; its first four fields follow the OAuth 2.0 token response,
    /// where expires_in counts seconds of validity.
    /// </summary>
    public class ResponseToken_Dramelio
    {
        [JsonPropertyName("access_token")]
        public string access_token { get; set; }

        [JsonPropertyName("token_type")]
        public string token_type { get; set; }

        [JsonPropertyName("expires_in")]
        public int expires_in { get; set; }

        [JsonPropertyName("scope")]
        public string scope { get; set; }

        [JsonPropertyName("user_id")]
        public string user_id { get; set; }

        /// <summary>
        /// A list of strings, so a single bare string under this key fails deserialization.
        /// </summary>
        [JsonPropertyName("organization")]
        public List<string> organization { get; set; }

        [JsonPropertyName("jti")]
        public string jti { get; set; }
    }
}
