/*
 * Queries Estafeta's tracking service for one waybill. The endpoint and API key come from two
 * m_configuration rows, the waybill is appended to the endpoint, and a GET is sent with an apiKey
 * header. On a 200 answer, the "movimientos" array is mapped onto Movimiento objects by property
 * name. Any other status or any exception is logged and gives an empty list, so a failure looks
 * the same as a waybill with no movements.
 */
using MySqlConnector;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

namespace Entitis.Model.Paquetera.Estafeta.Model
{
    public class mdlEstafeta
    {
        /// <summary>
        /// One movement as the service reports it; the date and time are kept as the strings
        /// received, not parsed.
        /// </summary>
        public class Movimiento
        {
            public string Estado { get; set; }
            public string Fecha { get; set; }
            public string Hora { get; set; }
        }

        /// <summary>
        /// Returns the movements of the waybill, newest first; an empty list when the call fails.
        /// </summary>
        public List<Movimiento> rastreoEstafeta(string tracking)
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            try
            {
                // Rows[0] throws if the setting is missing; the catch below turns that into a log
                // line and an empty list.
                string url = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_ESTAFETA_TRACKING';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();
                string apikey = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='APIKEY_ESTAFETA';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();

                // The waybill is concatenated straight onto the configured endpoint with nothing
                // added between them.
                RestClient client = new RestClient(url + tracking);
                RestRequest request = new RestRequest("", Method.GET);
                request.AddHeader("apiKey", apikey);
                IRestResponse response = client.Execute(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // If a 200 body has no "movimientos", the indexer returns null and the call on
                    // it throws, which also ends in the catch.
                    return JObject.Parse(response.Content)["movimientos"].ToObject<List<Movimiento>>();
                }
                clsLog.EscribeLog("Error en la consulta de Estafeta: " + response.StatusCode);
            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error en rastreoEstafeta " + ex.Message);
            }
            return new List<Movimiento>();
        }
    }
}
