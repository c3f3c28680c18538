/*
 * Models a paged CSSRS order listing for Newtonsoft.Json. ResponseGetOrderCSSRS wraps three parts:
 * a Metadata block with status, message, HTTP code and time; a list of Datum records; and a
 * Pagination block. ShippingAddress describes a delivery address by addressee, street, outdoor and
 * interior numbers, suburb, borough, city, state and zip code.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Entitis.Services.CSSRS
{
    public class Metadata
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("http_code")]
        public int http_code { get; set; }

        /// <summary>
        /// Newtonsoft.Json converts the date string here into a DateTime using its default date
        /// handling; if the key is missing, the value stays DateTime.MinValue.
        /// </summary>
        [JsonProperty("date_time")]
        public DateTime date_time { get; set; }
    }

    public class Pagination
    {
        /// <summary>
        /// Declared object while total_count is int, so it keeps whatever JSON type arrives:
        /// Newtonsoft yields a long for an integer, a string for text, or null.
        /// </summary>
        [JsonProperty("total_registros")]
        public object total_registros { get; set; }

        [JsonProperty("total_count")]
        public int total_count { get; set; }

        [JsonProperty("page")]
        public int page { get; set; }

        [JsonProperty("page_size")]
        public int page_size { get; set; }
    }

    public class ResponseGetOrderCSSRS
    {
        [JsonProperty("metadata")]
        public Metadata metadata { get; set; }

        [JsonProperty("data")]
        public List<Datum> data { get; set; }

        [JsonProperty("pagination")]
        public Pagination pagination { get; set; }
    }

    public class ShippingAddress
    {
        [JsonProperty("zipCode")]
        public string zipCode { get; set; }

        [JsonProperty("city")]
        public string city { get; set; }

        [JsonProperty("phoneNumber")]
        public string phoneNumber { get; set; }

        [JsonProperty("notes")]
        public string notes { get; set; }

        [JsonProperty("outdoorNumber")]
        public string outdoorNumber { get; set; }

        [JsonProperty("interiorNumber")]
        public string interiorNumber { get; set; }

        [JsonProperty("borough")]
        public string borough { get; set; }

        [JsonProperty("betweenStreets")]
        public string betweenStreets { get; set; }

        [JsonProperty("suburb")]
        public string suburb { get; set; }

        /// <summary>
        /// Typed object, unlike the string fields around it, so a numeric code arrives as a long
        /// and text arrives as a string.
        /// </summary>
        [JsonProperty("stateCode")]
        public object stateCode { get; set; }

        [JsonProperty("state")]
        public string state { get; set; }

        [JsonProperty("street")]
        public string street { get; set; }

        [JsonProperty("addressee")]
        public string addressee { get; set; }
    }


}
