/*
 * Reads and writes 99 Minutos status replies, which arrive as a JSON array of shipment objects.
 * Each object carries tracking data, pickup, delivery and driver details and an event list.
 * FromJson and ToJson both use the shared Converter.Settings, so dates are turned into values only
 * by the ISO converter it registers. The counter field arrives as a JSON string;
 * ParseStringConverter turns it into a long on read and back into a string on write.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Entitis.Services._99Min
{
    public class Welcome7
    {
        /// <summary>
        /// The top-level JSON must be an array; a single object fails to deserialize into
        /// ClsRespuestaEstatus99Minutos[].
        /// </summary>
        public static ClsRespuestaEstatus99Minutos[] FromJson(string json) => JsonConvert.DeserializeObject<ClsRespuestaEstatus99Minutos[]>(json, Entitis.Services._99Min.Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this ClsRespuestaEstatus99Minutos[] self) => JsonConvert.SerializeObject(self, Entitis.Services._99Min.Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// DateParseHandling.None keeps the reader from turning date-like text into dates on its
        /// own, leaving DateTime and DateTimeOffset members such as Event.Created to
        /// IsoDateTimeConverter. AssumeUniversal reads strings with no offset as UTC.
        /// MetadataPropertyHandling.Ignore stops $-prefixed keys from being treated as serializer
        /// metadata.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            },
        };
    }

    /// <summary>
    /// Turns a quoted number into a long; for example "42" reads as 42L and writes back as "42".
    /// </summary>
    internal class ParseStringConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var value = serializer.Deserialize<string>(reader);
            long l;
            // Text that is not a valid Int64, such as an empty string or "12a", throws instead of
            // defaulting to 0.
            if (Int64.TryParse(value, out l))
            {
                return l;
            }
            throw new Exception("Cannot unmarshal type long");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }
            var value = (long)untypedValue;
            // Writes the number as a JSON string so output keeps the same quoted form the service
            // sends.
            serializer.Serialize(writer, value.ToString());
            return;
        }

        public static readonly ParseStringConverter Singleton = new ParseStringConverter();
    }

    public class ClsRespuestaEstatus99Minutos
    {
        [JsonProperty("tracking_number")]
        public string TrackingNumber { get; set; }

        /// <summary>
        /// The attribute ties this member to ParseStringConverter, so counter must come as a
        /// numeric string or null.
        /// </summary>
        [JsonProperty("counter")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long Counter { get; set; }

        [JsonProperty("barcode")]
        public string Barcode { get; set; }

        [JsonProperty("packageSize")]
        public string PackageSize { get; set; }

        [JsonProperty("deliveryType")]
        public string DeliveryType { get; set; }

        [JsonProperty("receivedorderid")]
        public string Receivedorderid { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("notas")]
        public string Notas { get; set; }

        [JsonProperty("COD")]
        public string Cod { get; set; }

        [JsonProperty("has_paid")]
        public string HasPaid { get; set; }

        [JsonProperty("Company")]
        public string Company { get; set; }

        [JsonProperty("pickup")]
        public Pickup Pickup { get; set; }

        [JsonProperty("delivery")]
        public Delivery Delivery { get; set; }

        [JsonProperty("driver")]
        public Driver Driver { get; set; }

        /// <summary>
        /// Events are kept in array order as received; nothing here sorts them by Created.
        /// </summary>
        [JsonProperty("events")]
        public Event[] Events { get; set; }
    }

    public class Delivery
    {
        [JsonProperty("destination_Address")]
        public string DestinationAddress { get; set; }

        [JsonProperty("client")]
        public string Client { get; set; }

        [JsonProperty("client_phone")]
        public string ClientPhone { get; set; }
    }

    public class Driver
    {
        [JsonProperty("driver_user")]
        public string DriverUser { get; set; }

        [JsonProperty("driver_name")]
        public string DriverName { get; set; }

        [JsonProperty("driver_vehicle")]
        public string DriverVehicle { get; set; }

        [JsonProperty("driver_phone")]
        public string DriverPhone { get; set; }
    }

    public class Event
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Parsed by the ISO converter in Converter.Settings; without an offset in the string the
        /// time is taken as UTC.
        /// </summary>
        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("comment_client")]
        public string CommentClient { get; set; }
    }

    public class Pickup
    {
        [JsonProperty("sender")]
        public string Sender { get; set; }

        [JsonProperty("sender_phone")]
        public string SenderPhone { get; set; }

        [JsonProperty("pickup_Address")]
        public string PickupAddress { get; set; }
    }
}
