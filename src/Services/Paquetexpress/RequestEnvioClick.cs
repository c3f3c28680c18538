/*
 * Tracking request with no attributes, so the JSON keys equal these property names as written.
 */
using System.Collections.Generic;

namespace Entitis.Services.Paquetexpress
{
    public class RequestEnvioClick
    {
        public int idCarrier { get; set; }
        public List<string> trackingCodes { get; set; }
        public bool showEvent { get; set; }
        public string countryCode { get; set; }
    }
}
