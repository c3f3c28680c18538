/*
 * Gets and stores access tokens for the T1 shipping service and looks up a shipment's status
 * there, reading every endpoint and credential from rows of m_configuration. Token_TI posts a
 * password-grant form to the configured refresh endpoint. It keeps the returned access_token in
 * the instance field and writes it back to the TOKEN_T1ENVIOS row. Login only reads that row, so
 * it returns whatever token Token_TI last saved. StatusTI fills the tracking number into a
 * configured URL template and sends GET requests, retrying on non-200 replies. Token_TI and
 * StatusTI turn any exception into a log line and a null result.
 */
using Entitis.Model.Paquetera.T1.Services;
using Global_Conexion;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;

namespace Entitis.Model.Paquetera.T1.Model
{
    public class mdlT1
    {
        /// <summary>
        /// Holds the token last returned by Login or Token_TI on this instance; it is not shared
        /// between instances.
        /// </summary>
        private string token { get; set; }

        public string Login()
        {
            clsConexion conexion = new clsConexion();
            // Login has no try/catch, so a missing TOKEN_T1ENVIOS row throws from Rows[0] straight
            // to the caller.
            DataRow Dtoken = conexion.TraeDataTable("SELECT value FROM m_configuration WHERE `name` = 'TOKEN_T1ENVIOS'", new MySqlParameter[] { }, CommandType.Text).Rows[0];

            token = Dtoken["value"].ToString();
            
            return token;
        }

        public string Token_TI()
        {
            clsLog log = new clsLog();
            clsConexion conexion = new clsConexion();

            string endpoint = string.Empty;
            string clientSecret = string.Empty;
            string username_T1E = string.Empty;
            string password_T1E = string.Empty;


            try
            {
                endpoint = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_T1ENVIOS_REFRESH_TOKEN';",
                        new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();
                clientSecret = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='CLIENT_SECRET_T1ENVIOS';",
                        new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();
                username_T1E = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='USERNAME_T1ENVIOS';",
                        new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();
                password_T1E = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='PASSWORD_T1ENVIOS'",
                        new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();


                var client = new RestClient(endpoint);

                // Because the method is POST, RestSharp sends the parameters added below as
                // url-encoded form fields in the body, matching the Content-Type header.
                var request = new RestRequest("", Method.POST, DataFormat.None);

                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddParameter("client_id", "t1envios");
                request.AddParameter("grant_type", "password");
                request.AddParameter("client_secret", clientSecret);
                request.AddParameter("username", username_T1E);
                request.AddParameter("password", password_T1E);

                IRestResponse response = client.Execute(request);

                Response_Token_TI response_Token = JsonConvert.DeserializeObject<Response_Token_TI>(response.Content);

                token = response_Token.access_token;

                // Writing the token back lets later Login calls on any instance read it without a
                // new grant request.
                conexion.EjecutarConsulta("UPDATE m_configuration set value = @accesstoken, date_upd = @date_upd WHERE `name` = 'TOKEN_T1ENVIOS'", new MySqlParameter[] {
                        new MySqlParameter("@accesstoken",response_Token.access_token),
                        new MySqlParameter("@date_upd",DateTime.Now)
                    }, CommandType.Text);



                return token;

            }
            catch (Exception ex)
            {

                log.EscribeLog("Error en el proceso para sacar el token" + ex);
                return null;
            }


        }

        public ResponseTI StatusTI(string tracking)
        {
            clsLog log = new clsLog();
            clsConexion conexion = new clsConexion();

            string endpoint = string.Empty;


            try
            {
                // Every "@guia" in the configured URL is replaced by the tracking value, so the
                // template decides where the guide number goes.
                endpoint = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='RASTREO_T1ENVIOS'",
                       new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString().Replace("@guia", tracking);

                // Gives up to three GET attempts in a row, with no delay between them; a non-200
                // reply just moves on to the next attempt, and after the third one null is
                // returned.
                int intentos = 3;
                for (int intento = 0; intento < intentos; intento++)
                {

                    var client = new RestClient(endpoint);

                    var request = new RestRequest("", Method.GET, DataFormat.None);

                    request.AddHeader("Accept", "application/json");

                    IRestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        return JsonConvert.DeserializeObject<ResponseTI>(response.Content);
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                log.EscribeLog("Error en el proceso de status " + ex);
                return null;
            }


        }
    }
}
