/*
 * Confirms delivery of an order with a marketplace, uploads delivery evidence, and reads the order
 * back to record its shipping status. Each public flow derives a short order number from the
 * reference according to the channel. On every attempt it loads the stored bearer token through
 * Login, and it calls newtoken when a reply is Unauthorized. ConfirmTracking and Facturacion post
 * to endpoint templates read from m_configuration; on success they call GetOrder, which writes the
 * status name to sale_order_header once the order reports status id 4 or 5. Each loop makes at
 * most three attempts.
 */
using System;
using System.Data;
using System.Net;
using Entitis.Services.CSSRS;
using Global_Conexion;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;

namespace Entitis.Model.Marketplace.mdlCSSRS
{
    public class mdlCSSRS
    {
        public String Token { get; set; }

        /// <summary>
        /// Loads the token stored in m_configuration. It runs at the start of every attempt and
        /// replaces whatever value Token held before.
        /// </summary>
        public string Login()
        {
            clsConexion loConexion = new clsConexion();
            string sql = "SELECT value FROM m_configuration WHERE `name` = 'ACCESS_TOKEN_CLAROSHOP'";
            DataRow dr = loConexion.TraeDataTable(sql, new MySqlParameter[0], CommandType.Text).Rows[0];

            Token = dr["value"].ToString();

            return Token;
        }

        /// <summary>
        /// Requests a token with a form-encoded password grant and stores it in Token and in
        /// ACCESS_TOKEN_CLAROSHOP, where the next Login reads it. Returns the parsed reply, or null
        /// when the request or parsing throws; the status code is not checked.
        /// </summary>
        public ResponseTokenCSSRS newtoken()
        {
            clsConexion clc = new clsConexion();
            clsLog log = new clsLog();
            string Endpoint = string.Empty;
            string cookiejs = string.Empty;
            try
            {
                var sqltoken = "SELECT `value` FROM m_configuration WHERE name = 'ENDPOINT_CLAROSHOP_LOGIN'";
                var ct = clc.TraeDataTable(sqltoken);
                Endpoint = ct.Rows[0]["value"].ToString();
                var sqltoken2last = "SELECT `value` FROM m_configuration WHERE name = 'ENDPOINT_CLAROSHOP_LOGIN'";
                var ct2last = clc.TraeDataTable(sqltoken2last);
                cookiejs = ct.Rows[0]["value"].ToString();

                var client = new RestClient(Endpoint);
                var request = new RestRequest(System.String.Empty, Method.POST);

                request.AddHeader("Cookie", cookiejs);
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddParameter("client_id", "integradores");
                request.AddParameter("grant_type", "password");
                request.AddParameter("username", "YOUR_USERNAME");
                request.AddParameter("password", "YOUR_PASSWORD");

                IRestResponse response = client.Execute(request);
                ResponseTokenCSSRS resTracking = JsonConvert.DeserializeObject<ResponseTokenCSSRS>(response.Content);
                Token = resTracking.access_token;

                clc.EjecutarConsulta("UPDATE m_configuration set value = @accesstoken, date_upd = @date_upd WHERE `name` = 'ACCESS_TOKEN_CLAROSHOP'", new MySqlParameter[]
                {
                    new MySqlParameter("@accesstoken", resTracking.access_token),
                    new MySqlParameter("@date_upd", DateTime.Now)
                }, CommandType.Text);

                return resTracking;
            }
            catch (Exception e)
            {
                log.EscribeLog("Error al sacar el token");
                return null;
            }
        }

