/*
 * Maps a tracking reply for System.Text.Json. responseFDX holds a transaction id and an Output,
 * whose completeTrackResults list pairs each tracking number with a list of TrackResult entries. A
 * TrackResult gathers the latest status, scan history, dates, package and shipment details,
 * service data, delivery details, and origin, destination and recipient locations, each as its own
 * nested type. Several address shapes repeat the same five fields under different class names, and
 * Contact and ReturnDetail carry no fields. Keys with no matching property are skipped on read, so
 * that extra data in the reply is dropped.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.Fedex
{
    /// <summary>
    /// Has the same five fields as Address, LastUpdatedDestinationAddress and the first five of
    /// ScanLocation. The classes are separate, so a change to one does not reach the others.
    /// </summary>
    public class ActualDeliveryAddress
    {
        [JsonPropertyName("city")]
        public string city { get; set; }

        [JsonPropertyName("stateOrProvinceCode")]
        public string stateOrProvinceCode { get; set; }

        [JsonPropertyName("countryCode")]
        public string countryCode { get; set; }

        /// <summary>
        /// A non-nullable bool, so the JSON must give true or false; a null or a quoted "true"
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("residential")]
        public bool residential { get; set; }

        [JsonPropertyName("countryName")]
        public string countryName { get; set; }
    }

    /// <summary>
    /// Lists other identifiers tied to the package; each PackageIdentifier can carry several values
    /// for one type.
    /// </summary>
    public class AdditionalTrackingInfo
    {
        [JsonPropertyName("nickname")]
        public string nickname { get; set; }

        [JsonPropertyName("packageIdentifiers")]
        public List<PackageIdentifier> packageIdentifiers { get; set; }

        [JsonPropertyName("hasAssociatedShipments")]
        public bool hasAssociatedShipments { get; set; }
    }

    public class Address
    {
        [JsonPropertyName("city")]
        public string city { get; set; }

        [JsonPropertyName("stateOrProvinceCode")]
        public string stateOrProvinceCode { get; set; }

        [JsonPropertyName("countryCode")]
        public string countryCode { get; set; }

        [JsonPropertyName("residential")]
        public bool residential { get; set; }

        [JsonPropertyName("countryName")]
        public string countryName { get; set; }
    }

    public class AvailableImage
    {
        [JsonPropertyName("type")]
        public string type { get; set; }
    }

    /// <summary>
    /// Pairs a tracking number with its list of results, so one number can carry more than one
    /// TrackResult.
    /// </summary>
    public class CompleteTrackResult
    {
        [JsonPropertyName("trackingNumber")]
        public string trackingNumber { get; set; }

        [JsonPropertyName("trackResults")]
        public List<TrackResult> trackResults { get; set; }
    }

    /// <summary>
    /// Has no members, so any content under a contact key is read past and dropped. An object is
    /// still created when the key holds one.
    /// </summary>
    public class Contact
    {
    }

    /// <summary>
    /// Tagged timestamp: type names which moment dateTime holds, so callers pick an entry from
    /// dateAndTimes by its type string.
    /// </summary>
    public class DateAndTime
    {
        [JsonPropertyName("type")]
        public string type { get; set; }

        /// <summary>
        /// Non-nullable, so a JSON null throws, and a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonPropertyName("dateTime")]
        public DateTime dateTime { get; set; }
    }

    public class DeliveryDetails
    {
        [JsonPropertyName("actualDeliveryAddress")]
        public ActualDeliveryAddress actualDeliveryAddress { get; set; }

        [JsonPropertyName("locationType")]
        public string locationType { get; set; }

        [JsonPropertyName("locationDescription")]
        public string locationDescription { get; set; }

        /// <summary>
        /// Declared as string, so the JSON must give this as quoted text. Under default options, a
        /// bare number such as 0 makes System.Text.Json throw.
        /// </summary>
        [JsonPropertyName("deliveryAttempts")]
        public string deliveryAttempts { get; set; }

        [JsonPropertyName("receivedByName")]
        public string receivedByName { get; set; }

        [JsonPropertyName("deliveryOptionEligibilityDetails")]
        public List<DeliveryOptionEligibilityDetail> deliveryOptionEligibilityDetails { get; set; }
    }

    public class DeliveryOptionEligibilityDetail
    {
        [JsonPropertyName("option")]
        public string option { get; set; }

        [JsonPropertyName("eligibility")]
        public string eligibility { get; set; }
    }

    public class DestinationLocation
    {
        [JsonPropertyName("locationContactAndAddress")]
        public LocationContactAndAddress locationContactAndAddress { get; set; }

        [JsonPropertyName("locationType")]
        public string locationType { get; set; }
    }

    /// <summary>
    /// The sizes are int, so a fractional value like 10.5 fails to deserialize. units names the
    /// measure the three numbers use.
    /// </summary>
    public class Dimension
    {
        [JsonPropertyName("length")]
        public int length { get; set; }

        [JsonPropertyName("width")]
        public int width { get; set; }

        [JsonPropertyName("height")]
        public int height { get; set; }

        [JsonPropertyName("units")]
        public string units { get; set; }
    }

    /// <summary>
    /// Wraps a single Window, with the same shape as StandardTransitTimeWindow.
    /// </summary>
    public class EstimatedDeliveryTimeWindow
    {
        [JsonPropertyName("window")]
        public Window window { get; set; }
    }

    public class LastUpdatedDestinationAddress
    {
        [JsonPropertyName("city")]
        public string city { get; set; }

        [JsonPropertyName("stateOrProvinceCode")]
        public string stateOrProvinceCode { get; set; }

        [JsonPropertyName("countryCode")]
        public string countryCode { get; set; }

        [JsonPropertyName("residential")]
        public bool residential { get; set; }

        [JsonPropertyName("countryName")]
        public string countryName { get; set; }
    }

    /// <summary>
    /// Current status summary: code and derivedCode are kept as text. scanLocation reuses the
    /// ScanLocation type that each ScanEvent also carries.
    /// </summary>
    public class LatestStatusDetail
    {
        [JsonPropertyName("code")]
        public string code { get; set; }

        [JsonPropertyName("derivedCode")]
        public string derivedCode { get; set; }

        [JsonPropertyName("statusByLocale")]
        public string statusByLocale { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }

        [JsonPropertyName("scanLocation")]
        public ScanLocation scanLocation { get; set; }
    }

    /// <summary>
    /// Shared by OriginLocation and DestinationLocation, which both reach their Address through
    /// this wrapper.
    /// </summary>
    public class LocationContactAndAddress
    {
        [JsonPropertyName("address")]
        public Address address { get; set; }
    }

    public class OriginLocation
    {
        [JsonPropertyName("locationContactAndAddress")]
        public LocationContactAndAddress locationContactAndAddress { get; set; }

        [JsonPropertyName("locationId")]
        public string locationId { get; set; }
    }

    /// <summary>
    /// Sits between the root and the per-number results. A null list here means the reply had no
    /// completeTrackResults key or gave it a null value.
    /// </summary>
    public class Output
    {
        [JsonPropertyName("completeTrackResults")]
        public List<CompleteTrackResult> completeTrackResults { get; set; }
    }

    public class PackageDetails
    {
        [JsonPropertyName("packagingDescription")]
        public PackagingDescription packagingDescription { get; set; }

        /// <summary>
        /// Both this and count are strings, so numeric order needs parsing first; as text, "2"
        /// sorts after "10".
        /// </summary>
        [JsonPropertyName("sequenceNumber")]
        public string sequenceNumber { get; set; }

        [JsonPropertyName("count")]
        public string count { get; set; }

        [JsonPropertyName("weightAndDimensions")]
        public WeightAndDimensions weightAndDimensions { get; set; }

        /// <summary>
        /// The element type is object, so System.Text.Json fills each entry with a JsonElement that
        /// callers must inspect themselves.
        /// </summary>
        [JsonPropertyName("packageContent")]
        public List<object> packageContent { get; set; }
    }

    /// <summary>
    /// values is a list, so one identifier type can carry several strings.
    /// </summary>
    public class PackageIdentifier
    {
        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("values")]
        public List<string> values { get; set; }

        [JsonPropertyName("trackingNumberUniqueId")]
        public string trackingNumberUniqueId { get; set; }

        [JsonPropertyName("carrierCode")]
        public string carrierCode { get; set; }
    }

    public class PackagingDescription
    {
        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }
    }

    /// <summary>
    /// Same shape as ShipperInformation; contact binds to the empty Contact type, so only address
    /// carries data.
    /// </summary>
    public class RecipientInformation
    {
        [JsonPropertyName("contact")]
        public Contact contact { get; set; }

        [JsonPropertyName("address")]
        public Address address { get; set; }
    }

    /// <summary>
    /// Empty, so any returnDetail content is read past and discarded.
    /// </summary>
    public class ReturnDetail
    {
    }

    /// <summary>
    /// Root of the reply; the data path runs through output, then completeTrackResults, then
    /// trackResults.
    /// </summary>
    public class responseFDX
    {
        [JsonPropertyName("transactionId")]
        public string transactionId { get; set; }

        [JsonPropertyName("output")]
        public Output output { get; set; }
    }

    /// <summary>
    /// One entry of the scan history in TrackResult.scanEvents. date is non-nullable, so a null
    /// timestamp in any event fails the whole read.
    /// </summary>
    public class ScanEvent
    {
        [JsonPropertyName("date")]
        public DateTime date { get; set; }

        [JsonPropertyName("eventType")]
        public string eventType { get; set; }

        [JsonPropertyName("eventDescription")]
        public string eventDescription { get; set; }

        [JsonPropertyName("exceptionCode")]
        public string exceptionCode { get; set; }

        [JsonPropertyName("exceptionDescription")]
        public string exceptionDescription { get; set; }

        [JsonPropertyName("scanLocation")]
        public ScanLocation scanLocation { get; set; }

        [JsonPropertyName("locationId")]
        public string locationId { get; set; }

        [JsonPropertyName("locationType")]
        public string locationType { get; set; }

        [JsonPropertyName("derivedStatusCode")]
        public string derivedStatusCode { get; set; }

        [JsonPropertyName("derivedStatus")]
        public string derivedStatus { get; set; }
    }

    /// <summary>
    /// Extends the five shared address fields with streetLines, a list that can hold several lines.
    /// postalCode is kept as text, so leading zeros survive.
    /// </summary>
    public class ScanLocation
    {
        [JsonPropertyName("city")]
        public string city { get; set; }

        [JsonPropertyName("stateOrProvinceCode")]
        public string stateOrProvinceCode { get; set; }

        [JsonPropertyName("countryCode")]
        public string countryCode { get; set; }

        [JsonPropertyName("residential")]
        public bool residential { get; set; }

        [JsonPropertyName("countryName")]
        public string countryName { get; set; }

        [JsonPropertyName("streetLines")]
        public List<string> streetLines { get; set; }

        [JsonPropertyName("postalCode")]
        public string postalCode { get; set; }
    }

    public class ServiceDetail
    {
        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }

        [JsonPropertyName("shortDescription")]
        public string shortDescription { get; set; }
    }

    /// <summary>
    /// weight is a list of value and unit pairs, each value kept as text.
    /// </summary>
    public class ShipmentDetails
    {
        [JsonPropertyName("possessionStatus")]
        public bool possessionStatus { get; set; }

        [JsonPropertyName("weight")]
        public List<Weight> weight { get; set; }
    }

    public class ShipperInformation
    {
        [JsonPropertyName("contact")]
        public Contact contact { get; set; }

        [JsonPropertyName("address")]
        public Address address { get; set; }
    }

    public class SpecialHandling
    {
        [JsonPropertyName("type")]
        public string type { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }

        [JsonPropertyName("paymentType")]
        public string paymentType { get; set; }
    }

    public class StandardTransitTimeWindow
    {
        [JsonPropertyName("window")]
        public Window window { get; set; }
    }

    /// <summary>
    /// Shares its type name stem with TrackingNumberInfo_ in the request namespace, but adds
    /// trackingNumberUniqueId and carrierCode.
    /// </summary>
    public class TrackingNumberInfo
    {
        [JsonPropertyName("trackingNumber")]
        public string trackingNumber { get; set; }

        [JsonPropertyName("trackingNumberUniqueId")]
        public string trackingNumberUniqueId { get; set; }

        [JsonPropertyName("carrierCode")]
        public string carrierCode { get; set; }
    }

    /// <summary>
    /// Every member is a reference type, so any key missing from the reply leaves it null, and
    /// callers must null-check each step of these chains.
    /// </summary>
    public class TrackResult
    {
        [JsonPropertyName("trackingNumberInfo")]
        public TrackingNumberInfo trackingNumberInfo { get; set; }

        [JsonPropertyName("additionalTrackingInfo")]
        public AdditionalTrackingInfo additionalTrackingInfo { get; set; }

        [JsonPropertyName("shipperInformation")]
        public ShipperInformation shipperInformation { get; set; }

        [JsonPropertyName("recipientInformation")]
        public RecipientInformation recipientInformation { get; set; }

        [JsonPropertyName("latestStatusDetail")]
        public LatestStatusDetail latestStatusDetail { get; set; }

        [JsonPropertyName("dateAndTimes")]
        public List<DateAndTime> dateAndTimes { get; set; }

        [JsonPropertyName("availableImages")]
        public List<AvailableImage> availableImages { get; set; }

        [JsonPropertyName("specialHandlings")]
        public List<SpecialHandling> specialHandlings { get; set; }

        [JsonPropertyName("packageDetails")]
        public PackageDetails packageDetails { get; set; }

        [JsonPropertyName("shipmentDetails")]
        public ShipmentDetails shipmentDetails { get; set; }

        [JsonPropertyName("scanEvents")]
        public List<ScanEvent> scanEvents { get; set; }

        [JsonPropertyName("availableNotifications")]
        public List<string> availableNotifications { get; set; }

        [JsonPropertyName("deliveryDetails")]
        public DeliveryDetails deliveryDetails { get; set; }

        [JsonPropertyName("originLocation")]
        public OriginLocation originLocation { get; set; }

        [JsonPropertyName("destinationLocation")]
        public DestinationLocation destinationLocation { get; set; }

        [JsonPropertyName("lastUpdatedDestinationAddress")]
        public LastUpdatedDestinationAddress lastUpdatedDestinationAddress { get; set; }

        [JsonPropertyName("serviceDetail")]
        public ServiceDetail serviceDetail { get; set; }

        [JsonPropertyName("standardTransitTimeWindow")]
        public StandardTransitTimeWindow standardTransitTimeWindow { get; set; }

        [JsonPropertyName("estimatedDeliveryTimeWindow")]
        public EstimatedDeliveryTimeWindow estimatedDeliveryTimeWindow { get; set; }

        [JsonPropertyName("goodsClassificationCode")]
        public string goodsClassificationCode { get; set; }

        [JsonPropertyName("returnDetail")]
        public ReturnDetail returnDetail { get; set; }
    }

    /// <summary>
    /// value is text, so a weight like "2.5" needs parsing before arithmetic; unit says which scale
    /// it uses.
    /// </summary>
    public class Weight
    {
        [JsonPropertyName("value")]
        public string value { get; set; }

        [JsonPropertyName("unit")]
        public string unit { get; set; }
    }

    /// <summary>
    /// Groups the Weight and Dimension lists that PackageDetails exposes.
    /// </summary>
    public class WeightAndDimensions
    {
        [JsonPropertyName("weight")]
        public List<Weight> weight { get; set; }

        [JsonPropertyName("dimensions")]
        public List<Dimension> dimensions { get; set; }
    }

    /// <summary>
    /// Only ends is mapped, so any other key in the window object is skipped. A missing ends leaves
    /// DateTime.MinValue.
    /// </summary>
    public class Window
    {
        [JsonPropertyName("ends")]
        public DateTime ends { get; set; }
    }
}
