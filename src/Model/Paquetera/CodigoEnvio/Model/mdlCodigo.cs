/*
 * Looks up one Codigo Envio shipment. The request URL is built from the configured endpoint, the
 * first eight characters of the tracking number and the configured appId, and the GET carries the
 * configured Authorization header. The body is deserialized into ResponseCodigoEnvio without
 * checking the HTTP status. Exceptions are logged and return null.
 */
using Entitis.Services.CodigoEnvio;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.Web;

namespace Entitis.Model.Paquetera.CodigoEnvio.Model
{
    public class mdlCodigo
    {
        public ResponseCodigoEnvio CodigoEnvio(string tracking, string so)
        {

            string url = string.Empty;
            string appId = string.Empty;
            string authorization = string.Empty;
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();

            // Taken outside the try, so a tracking value shorter than eight characters throws to
            // the caller, where TemplateCodigo's catch logs it. Example: "12345678XY" becomes
            // "12345678".
            string trackingSinDigitos = tracking.Substring(0, 8);
            try
            {
                // The configuration key is spelled ENPOINT_CODIGO_ENVIO, and this query has to
                // match the stored name exactly.
                DataTable dtPBTracking = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` = 'ENPOINT_CODIGO_ENVIO'",
                new MySqlParameter[0], CommandType.Text);

                url = dtPBTracking.Rows[0]["value"].ToString();

                DataTable dtPBAppId = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` = 'APPID_CODIGO_ENVIO'",
                new MySqlParameter[0], CommandType.Text);

                appId = dtPBAppId.Rows[0]["value"].ToString();

                DataTable dtPBAuthorization = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` = 'AUTHORIZATION_CODIGO_ENVIO'",
                new MySqlParameter[0], CommandType.Text);

                authorization = dtPBAuthorization.Rows[0]["value"].ToString();


                // The endpoint and the code are joined with no separator added, and appId is
                // appended without URL encoding.
                RestClient restClient = new RestClient(url + trackingSinDigitos + "?appId=" + appId);
                // No method is given, so RestSharp's default GET is used.
                RestRequest restRequest = new RestRequest();
                restRequest.AddHeader("Accept", "application/json");
                restRequest.AddHeader("Authorization", authorization);
                restRequest.AddHeader("Content-Type", "application/json");

                IRestResponse restResponse = restClient.Execute(restRequest);

                // An empty body deserializes to null, which the caller reports as a failed lookup.
                ResponseCodigoEnvio RESPONSE = JsonConvert.DeserializeObject<ResponseCodigoEnvio>(restResponse.Content);

                return RESPONSE;

            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("error en el consumo de la api: " + ex.Message);
                return null;
            }
        }

    }
}