        /// <summary>
        /// Posts a status of "entregado" for the order and, once a post returns 200, refreshes the
        /// stored shipping status through GetOrder and stops. Errors, including a too-short
        /// reference, are only logged.
        /// </summary>
        public void ConfirmTracking(string canal, string reference, string tracking, string so)
        {
            clsLog log = new clsLog();
            clsConexion clc = new clsConexion();
            try
            {
                string sqlconfirmentregaendpoint = "SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_CSSRS_CONFIRMACION_ENTREGA'";
                var ct = clc.TraeDataTable(sqlconfirmentregaendpoint);
                var endpointconfirmentrega = ct.Rows[0]["value"].ToString();
                string orden = string.Empty;

                // The order number is a prefix of reference whose length depends on the channel:
                // SN takes 7 characters, SR 8 and CS 6, so reference "12345678AB" under SR gives
                // "12345678". Any other channel leaves it empty, and a shorter reference makes
                // Substring throw into the catch.
                switch (canal)
                {
                    case "SN":
                        orden = reference.Substring(0, 7);
                        break;
                    case "SR":
                        orden = reference.Substring(0, 8);
                        break;
                    case "CS":
                        orden = reference.Substring(0, 6);
                        break;
                }

                int intentos = 0;
                int maxintentos = 3;

                // Each pass waits one second before posting; the first confirmed pass ends the loop.
                while (intentos < maxintentos)
                {
                    System.Threading.Thread.Sleep(1000);
                    Login();
                    intentos++;

                    // The endpoint template carries @canal, @orden and @tracking placeholders,
                    // which are filled on each pass.
                    var apiUrl = endpointconfirmentrega.Replace("@canal", canal).Replace("@orden", orden).Replace("@tracking", tracking);
                    var client = new RestClient(apiUrl);
                    var request = new RestRequest(System.String.Empty, Method.POST);
                    request.AddHeader("Content-Type", "application/json");
                    request.AddHeader("Authorization", "Bearer " + Token);
                    requestCSSRS reqConfirm = new requestCSSRS()
                    {
                        status = "entregado"
                    };
                    request.AddJsonBody(JsonConvert.SerializeObject(reqConfirm));
                    IRestResponse response = client.Execute(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        log.EscribeLog("Se confirm");
                        GetOrder(reference, so, canal);
                        break;
                    }
                    else
                    {
                        // Unauthorized is matched on the reason text rather than on the numeric
                        // status code.
                        if (response.StatusDescription == "Unauthorized")
                        {
                            newtoken();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.EscribeLog("Error en la confirmacion del pedido");
            }

        }

        /// <summary>
        /// Returns the status id "4" or "5" of the first order entry that has one, after writing
        /// that entry's status name to sale_order_header. Returns null when no entry reaches those
        /// ids within three passes, or when anything throws.
        /// </summary>
        public string GetOrder(string reference, string so, string canal)
        {
            clsConexion clc = new clsConexion();
            clsLog log = new clsLog();
            //Variables 
            string responseGetOrder = string.Empty;
            string orden = string.Empty;
            try
            {
                // The one-second pause happens once before the loop, while the callers pause
                // before every pass.
                System.Threading.Thread.Sleep(1000);
                string sqlgetOrder = "SELECT `value` FROM m_configuration WHERE name = 'ENDPOINT_CLAROSHOP_GETORDER'";
                var ct = clc.TraeDataTable(sqlgetOrder);
                responseGetOrder = ct.Rows[0]["value"].ToString();

                switch (canal)
                {
                    case "SN":
                        orden = reference.Substring(0, 7);
                        break;
                    case "SR":
                        orden = reference.Substring(0, 8);
                        break;
                    case "CS":
                        orden = reference.Substring(0, 6);
                        break;
                }

                int intentos = 0;
                int maxintentos = 3;

                while (intentos < maxintentos)
                {
                    Login();
                    intentos++;

                    // Only @reference is replaced, and it gets the channel-derived prefix rather
                    // than the full reference.
                    var apiUrl = responseGetOrder.Replace("@reference", orden);

                    var client = new RestClient(apiUrl);
                    var request = new RestRequest(System.String.Empty, Method.GET);
                    request.AddHeader("Authorization", "Bearer " + Token);
                    IRestResponse response = client.Execute(request);

                    // Success is judged by the reason text "OK" rather than by the numeric code.
                    if (response.StatusDescription == "OK")
                    {
                        ResponseGetOrderCSSRS resOrder = JsonConvert.DeserializeObject<ResponseGetOrderCSSRS>(response.Content);
                        // A reply without data makes Count throw; the catch then logs the error
                        // and returns null.
                        var count_orders = resOrder.data.Count;

                        for (int i = 0; i < count_orders; i++)
                        {
                            string id = resOrder.data[i].colocationStatus.id;
                            string name = resOrder.data[i].colocationStatus.name;
                            log.EscribeLog("Estatus del pedido: " + name);

                            // Only ids 4 and 5 update the header, and the status name is stored
                            // exactly as the marketplace returns it.
                            if (id == "4" || id == "5")
                            {
                                clc.EjecutarConsulta("UPDATE sale_order_header SET shipping_status = @shipping_status WHERE sale_order_id = @sale_order_id;", new MySqlParameter[]
                                {
                                    new MySqlParameter("@shipping_status", name),
                                    new MySqlParameter("@sale_order_id", so)
                                }, CommandType.Text);
                                log.EscribeLog("Se actualizo el status");

                                return id;
                            }
                            else
                            {
                                log.EscribeLog("no cambio de status el pedido");
                            }
                        }
                    }
                    else
                    {
                        if (response.StatusDescription == "Unauthorized")
                        {
                            newtoken();
                        }
                    }

                }
                return null;
            }
            catch (Exception e)
            {
                log.EscribeLog("Error en el GetOrder");
                return null;
            }
        }

        /// <summary>
        /// Uploads the delivery evidence image for the order and repeats until GetOrder reports
        /// status id "5" or three attempts are used up; any exception is only logged.
        /// </summary>
        public void Facturacion(string tracking_number, string reference, byte[] evidencia, string canal, string so)
        {
            clsConexion clc = new clsConexion();
            clsLog log = new clsLog();

            try
            {

                var sqlEndpoint = "SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_FACTURA_CSSS';";
                var dt = clc.TraeDataTable(sqlEndpoint);
                var endpointfact = dt.Rows[0]["value"].ToString();

                string orden = string.Empty;

                switch (canal)
                {
                    case "SN":
                        orden = reference.Substring(0, 7);
                        break;
                    case "SR":
                        orden = reference.Substring(0, 8);
                        break;
                    case "CS":
                        orden = reference.Substring(0, 6);
                        break;
                }

                int intentos = 0;
                int maxintentos = 3;

                while (intentos < maxintentos)
                {
                    System.Threading.Thread.Sleep(1000);
                    Login();
                    intentos++;

                    var apiUrl = endpointfact.Replace("@canal", canal).Replace("@orden", orden).Replace("@tracking", tracking_number);
                    var client = new RestClient(apiUrl);
                    var request = new RestRequest(System.String.Empty, Method.POST);
                    request.AddHeader("Cookie", "JSESSIONID=YOUR_SESSION_ID; JSESSIONID=YOUR_SESSION_ID");
                    request.AddHeader("Authorization", "Bearer " + Token);
                    // The evidencia bytes are sent as a multipart file part named evidencia, with
                    // a fixed JPEG file name and content type whatever their actual format.
                    request.AlwaysMultipartFormData = true;
                    request.AddFile("evidencia", evidencia, "imagen.jpg", "image/jpeg");
                    IRestResponse response = client.Execute(request);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        log.EscribeLog("Se confirm");
                        // Only id "5" stops the retries; "4" or null leads to another upload on
                        // the next pass.
                        if (GetOrder(reference, so, canal) == "5")
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (response.StatusDescription == "Unauthorized")
                        {
                            newtoken();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.EscribeLog("Error en la confirmacion del pedido");
            }
        }
    }
}
