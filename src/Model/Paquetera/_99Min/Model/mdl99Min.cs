/*
 * Calls the 99 Minutos tracking API and turns its event codes into text. _99MinutosStatus builds a
 * full-order tracking GET from the configured base URL and API key, removes the body's outer
 * characters so a single JSON object remains, and deserializes it. A "404" status or any exception
 * returns null. Status maps each known code string to a fixed Spanish description and leaves
 * unknown codes unchanged; Template99Min calls it once per event.
 */
using Entitis.Services._99Min;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Data;

namespace Entitis.Model.Paquetera._99Min.Model
{
    public class mdl99Min
    {
        /// <summary>
        /// The HTTP status of the reply is never checked; success or failure is judged only from
        /// the parsed body.
        /// </summary>
        public ClsRespuestaEstatus99Minutos _99MinutosStatus(string tracking_number) {

            var result = String.Empty;
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            try
            {

                Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
                // A missing row for either key makes Rows[0] throw, and the catch then returns
                // null.
                DataTable dtURL = conexion.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'ENDPOINT_99MINUTOS';",
                    new MySqlParameter[0] { },
                    CommandType.Text
                    );
                DataTable token = conexion.TraeDataTable("SELECT value FROM m_configuration where name = 'ENDPOINT_99MINUTOS_APIKEY';",
                    new MySqlParameter[0] { },
                    CommandType.Text
                    );
                // The tracking path is appended straight to the configured base, so that value has
                // to end with its own separator. The tracking number is not URL-encoded.
                string url = dtURL.Rows[0]["value"].ToString() + "tracking/full/order?tracking=" + tracking_number;
                // The stored API key is sent as a Bearer token.
                string tk = "Bearer " + token.Rows[0]["value"].ToString();
                RestClient cliente = new RestClient(url);
                RestRequest request = new RestRequest("", Method.GET);
                request.AddHeader("Authorization", tk);
                result = cliente.Execute(request).Content;
                // The first and last characters are removed, which assumes a body like [{...}]
                // holding exactly one object and turns it into {...}. A body shorter than two
                // characters throws, and a list of two objects leaves text that JObject.Parse
                // rejects.
                result = result.Substring(1, result.Length - 2);
                // Parsing into a JObject first makes any text that is not a single JSON object
                // throw before the typed deserialization.
                ClsRespuestaEstatus99Minutos respuesta = JsonConvert.DeserializeObject<ClsRespuestaEstatus99Minutos>(JObject.Parse(result).ToString());
                string status = respuesta.Status;
                clsLog.EscribeLog("numero de status: " + status);
                // A body Status of "404" counts as not found even when the HTTP reply itself
                // succeeded.
                if (respuesta.Status == "404")
                {
                    return null;
                }
                return respuesta;
                

            }catch(Exception e)
            {
                clsLog.EscribeLog("Error: " + e.Message);
                return null;
            }
            

        }

        /// <summary>
        /// Codes are matched as exact strings, not numbers, so "4.10" does not match "4.1", and
        /// codes with no case, such as "5" or "11", are returned unchanged. A null input matches no
        /// case and comes back as null.
        /// </summary>
        public string Status(string status_description)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            try
            {
                switch (status_description)
                {
                    case "1":
                        status_description = "Orden Creada";
                        break;
                    case "2":
                        status_description = "Orden Recolectada";
                        break;
                    case "3":
                        status_description = "Orden Asignada";
                        break;
                    case "4":
                        status_description = "Orden En Estacion";
                        break;
                    // Sub-codes 4.1, 4.2 and 4.05 are separate string cases from "4".
                    case "4.1":
                        status_description = "Orden a la Estacion";
                        break;
                    case "4.2":
                        status_description = "Orden  Estacion destino";
                        break;
                    case "4.05":
                        status_description = "En Almacén";
                        break;
                    // "6" is the first of the three codes whose text Template99Min counts as
                    // delivered.
                    case "6":
                        status_description = "Orden Entregada";
                        break;
                    case "7":
                        status_description = "Orden Cancelada";
                        break;
                    case "8":
                        status_description = "Orden Primer Intento";
                        break;
                    case "9":
                        status_description = "Orden Disponible para Segundo Intento";
                        break;
                    case "10":
                        status_description = "Orden Asignada para Segundo Intento";
                        break;
                    // "12" also gives one of the delivered texts checked by Template99Min.
                    case "12":
                        status_description = "Orden Entregada Segundo Intento";
                        break;
                    case "13":
                        status_description = "Orden Cancelada Segundo Intento";
                        break;
                    case "14":
                        status_description = "Orden en Devolución";
                        break;
                    // Return sub-codes 14.1, 14.2, 14.11 and 14.4 are distinct strings, so 14.11
                    // is not a case of 14.1.
                    case "14.1":
                        status_description = "Devolución asignada";
                        break;
                    case "14.2":
                        status_description = "Devolución finalizada";
                        break;
                    case "14.11":
                        status_description = "Devolución sin éxito";
                        break;
                    case "14.4":
                        status_description = "Devolución entre estaciones";
                        break;
                    case "15":
                        status_description = "Orden Extraviada o Robada";
                        break;
                    case "16":
                        status_description = "Orden sin éxito Segundo Intento";
                        break;
                    case "17":
                        status_description = "Orden Tercer Intento";
                        break;
                    case "18":
                        status_description = "Orden Cancelada Tercer Intento";
                        break;
                    // "19" is the third code whose text Template99Min treats as delivered.
                    case "19":
                        status_description = "Orden Terminada en Tercer Intento";
                        break;
                    case "20":
                        status_description = "Cancelada sin Tercer Intento";
                        break;
                    case "21":
                        status_description = "Orden en Estación por Segunda Vez";
                        break;
                    case "22":
                        status_description = "Orden En Estación Tercer Intento";
                        break;
                    // Codes 40, 40.1 and 40.2 describe held orders and user corrections.
                    case "40":
                        status_description = "Retenido";
                        break;
                    case "40.1":
                        status_description = "Correcciones del usuario";
                        break;
                    case "40.2":
                        status_description = "Correcciones listas";
                        break;
                    // The three-digit codes 100, 102 and 110 all map to creation and pickup
                    // stages.
                    case "100":
                        status_description = "Creada(En proceso de recolección)";
                        break;
                    case "102":
                        status_description = "Creada(En proceso de recolección por Segunda Vez)";
                        break;
                    case "110":
                        status_description = "Creada(Proceso de recolección sin éxito)";
                        break;
                }

                // Unmatched input is returned unchanged because status_description is reassigned
                // only inside a case.
                return status_description;
            }
            catch(Exception ex)
            {
                clsLog.EscribeLog("Error en los estatus");
                return null;
            }
        }
    }
}
