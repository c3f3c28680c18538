/*
 * Confirms delivery of an order with a marketplace and records the confirmation in the order
 * database. EntregaCyritra drives the flow, loading the bearer token through Login before each
 * attempt and calling TokenRefresh after an Unauthorized reply. TokenRefresh signs in with the
 * stored credentials and writes the new token back to m_configuration, so the next Login reads it.
 * A confirmation counts only when the reply is Created and its message names the order. The
 * header's shipping status is then set and the exchange is logged in pcg_request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Entitis.Cyritra;
using Global_Conexion;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;

namespace Entitis.Model.Marketplace.mdlCyritra
{
    public class mdlCyritra
    {
        public String Token { get; set; }

        /// <summary>
        /// The token is kept in the ENDPOINT_REFRESH_TOKEN_CYRITRA row, the same row
        /// TokenRefresh writes; a missing row throws to the caller.
        /// </summary>
        public void Login()
        {
            clsConexion loConexion = new clsConexion();

            var tabla = loConexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` ='ENDPOINT_REFRESH_TOKEN_CYRITRA';");

            Token = tabla.Rows[0]["value"].ToString();

        }


        /// <summary>
        /// Has no try, so a missing configuration row or a failed call reaches EntregaCyritra's
        /// catch; a reply other than Created leaves both Token and the stored row unchanged.
        /// </summary>
        public void TokenRefresh()
        {
            clsConexion loConexion = new clsConexion();
            clsLog logCyriTra = new clsLog();

            var username = loConexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='USER_CYRITRA';").Rows[0]["value"].ToString();
            var password = loConexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='PASSWORD_CYRITRA';").Rows[0]["value"].ToString();

            var endpoint = loConexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_TOKEN_CYRITRA';").Rows[0]["value"].ToString();
            requestTokenCredi reqCredTienda = new requestTokenCredi()
            {
                username = username,
                password = password
            };

            // Credentials go as a JSON body with no extra headers, and success is signalled by the
            // reason text Created, that is HTTP 201.
            IRestResponse response = UtilsHerper.ApiHandler(endpoint, Method.POST, null, null, JsonConvert.SerializeObject(reqCredTienda));

            if (response.StatusDescription == "Created")
            {
                responseTokenCredi resContent = JsonConvert.DeserializeObject<responseTokenCredi>(response.Content);

                Token = resContent.access_token;

                // date_upd gets only the day, in yyyy-MM-dd form, rather than a full timestamp.
                loConexion.EjecutarConsulta("UPDATE m_configuration SET value = @value, date_upd = @date_upd where name= 'ENDPOINT_REFRESH_TOKEN_CYRITRA'", new MySqlParameter[]
                {
                    new MySqlParameter("@value", resContent.access_token),
                    new MySqlParameter("@date_upd", DateTime.Now.ToString("yyyy-MM-dd"))
                }, CommandType.Text);

                logCyriTra.EscribeLog("Token refrescado");
            }
        }

        
        /// <summary>
        /// Tries to confirm delivery under two different order numbers and, on a matching reply,
        /// marks the sale order Delivered; failures are only logged with the exception message.
        /// </summary>
        public void EntregaCyritra(string so, string reference_order_number)
        {
            clsConexion loConexion = new clsConexion();
            clsLog logCyriTra = new clsLog();
            IRestResponse res = null;

            try
            {
                string endpoint = loConexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name`='ENDPOINT_ENTREGA_CYRITRA';").Rows[0]["value"].ToString();

                int maxIntentos = 3;
                int intentos = 0;

                while (intentos < maxIntentos)
                {
                    // Login runs on every pass, so a token refreshed in the previous pass is
                    // picked up from the database.
                    Login();
                    intentos++;
                    Dictionary<String, String> headers = new Dictionary<string, string>() { { "Authorization", "Bearer " + Token }, { "Content-Type", "application/json" } };

                    // Pass 1 sends the sale order id so; passes 2 and 3 send the marketplace
                    // reference, so pass 3 retries it with a token refreshed after pass 2.
                    switch (intentos)
                    {
                        case 1:
                            responseConfirmaCredi reqConfirmaCyriTra = new responseConfirmaCredi()
                            {
                                numOrden = so,
                                estado = "Entregado"
                            };

                            res = UtilsHerper.ApiHandler(endpoint, Method.POST, headers, null, JsonConvert.SerializeObject(reqConfirmaCyriTra));

                            break;
                        case 2:
                        case 3:

                            responseConfirmaCredi reqConfirmaCyriTra2 = new responseConfirmaCredi()
                            {
                                numOrden = reference_order_number,
                                estado = "Entregado"
                            };

                            res = UtilsHerper.ApiHandler(endpoint, Method.POST, headers, null, JsonConvert.SerializeObject(reqConfirmaCyriTra2));
                            break;
                    }


                    if (res.StatusDescription == "Created")
                    {
                        // Serializing the body string again wraps it in quotes and escapes its
                        // inner quotes, so {"message":"x"} becomes "{\"message\":\"x\"}", which is
                        // why the expected texts below carry escaped quotes.
                        string resContent = JsonConvert.SerializeObject(res.Content);


                        // The match is exact: the message must end with reference_order_number or
                        // so, and any extra field, spacing or other wording counts as no
                        // confirmation and leads to another pass.
                        if(resContent == "\"{\\\"message\\\":\\\"Cambio de estado guardado con exito para " + reference_order_number + "\\\"}\""  ||
                            (resContent == "\"{\\\"message\\\":\\\"Cambio de estado guardado con exito para " + so + "\\\"}\""))
                        {
                            logCyriTra.EscribeLog("Se confirmo la entrega");
                            loConexion.EjecutarConsulta("UPDATE sale_order_header SET shipping_status = @shipping_status WHERE sale_order_id=@sale_order_id", new MySqlParameter[]
                            {
                            new MySqlParameter("@shipping_status", "Delivered"),
                            new MySqlParameter("@sale_order_id", so)
                            }, CommandType.Text);

                            logCyriTra.EscribeLog("Se actualizo en header");

                            // request_str is stored empty and purchase_order_id holds the
                            // marketplace reference; this row is written only for a confirmed
                            // delivery.
                            loConexion.EjecutarConsulta("INSERT INTO pcg_request (request_str, response_str, purchase_order_id, sale_order_id, date_created, source,user_id) VALUES (@request_str, @response_str, @purchase_order_id, @sale_order_id, @date_created, @source, @user_id)", new MySqlParameter[]
                            {
                                new MySqlParameter("@request_str", ""),
                                new MySqlParameter("@response_str", resContent),
                                new MySqlParameter("@purchase_order_id", reference_order_number),
                                new MySqlParameter("@sale_order_id", so),
                                new MySqlParameter("@date_created", DateTime.Now),
                                new MySqlParameter("@source", "EntregaCyritra"),
                                new MySqlParameter("@user_id", 1)
                            }, CommandType.Text);

                            // Leaves the loop after the first confirmed delivery, so later passes
                            // send no second confirmation.
                            break;

                        }
                        else
                        {
                            if (res.StatusDescription == "Unauthorized")
                            {
                                TokenRefresh();
                            }
                        }
                    }
                    else
                    {
                        if (res.StatusDescription == "Unauthorized")
                        {
                            TokenRefresh();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logCyriTra.EscribeLog("Error en la confirmación de Cyritra " + e.Message);
            }
        }
    }
}
