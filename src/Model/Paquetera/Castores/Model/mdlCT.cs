/*
 * Fetches Castores movement status with up to three POST attempts. Login loads the endpoint and
 * token from m_configuration into the instance fields, which each attempt in StatusCastores then
 * reads, so Login has to run first. A 200 reply is deserialized and returned. An "Authentication
 * failed" description reloads the configuration before the next attempt, and any other non-200
 * reply simply retries. Three failures, or a caught exception, return null.
 */
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

namespace Entitis.Model.Paquetera.Castores.Model
{
    public class mdlCT
    {
        /// <summary>
        /// Both fields are set only by Login and stay null until it has run.
        /// </summary>
        string Token;
        string Url ;

        /// <summary>
        /// Each call queries the configuration again. A missing row makes Rows[0] throw, and since
        /// StatusCastores calls this before its try block, that exception reaches the caller.
        /// </summary>
        public void Login()
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();

            //Obtenemos los datos del token
            DataTable dtPBUrl = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_MOVIMIENTOS_CASTORES';", new MySqlParameter[0], CommandType.Text);
            DataRow drPBUrl = dtPBUrl.Rows[0];
            Url = drPBUrl["value"].ToString();
            DataTable dtPBToken = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='TOKEN_CASTORES';", new MySqlParameter[0], CommandType.Text);
            DataRow drPBToken = dtPBToken.Rows[0];
            Token = drPBToken["value"].ToString();
        }

        public Entitis.Services.Castores.resposeStatusCastores StatusCastores(string tracking)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();

            Login();
            // Only the first 11 characters are sent. This runs outside the try, so a tracking
            // value shorter than 11 characters throws to the caller.
            string tracking_number = tracking.Substring(0, 11);

            try
            {
                int i = 0;
                int n = 3;

                // Example: if the first reply is 500 and the second is 200, the second is parsed
                // and returned. If all three replies are non-200, i reaches 3 and the method
                // returns null.
                while (i < n)
                {
                    i++;
                    RestClient cliente = new RestClient(Url);
                    RestRequest rest = new RestRequest("", Method.POST);
                    rest.AddHeader("Authorization", Token);
                    rest.AddHeader("Content-Type", "application/json");

                    Services.Castores.RequestCastores rq = new Entitis.Services.Castores.RequestCastores
                    {
                        tracking_numbers = new List<string> { tracking_number }
                    };

                    rest.AddJsonBody(rq);

                    var response = cliente.Execute(rest);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return JsonConvert.DeserializeObject<Services.Castores.resposeStatusCastores>(response.Content);
                    }
                    else if (response.StatusDescription == "Authentication failed")
                    {
                        // The same configuration keys are read again, so a retry behaves
                        // differently only if the stored token has changed.
                        Login();
                    }

                }

                return null;
            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error al hacer la peticion de Status: " + ex.Message);
                return null;
            }
        }
    }
}
