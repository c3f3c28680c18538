/*
 * Confirms delivery of an order with a marketplace, then reads the order back to record its
 * shipping status. ConfirmDramelio drives the flow. On each attempt it loads the stored access token
 * through Login and sends a PUT to the delivery endpoint. On success, or on a 400 reply, it hands
 * over to GetOrders, which polls the order until it reports delivered and then writes that status
 * to sale_order_header. The access token lives in a row of m_configuration, and TokenDramelio fetches
 * a fresh one after an Unauthorized reply and writes it back there. Token is shared state, so
 * GetOrders sends whatever Login or TokenDramelio last set.
 */
using System;
using System.Data;
using Common.Model.DB.Dramelio;
using Global_Conexion;
using Newtonsoft.Json;
using System.Net;
using MySqlConnector;
using RestSharp;
using System.Collections.Generic;

namespace Entitis.Model.Marketplace.mdlDramelio
{
    public class mdlDramelio
    {
        /// <summary>
        /// Bearer token shared by every call on this instance; Login sets it from the database,
        /// TokenDramelio sets it from a login reply, and it is null after a failed login.
        /// </summary>
        private String Token { get; set; }
        /// <summary>
        /// Reads the current token from m_configuration without contacting the marketplace; if the
        /// row is missing, Rows[0] throws and, since nothing here catches it, the exception reaches
        /// the caller's catch.
        /// </summary>
        public string Login()
        {
            clsConexion loConexion = new clsConexion();
            DataRow dr = loConexion.TraeDataTable("SELECT value FROM m_configuration WHERE `name` = 'ACCESS_TOKEN_DRAMELIO'", new MySqlParameter[0], CommandType.Text).Rows[0];

            Token = dr["value"].ToString();

            return Token;
        }
        /// <summary>
        /// Requests a new access token and stores it both in m_configuration and in Token; a
        /// non-200 reply clears Token, and any exception, such as a missing configuration row, is
        /// only logged.
        /// </summary>
        public void TokenDramelio()
        {
            clsConexion clc = new clsConexion();
            clsLog logDramelio = new clsLog();

            try
            {
                // Traer info de la BD
                var username = clc.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'USERNAME_DRAMELIO';").Rows[0]["value"].ToString();
                var password = clc.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'PASSWORD_DRAMELIO';").Rows[0]["value"].ToString();
                var authorization = clc.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'AUTHORIZATION_DRAMELIO';").Rows[0]["value"].ToString();
                // The login URL is a template whose @user and @password placeholders are replaced
                // with the stored credentials, so they are sent in the URL rather than in a body.
                var endpoint_login = clc.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'ENDPOINT_DRAMELIO_URL';").Rows[0]["value"].ToString().Replace("@user", username).Replace("@password", password);

                Dictionary<String, String> headers = new Dictionary<string, string>() { { "Authorization", authorization } };
                
                IRestResponse response = UtilsHerper.ApiHandler(endpoint_login, Method.POST, headers);

                // Only HTTP 200 counts as success; the token row is then updated with the new
                // token and the current local time.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    ResponseToken_Dramelio resToken = JsonConvert.DeserializeObject<ResponseToken_Dramelio>(response.Content);

                    clc.EjecutarConsulta("UPDATE m_configuration set value = @accesstoken, date_upd = @date_upd WHERE `name` = 'ACCESS_TOKEN_DRAMELIO'", new MySqlParameter[] 
                    {
                        new MySqlParameter("@accesstoken", resToken.access_token),
                        new MySqlParameter("@date_upd", DateTime.Now)
                    },
                    CommandType.Text
                    );

                    Token = resToken.access_token;
                }
                else
                {
                    // With Token cleared, any request sent before the next Login carries "Bearer "
                    // with nothing after it.
                    Token = null;
                }
            }
            catch (Exception e)
            {
                logDramelio.EscribeLog("Error al generar el Token");
            }
        }

