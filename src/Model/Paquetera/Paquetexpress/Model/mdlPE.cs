/*
 * Asks Envioclick for the tracking of one number with one carrier, and separately maps a status
 * text. Three m_configuration rows supply the endpoint, the API key and the carrier's numeric id.
 * The request is sent as a JSON POST through UtilsHerper.ApiHandler. A 200 answer is deserialized
 * into ResponseEnvioClick; any other status or any exception is logged and gives null, so callers
 * must check for null. Status does not depend on the call and renames only one value.
 */
using Entitis.Services.Paquetexpress;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

namespace Entitis.Model.Paquetera.Paquetexpress.Model
{
    public class mdlPE
    {
        public ResponseEnvioClick Envioclick(string carrier_name, string tracking_number)
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            try
            {
                string url = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_ENVIOCLICK_TRACKING';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();
                string apikey = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='APIKEY_ENVIOCLICK';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();
                // For carrier_name "DHL", the row looked up is ID_CARRIER_ENVIOCLICK_DHL. A
                // missing row or a value that is not an integer throws and ends in the catch with
                // null.
                int idCarrier = int.Parse(conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`=@name;", new MySqlParameter[] { new MySqlParameter("@name", "ID_CARRIER_ENVIOCLICK_" + carrier_name) }, CommandType.Text).Rows[0]["value"].ToString());

                // The API key is sent as the Authorization header exactly as stored, with no
                // scheme prefix added here.
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "Authorization", apikey },
                    { "Content-Type", "application/json" },
                };

                // Each request carries one tracking code, asks for events and fixes the country to
                // MX.
                RequestEnvioClick request = new RequestEnvioClick
                {
                    idCarrier = idCarrier,
                    trackingCodes = new List<string> { tracking_number },
                    showEvent = true,
                    countryCode = "MX"
                };

                IRestResponse response = UtilsHerper.ApiHandler(url, Method.POST, headers, null, JsonConvert.SerializeObject(request));
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    clsLog.EscribeLog("Error en la consulta de Envioclick: " + response.StatusCode);
                    return null;
                }

                // A body that is not valid JSON throws here and is caught, which also gives null.
                return JsonConvert.DeserializeObject<ResponseEnvioClick>(response.Content);
            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error en Envioclick " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Only the exact uppercase "DELIVERED" becomes "Delivered". Any other text, including
        /// "delivered" or null, is returned unchanged.
        /// </summary>
        public string Status(string status_description)
        {
            switch (status_description)
            {
                case "DELIVERED":
                    status_description = "Delivered";
                    break;
            }

            return status_description;
        }
    }
}
