/*
 * Maps one AMPM shipment tracking reply: its insurance, service and status flags, origin and
 * destination addresses, the delivery and movement history, plus package dimensions and agreement
 * data. Every JsonPropertyName value equals its property name, so the mapping is the same under
 * System.Text.Json and under Newtonsoft's case-insensitive name matching. Value-type members
 * (bool, int, double, DateTime) keep their defaults when a key is absent. A JSON null on one of
 * them makes either serializer throw rather than assign a default.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
namespace Entitis.Services.AMPM
{
    public class responseAMPM
    {

        /// <summary>
        /// isAsegurado and valorAsegurado travel together; with the flag false the value is
        /// whatever the service sends, often 0.
        /// </summary>
        [JsonPropertyName("isAsegurado")]
        public bool isAsegurado { get; set; }

        [JsonPropertyName("valorAsegurado")]
        public double valorAsegurado { get; set; }

        [JsonPropertyName("codigoIATAOrigen")]
        public string codigoIATAOrigen { get; set; }

        [JsonPropertyName("codigoIATADestino")]
        public string codigoIATADestino { get; set; }

        [JsonPropertyName("tipoServicio")]
        public string tipoServicio { get; set; }

        /// <summary>
        /// fCaptura, fUltimoMovimiento, fDocumentacion and fEntrega are non-nullable DateTime, so
        /// an undelivered shipment with no fEntrega key reads as DateTime.MinValue, not null.
        /// </summary>
        [JsonPropertyName("fCaptura")]
        public DateTime fCaptura { get; set; }

        /// <summary>
        /// estatus and ultimoMovimiento are free text; tipoEstadoRastreoId gives the numeric state
        /// next to its tipoEstadoRastreo label.
        /// </summary>
        [JsonPropertyName("estatus")]
        public string estatus { get; set; }

        [JsonPropertyName("ultimoMovimiento")]
        public string ultimoMovimiento { get; set; }

        [JsonPropertyName("oficinaUltimoMovimiento")]
        public string oficinaUltimoMovimiento { get; set; }

        [JsonPropertyName("fUltimoMovimiento")]
        public DateTime fUltimoMovimiento { get; set; }

        [JsonPropertyName("isCancelada")]
        public bool isCancelada { get; set; }

        /// <summary>
        /// Declared as object, so these values arrive as untyped JSON (a JsonElement under
        /// System.Text.Json, a JToken or primitive under Newtonsoft) and need casting before use.
        /// </summary>
        [JsonPropertyName("guiaMadreId")]
        public object guiaMadreId { get; set; }

        [JsonPropertyName("cliente")]
        public object cliente { get; set; }

        [JsonPropertyName("razonSocial")]
        public object razonSocial { get; set; }

        [JsonPropertyName("cantidad")]
        public int cantidad { get; set; }

        [JsonPropertyName("tipoEnvioId")]
        public int tipoEnvioId { get; set; }

        [JsonPropertyName("guia")]
        public string guia { get; set; }

        /// <summary>
        /// Numeric tracking-state id; it is the field to compare on, since its text label may vary.
        /// </summary>
        [JsonPropertyName("tipoEstadoRastreoId")]
        public int tipoEstadoRastreoId { get; set; }

        [JsonPropertyName("tipoEstadoRastreo")]
        public string tipoEstadoRastreo { get; set; }

        [JsonPropertyName("isValida")]
        public bool isValida { get; set; }

        [JsonPropertyName("tipoGuia")]
        public string tipoGuia { get; set; }

        [JsonPropertyName("tipoEntrega")]
        public string tipoEntrega { get; set; }

        [JsonPropertyName("tipoEnvio")]
        public string tipoEnvio { get; set; }

        [JsonPropertyName("fDocumentacion")]
        public DateTime fDocumentacion { get; set; }

        [JsonPropertyName("referencia1")]
        public string referencia1 { get; set; }

        [JsonPropertyName("referencia2")]
        public string referencia2 { get; set; }

        /// <summary>
        /// The Origen group (remitente through numeroIntOrigen) holds the sender's address as
        /// separate strings, none of them parsed or validated here.
        /// </summary>
        [JsonPropertyName("remitente")]
        public string remitente { get; set; }

        [JsonPropertyName("paisOrigen")]
        public string paisOrigen { get; set; }

        [JsonPropertyName("estadoOrigen")]
        public string estadoOrigen { get; set; }

        [JsonPropertyName("ciudadOrigen")]
        public string ciudadOrigen { get; set; }

        [JsonPropertyName("coloniaOrigen")]
        public string coloniaOrigen { get; set; }

        [JsonPropertyName("cpOrigen")]
        public string cpOrigen { get; set; }

        [JsonPropertyName("calleOrigen")]
        public string calleOrigen { get; set; }

        [JsonPropertyName("numeroExtOrigen")]
        public string numeroExtOrigen { get; set; }

        [JsonPropertyName("numeroIntOrigen")]
        public string numeroIntOrigen { get; set; }

        /// <summary>
        /// The Destino group mirrors the origin fields for the recipient; destinatario2 holds a
        /// second recipient name line.
        /// </summary>
        [JsonPropertyName("destinatario")]
        public string destinatario { get; set; }

        [JsonPropertyName("destinatario2")]
        public string destinatario2 { get; set; }

        [JsonPropertyName("paisDestino")]
        public string paisDestino { get; set; }

        [JsonPropertyName("estadoDestino")]
        public string estadoDestino { get; set; }

        [JsonPropertyName("ciudadDestino")]
        public string ciudadDestino { get; set; }

        [JsonPropertyName("coloniaDestino")]
        public string coloniaDestino { get; set; }

        [JsonPropertyName("cpDestino")]
        public string cpDestino { get; set; }

        [JsonPropertyName("calleDestino")]
        public string calleDestino { get; set; }

        [JsonPropertyName("numeroExtDestino")]
        public string numeroExtDestino { get; set; }

        [JsonPropertyName("numeroIntDestino")]
        public string numeroIntDestino { get; set; }

        [JsonPropertyName("fEntrega")]
        public DateTime fEntrega { get; set; }

        [JsonPropertyName("recibio")]
        public string recibio { get; set; }

        /// <summary>
        /// Movement history in the order the service lists it; it stays null when the key is
        /// absent.
        /// </summary>
        [JsonPropertyName("movimientos")]
        public List<Movimiento> movimientos { get; set; }

        [JsonPropertyName("zona")]
        public string zona { get; set; }

        /// <summary>
        /// Nested dimension and delivery objects, null when absent.
        /// </summary>
        [JsonPropertyName("dimensiones")]
        public Dimensiones dimensiones { get; set; }

        [JsonPropertyName("entrega")]
        public Entrega entrega { get; set; }

        /// <summary>
        /// Plain list of strings with no further structure.
        /// </summary>
        [JsonPropertyName("remesa")]
        public List<string> remesa { get; set; }

        [JsonPropertyName("guiaConvenioId")]
        public string guiaConvenioId { get; set; }

        [JsonPropertyName("convenio")]
        public string convenio { get; set; }
    }
}