        /// <summary>
        /// Returns "OK" once the delivery PUT succeeds; returns null when the attempts run out,
        /// after a 400 reply, or on an exception.
        /// </summary>
        public string ConfirmDramelio(string reference, string so)
        {
            clsConexion clc = new clsConexion();
            clsLog logDramelio = new clsLog();
            try
            {
                // Traer info de la BD
                var endpoint_confirmation = clc.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'ENDPOINT_DRAMELIO_ENTREGA';").Rows[0]["value"].ToString();
                // The invoice id comes from the sale order: so "1234" gives "inv-1234", which
                // replaces @invoice_id while the marketplace reference replaces @order_id.
                String invoice_id = "inv-" + so;
                var endpoint_confirmation_url = endpoint_confirmation.Replace("@order_id", reference).Replace("@invoice_id", invoice_id);

                int maxIntentos = 3;

                for (int intentos = 0; intentos < maxIntentos; intentos++)
                {
                    // Obtener Token y meterlo en el header
                    Login();

                    Dictionary<String, String> headers = new Dictionary<string, string>() { { "Authorization", "Bearer " + Token }, {"Accept", "application/json"} };


                    IRestResponse response = UtilsHerper.ApiHandler(endpoint_confirmation_url, Method.PUT, headers);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        logDramelio.EscribeLog("confirmo entrega");
                        GetOrders(reference, so);

                        return "OK";
                    }
                    else
                    {
                        if (response.StatusDescription == "Unauthorized")
                        {
                            TokenDramelio();
                        }
                        else
                        {
                            // A 400 reply stops the retries after syncing the status through
                            // GetOrders, but the method still returns null; any other failure
                            // falls through to the next pass.
                            if(response.StatusCode == HttpStatusCode.BadRequest)
                            {
                                GetOrders(reference, so);
                                break;
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                logDramelio.EscribeLog("Error en la confirmación del pedido en Dramelio");
                return null;
            }
        }

        /// <summary>
        /// Reads the order up to three times and, once its status is "delivered", writes that
        /// status to sale_order_header for the sale order. It never calls Login, so Token must
        /// already be set.
        /// </summary>
        public void GetOrders(string reference, string so)
        {
            clsLog logDramelio = new clsLog();
            clsConexion clc = new clsConexion();

            try
            {
                // Traer info de la BD
                var endpoint = clc.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'ENDPOINT_DRAMELIO';").Rows[0]["value"].ToString();
                // The base endpoint needs a trailing slash for "orders/" to join correctly; a base
                // ending in "/api/" with reference "A1" gives "/api/orders/A1".
                var endpoint_url = endpoint + "orders/" + reference;

                int maxIntentos = 3;

                for (int intentos = 0; intentos < maxIntentos; intentos++)
                {
                    Dictionary<String, String> headers = new Dictionary<string, string>() { { "Authorization", "Bearer " + Token } };


                    IRestResponse response = UtilsHerper.ApiHandler(endpoint_url, Method.GET, headers);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var resContent = JsonConvert.DeserializeObject<ResponseGetOrders_Dramelio>(response.Content);

                        var status = resContent.status;
                        // Any other status leaves the database unchanged, and the loop asks again
                        // at once with no pause between passes.
                        if(status == "delivered")
                        {
                            logDramelio.EscribeLog("El status ya se encuentra en: status " + status);
                            clc.EjecutarConsulta("UPDATE sale_order_header SET shipping_status = @shipping_status WHERE sale_order_id = @sale_order_id;", new MySqlParameter[]
                            {
                                new MySqlParameter("@shipping_status", status),
                                new MySqlParameter("@sale_order_id", so)
                            }, CommandType.Text);
                            return;
                        }
                      
                    }
                    else
                    {
                        if (response.StatusDescription == "Unauthorized")
                        {
                            // The next pass uses the renewed token because TokenDramelio sets the
                            // shared Token property directly.
                            TokenDramelio();
                        }
                    }

                }
            }
            catch (Exception e)
            {
                logDramelio.EscribeLog("Error en el GetOrders de Dramelio");
            }
        }
    }
}
