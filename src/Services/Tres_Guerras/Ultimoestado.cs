/*
 * Latest-state record read with System.Text.Json. Every field is declared as string, including
 * fecha, fecha_sin_dia, fecha_corta, hora and the two entrega_estimada values. No date or time
 * parsing happens on read, so a caller that compares or sorts these must parse them first. A JSON
 * null leaves a field null, while a bare number makes the read throw.
 */
using System.Text.Json.Serialization;

namespace Entitis.Services.Tres_Guerras
{
    public class UltimoEstado
    {
        [JsonPropertyName("estado")]
        public string estado { get; set; }

        [JsonPropertyName("sucursal")]
        public string sucursal { get; set; }

        [JsonPropertyName("referencia")]
        public string referencia { get; set; }

        [JsonPropertyName("entrega")]
        public string entrega { get; set; }

        [JsonPropertyName("fecha")]
        public string fecha { get; set; }

        [JsonPropertyName("fecha_sin_dia")]
        public string fecha_sin_dia { get; set; }

        [JsonPropertyName("fecha_corta")]
        public string fecha_corta { get; set; }

        [JsonPropertyName("hora")]
        public string hora { get; set; }

        [JsonPropertyName("recibio")]
        public string recibio { get; set; }

        [JsonPropertyName("estadoembarque")]
        public string estadoembarque { get; set; }

        [JsonPropertyName("entrega_estimada_corta")]
        public string entrega_estimada_corta { get; set; }

        [JsonPropertyName("entrega_estimada")]
        public string entrega_estimada { get; set; }
    }

}
