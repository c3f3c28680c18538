/*
 * Models for a tracking service call. The request class is the outgoing body and uses
 * Newtonsoft.Json attributes; the response class, with Detalle and Estado, is the reply and uses
 * System.Text.Json attributes. Each attribute family takes effect only with its own serializer,
 * though the keys equal the property names either way. Most detail and event fields arrive as
 * text, including weights, piece counts and dates, so callers parse them themselves.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Entitis.Services.Tres_Guerras
{
    /// <summary>
    /// The JsonProperty attributes keep keys such as Access_Usr and Access_Pass exactly as written
    /// when Newtonsoft.Json serializes this body.
    /// </summary>
    public class RequestTresGuerras
    {

        [JsonProperty("type")]
        public string type { get; set; }

        [JsonProperty("rastreo")]
        public string rastreo { get; set; }

        [JsonProperty("Access_Usr")]
        public string Access_Usr { get; set; }

        [JsonProperty("Access_Pass")]
        public string Access_Pass { get; set; }

    }
        /// <summary>
        /// One shipment record: PESO and PIEZAS are strings, so numeric use needs parsing, while
        /// RECIBIO and TALON_COMPLEMENTARIO are object and accept null or any JSON type.
        /// </summary>
        public class Detalle
    {
        [JsonPropertyName("TALON")]
        public string TALON { get; set; }

        [JsonPropertyName("FECHA_DE_EMBARQUE")]
        public string FECHA_DE_EMBARQUE { get; set; }

        [JsonPropertyName("PESO")]
        public string PESO { get; set; }

        [JsonPropertyName("PIEZAS")]
        public string PIEZAS { get; set; }

        [JsonPropertyName("ESTADO_TALON")]
        public string ESTADO_TALON { get; set; }

        [JsonPropertyName("RECIBIO")]
        public object RECIBIO { get; set; }

        [JsonPropertyName("ORDEN_DOCUMENTACION")]
        public string ORDEN_DOCUMENTACION { get; set; }

        [JsonPropertyName("ORIGEN")]
        public string ORIGEN { get; set; }

        [JsonPropertyName("DESTINO")]
        public string DESTINO { get; set; }

        [JsonPropertyName("BANDERA_RECOLECCION")]
        public string BANDERA_RECOLECCION { get; set; }

        [JsonPropertyName("BANDERA_EAD")]
        public string BANDERA_EAD { get; set; }

        [JsonPropertyName("FACTURA")]
        public string FACTURA { get; set; }

        [JsonPropertyName("TALON_COMPLEMENTARIO")]
        public object TALON_COMPLEMENTARIO { get; set; }

        [JsonPropertyName("entrega_estimada_corta")]
        public string entrega_estimada_corta { get; set; }

        [JsonPropertyName("entrega_estimada")]
        public string entrega_estimada { get; set; }
    }

    /// <summary>
    /// One tracking event: the same moment is given in several text forms (fecha, fecha_sin_dia,
    /// fecha_corta, hora), none of them parsed to DateTime.
    /// </summary>
    public class Estado
    {
        [JsonPropertyName("estado")]
        public string estado { get; set; }

        [JsonPropertyName("sucursal")]
        public string sucursal { get; set; }

        [JsonPropertyName("fecha")]
        public string fecha { get; set; }

        [JsonPropertyName("fecha_sin_dia")]
        public string fecha_sin_dia { get; set; }

        [JsonPropertyName("fecha_corta")]
        public string fecha_corta { get; set; }

        [JsonPropertyName("hora")]
        public string hora { get; set; }

        [JsonPropertyName("entrega")]
        public string entrega { get; set; }

        [JsonPropertyName("recibio")]
        public string recibio { get; set; }

        [JsonPropertyName("estadoembarque")]
        public string estadoembarque { get; set; }
    }

    /// <summary>
    /// The list members stay null when their keys are absent and become empty lists for empty
    /// arrays; complementarios is a list of lists of untyped values.
    /// </summary>
    public class ResponseTresGuerras
    {
        [JsonPropertyName("rastrear")]
        public string rastrear { get; set; }

        [JsonPropertyName("talon")]
        public string talon { get; set; }

        [JsonPropertyName("servicio")]
        public string servicio { get; set; }

        [JsonPropertyName("ultimo_estado")]
        public List<UltimoEstado> ultimo_estado { get; set; }

        [JsonPropertyName("detalle")]
        public List<Detalle> detalle { get; set; }

        [JsonPropertyName("estados")]
        public List<Estado> estados { get; set; }

        [JsonPropertyName("complementarios")]
        public List<List<object>> complementarios { get; set; }

        /// <summary>
        /// Typed object, so a string, an object or null all deserialize without failing.
        /// </summary>
        [JsonPropertyName("Error")]
        public object Error { get; set; }
    }

}
