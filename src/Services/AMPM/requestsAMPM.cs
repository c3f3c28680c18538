/*
 * Shapes JSON payloads for the AMPM service with System.Text.Json. requestAMPM carries a guide
 * string plus a Referencia block, while Dimensiones, Entrega and Movimiento describe package
 * measures, delivery proof and movement events. Each property is bound through JsonPropertyName,
 * so the attribute string, not the C# name, is the key that is written and matched.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Entitis.Services.AMPM
{
    public class Referencia
    {
        [JsonPropertyName("Cuenta")]
        public int Cuenta { get; set; }

        [JsonPropertyName("Referencia1")]
        public string Referencia1 { get; set; }

        /// <summary>
        /// The key is bound exactly as spelled in the attribute. The property is typed object, so
        /// System.Text.Json stores whatever value arrives as a JsonElement, or null for JSON null,
        /// and the reader must check its kind before using it.
        /// </summary>
        [JsonPropertyName("Referenicia2")]
        public object Referenicia2 { get; set; }
    }

    public class requestAMPM
    {
        [JsonPropertyName("Guia")]
        public string Guia { get; set; }

        [JsonPropertyName("Referencia")]
        public Referencia Referencia { get; set; }
    }

    public class Dimensiones
    {
        /// <summary>
        /// The three sizes are int, so System.Text.Json throws a JsonException if the payload gives
        /// a fractional value such as 10.5. By contrast, peso, volumen and pesoRedondeo are double
        /// and accept fractions.
        /// </summary>
        [JsonPropertyName("largo")]
        public int largo { get; set; }

        [JsonPropertyName("alto")]
        public int alto { get; set; }

        [JsonPropertyName("ancho")]
        public int ancho { get; set; }

        [JsonPropertyName("peso")]
        public double peso { get; set; }

        [JsonPropertyName("volumen")]
        public double volumen { get; set; }

        [JsonPropertyName("pesoRedondeo")]
        public double pesoRedondeo { get; set; }
    }

    public class Entrega
    {
        [JsonPropertyName("fEntrega")]
        public object fEntrega { get; set; }

        [JsonPropertyName("recibio")]
        public string recibio { get; set; }

        [JsonPropertyName("tipoIdentificacion")]
        public string tipoIdentificacion { get; set; }

        [JsonPropertyName("folioIdentificacion")]
        public string folioIdentificacion { get; set; }

        [JsonPropertyName("latitud")]
        public double latitud { get; set; }

        [JsonPropertyName("longitud")]
        public double longitud { get; set; }

        [JsonPropertyName("firma")]
        public object firma { get; set; }

        [JsonPropertyName("foto")]
        public object foto { get; set; }

        [JsonPropertyName("adicionales")]
        public List<object> adicionales { get; set; }
    }

    public class Movimiento
    {
        /// <summary>
        /// System.Text.Json parses this only from an ISO 8601 style string; any other date layout
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("fMovimiento")]
        public DateTime fMovimiento { get; set; }

        [JsonPropertyName("movimientoId")]
        public string movimientoId { get; set; }

        [JsonPropertyName("codigo")]
        public string codigo { get; set; }

        [JsonPropertyName("movimiento")]
        public string movimiento { get; set; }

        [JsonPropertyName("oficina")]
        public string oficina { get; set; }
    }
}
