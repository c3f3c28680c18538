/*
 * Maps the Castores status response with System.Text.Json. resposeStatusCastores holds an overall
 * status and description plus Data, whose shipments list holds Shipment records. Each Shipment
 * carries its ShipmentHistory entries and its Package lines. Nearly every value, including counts,
 * weights, dates and money amounts, is declared string, so the caller parses any number or date it
 * needs. Keys are matched by the JsonPropertyName strings, so renaming a C# property keeps its
 * wire name unchanged.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.Castores
{
    public class Data
    {
        [JsonPropertyName("shipments")]
        public List<Shipment> shipments { get; set; }
    }

    public class Package
    {
        /// <summary>
        /// bultos and pesoe are strings, so by default System.Text.Json throws if the payload sends
        /// them as bare JSON numbers rather than quoted text.
        /// </summary>
        [JsonPropertyName("bultos")]
        public string bultos { get; set; }

        [JsonPropertyName("empaque")]
        public string empaque { get; set; }

        [JsonPropertyName("que_contiene")]
        public string que_contiene { get; set; }

        [JsonPropertyName("pesoe")]
        public string pesoe { get; set; }
    }

    public class resposeStatusCastores
    {
        /// <summary>
        /// These are the top-level result fields. data stays null when the payload omits that key,
        /// so check it before reading shipments.
        /// </summary>
        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("description")]
        public string description { get; set; }

        [JsonPropertyName("data")]
        public Data data { get; set; }
    }

    public class Shipment
    {
        [JsonPropertyName("tracking_number")]
        public string tracking_number { get; set; }

        [JsonPropertyName("remision")]
        public string remision { get; set; }

        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("status_description")]
        public string status_description { get; set; }

        /// <summary>
        /// The list keeps the order the payload gives it; nothing here sorts the entries by
        /// created_at, which stays a string.
        /// </summary>
        [JsonPropertyName("shipment_history")]
        public List<ShipmentHistory> shipment_history { get; set; }

        [JsonPropertyName("ocurre")]
        public string ocurre { get; set; }

        [JsonPropertyName("seentregara")]
        public string seentregara { get; set; }

        [JsonPropertyName("serecogera")]
        public string serecogera { get; set; }

        [JsonPropertyName("nomorigen")]
        public string nomorigen { get; set; }

        [JsonPropertyName("rfcdestino")]
        public string rfcdestino { get; set; }

        [JsonPropertyName("nomdestino")]
        public string nomdestino { get; set; }

        [JsonPropertyName("teldestino")]
        public string teldestino { get; set; }

        [JsonPropertyName("addressDest")]
        public string addressDest { get; set; }

        /// <summary>
        /// The date and time arrive as separate strings, with fecha_estatus as a third; combining
        /// them into one DateTime is left to the caller.
        /// </summary>
        [JsonPropertyName("fecha")]
        public string fecha { get; set; }

        [JsonPropertyName("hora")]
        public string hora { get; set; }

        [JsonPropertyName("fecha_estatus")]
        public string fecha_estatus { get; set; }

        /// <summary>
        /// Typed object, unlike its neighbours, so any JSON kind is accepted and held as a
        /// JsonElement, or null for JSON null.
        /// </summary>
        [JsonPropertyName("no_guia")]
        public object no_guia { get; set; }

        /// <summary>
        /// The charge fields from val_decl through importetotal are all text. To total them, parse
        /// each one; an empty or non-numeric string makes a strict parse such as decimal.Parse
        /// throw.
        /// </summary>
        [JsonPropertyName("val_decl")]
        public string val_decl { get; set; }

        [JsonPropertyName("flete")]
        public string flete { get; set; }

        [JsonPropertyName("recoleccion")]
        public string recoleccion { get; set; }

        [JsonPropertyName("entrega")]
        public string entrega { get; set; }

        [JsonPropertyName("maniobras")]
        public string maniobras { get; set; }

        [JsonPropertyName("otroscargos")]
        public string otroscargos { get; set; }

        [JsonPropertyName("ferry")]
        public string ferry { get; set; }

        [JsonPropertyName("cdp")]
        public string cdp { get; set; }

        [JsonPropertyName("otras_lineas")]
        public string otras_lineas { get; set; }

        [JsonPropertyName("por_descuento")]
        public string por_descuento { get; set; }

        [JsonPropertyName("admon_ocurre")]
        public string admon_ocurre { get; set; }

        [JsonPropertyName("cita")]
        public string cita { get; set; }

        [JsonPropertyName("casetas")]
        public string casetas { get; set; }

        [JsonPropertyName("admon_fin")]
        public string admon_fin { get; set; }

        [JsonPropertyName("eye")]
        public string eye { get; set; }

        [JsonPropertyName("cedis")]
        public string cedis { get; set; }

        [JsonPropertyName("conex")]
        public string conex { get; set; }

        [JsonPropertyName("evidenceReport")]
        public string evidenceReport { get; set; }

        [JsonPropertyName("importeseguro")]
        public string importeseguro { get; set; }

        [JsonPropertyName("importesubtotal")]
        public string importesubtotal { get; set; }

        [JsonPropertyName("importeiva_ret")]
        public string importeiva_ret { get; set; }

        [JsonPropertyName("importeiva")]
        public string importeiva { get; set; }

        [JsonPropertyName("importetotal")]
        public string importetotal { get; set; }

        [JsonPropertyName("packages")]
        public List<Package> packages { get; set; }
    }

    /// <summary>
    /// A single history entry holding the status code, the free-text detail and the timestamp, all
    /// kept as strings exactly as received.
    /// </summary>
    public class ShipmentHistory
    {
        [JsonPropertyName("status")]
        public string status { get; set; }

        [JsonPropertyName("detail")]
        public string detail { get; set; }

        [JsonPropertyName("created_at")]
        public string created_at { get; set; }
    }

}
