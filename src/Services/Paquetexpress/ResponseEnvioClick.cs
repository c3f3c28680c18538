/*
 * Tracking reply plus a flattened status record. ResponseData maps each key to a list of Event
 * entries, while WithoutEvents maps each key to a single string. NewStatusParams repeats Event's
 * date, description and place fields and adds saleOrderId and trackingMX. With no attributes, JSON
 * keys must match these names, including case, unless the reader is case-insensitive.
 */
using System;
using System.Collections.Generic;

namespace Entitis.Services.Paquetexpress
{
    public class ResponseEnvioClick
    {
        public string StatusMessages { get; set; }
        public string Channel { get; set; }
        public ResponseData Data { get; set; }
    }

    public class Event
    {
        public DateTime EventDateTime { get; set; }
        public string EventDescription { get; set; }
        public string EventPlace { get; set; }
        public string Count { get; set; }
    }

    public class ResponseData
    {
        public Dictionary<string, List<Event>> Events { get; set; }
        public Dictionary<string, string> WithoutEvents { get; set; }
    }

    public class NewStatusParams
    {
        public DateTime EventDateTime { get; set; }
        public string EventDescription { get; set; }
        public string EventPlace { get; set; }
        public string saleOrderId { get; set; }
        public string trackingMX { get; set; }
    }
}
