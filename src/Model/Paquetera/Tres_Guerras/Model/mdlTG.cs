/*
 * Sends one tracking query to Tres Guerras and returns the deserialized reply. The endpoint, user
 * and password come from m_configuration rows, and the request is a JSON POST carrying the
 * tracking number. Any failure, from a missing configuration row to unparsable content, is logged
 * without detail and returned as null. TemplateTG treats null as an error.
 */
using Entitis.Services.Tres_Guerras;
using Global_Conexion;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;

namespace Entitis.Model.Paquetera.Tres_Guerras.Model
{
    public class mdlTG
    {
        public ResponseTresGuerras rastreo(string rastreo)
        {
            clsLog log = new clsLog();
            clsConexion conexion = new clsConexion();

            try
            {
                string urlTresGuerras = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` = 'ENDPOINT_TRES_GUERRAS_TRACKING'", new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();
                string usuario = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` = 'USERNAME_TRES_GUERRAS'", new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();
                string password = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` = 'PASSWORD_TRES_GUERRAS'", new MySqlParameter[] { }, CommandType.Text).Rows[0]["value"].ToString();

                var client = new RestClient(urlTresGuerras);

                var request = new RestRequest("", Method.POST, DataFormat.None);

                // The request type is always "01"; only the tracking number and the stored
                // credentials vary.
                RequestTresGuerras jsontg = new RequestTresGuerras()
                {
                    type="01",
                    rastreo =rastreo,
                    Access_Usr =usuario,
                    Access_Pass =password
                };

                request.AddJsonBody(JsonConvert.SerializeObject(jsontg));

                IRestResponse response = client.Execute(request);

                // NullValueHandling.Ignore skips JSON nulls, so those properties keep their
                // defaults instead of being assigned null.
                ResponseTresGuerras responsetg = JsonConvert.DeserializeObject<ResponseTresGuerras>(response.Content, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                return responsetg;

            }
            catch (Exception)
            {
                // The exception itself is dropped; only this fixed message is written.
                log.EscribeLog("Error en el proceso de rastreo");
                return null;
            }

        }
    }
}
