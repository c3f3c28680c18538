/*
 * Asks the AMPM tracking service for the status of one guide. The endpoint, token and numeric
 * account are read from m_configuration. A one-element JSON array with the guide and an account
 * reference is POSTed with Basic authorization, and the body is deserialized as a list of
 * responseAMPM. The HTTP status is not inspected. Null comes back only when an exception is caught
 * and logged.
 */
using Entitis.Services.AMPM;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;

namespace Entitis.Model.Paquetera.AMPM.Model
{
    public class mdlAMPM
    {
        public List<responseAMPM> modelAMPM(string tracking)
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            string url = string.Empty;
            string token;
            try
            {

                url = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_AMPM_TRACKING';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();
                token = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='TOKEN_AMPM';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();
                // int.Parse throws on a non-numeric ACCOUNT_AMPM value, and the catch then returns
                // null.
                int account = int.Parse(conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ACCOUNT_AMPM';", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString());

                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "Authorization","Basic " +token  },
                    { "Content-Type","application/json"},
                };

                // Only Cuenta carries a value; both reference fields are sent as null.
                Referencia referencia = new Referencia
                {
                    Cuenta = account,
                    Referencia1 = null,
                    Referenicia2 = null
                };
                requestAMPM ampm = new requestAMPM
                {
                    Guia = tracking,
                    Referencia = referencia
                };

                // The request body is a list even though it holds a single guide.
                List<requestAMPM> requestAMPMs = new List<requestAMPM>();

                requestAMPMs.Add(ampm);
                IRestResponse mdlResponse = UtilsHerper.ApiHandler(url, Method.POST, headers, null, JsonConvert.SerializeObject(requestAMPMs));

                //creacion de objeto para devolver respuesta
                List<responseAMPM> model = JsonConvert.DeserializeObject<List<responseAMPM>>(mdlResponse.Content);

               

                return model;

            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error en el modelAMPM" + ex.ToString());
                return null;
            }
        }
    }
}
