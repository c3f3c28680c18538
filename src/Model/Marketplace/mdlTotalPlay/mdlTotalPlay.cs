/*
 * Confirms a delivery by reading a URL template from m_configuration, filling in its order and
 * shop placeholders, and sending a PUT whose JSON body holds one additional field,
 * delivered-manual, with the value true. A success is recognized only by an HTTP 200 reply. In
 * that case the call is logged, an audit row linking the reference to the sale order is written to
 * pcg_request, and the status description is returned. Any other status returns null, and any
 * exception is logged and also returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RestSharp;
using System.Net;
using MySqlConnector;
using Entitis.Services.Total_Play;
using Newtonsoft.Json;

namespace Entitis.Model.Marketplace.mdlTotalPlay
{
    public class mdlTotalPlay
    {
        public string ConfirmEntrega(string reference, string pack_id, string so)
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            
            try
            {
                // Rows[0] needs the ENDPOINT_ENTREGA_TOTALPLAY row to exist; without it the
                // indexer throws and the catch returns null. Replace substitutes every occurrence,
                // so reference "A1" and pack_id "7" turn each @order_id into A1 and each @shop_id
                // into 7.
                string url = conexion.TraeDataTable("SELECT `value` FROM m_configuration WHERE `name` ='ENDPOINT_ENTREGA_TOTALPLAY';",
                new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString().Replace("@order_id", reference).Replace("@shop_id", pack_id);

                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "Authorization", "YOUR_API_KEY" },
                    { "Accept", "application/json" },
                };



                // This object is serialized as the PUT body, while the audit row below stores
                // clsResponse.ToString() rather than that serialized JSON.
                clsResponseConfirm_Entrega clsResponse = new clsResponseConfirm_Entrega()
                {
                    order_additional_fields = new List<OrderAdditionalField>()
                    {
                        new OrderAdditionalField 
                        {
                            code= "delivered-manual",
                            type= "BOOLEAN",
                            value= "true"
                        }
                    }
                };

                //creacion de peticion
                IRestResponse mdlResponse = UtilsHerper.ApiHandler(url, Method.PUT, headers, null, JsonConvert.SerializeObject(clsResponse));
                // Only exactly 200 counts; any other code, 2xx or not, falls through to return
                // null with no audit row written.
                if (mdlResponse.StatusCode == HttpStatusCode.OK)
                {
                    clsLog.EscribeLog("Se confirmo la entrega");
                    // Written only after a successful PUT. The source is fixed, user_id is 1, and
                    // date_created takes the server's local time.
                    conexion.EjecutarConsulta("INSERT INTO pcg_request (request_str, response_str, purchase_order_id, sale_order_id, date_created, source,user_id) VALUES (@request_str, @response_str, @purchase_order_id, @sale_order_id, @date_created, @source, @user_id)",
                    new MySqlParameter[]{
                                                new MySqlParameter("@request_str",clsResponse.ToString()),
                                                new MySqlParameter("@response_str",mdlResponse.StatusDescription),
                                                new MySqlParameter("@purchase_order_id",reference),
                                                new MySqlParameter("@sale_order_id",so),
                                                new MySqlParameter("@date_created",DateTime.Now),
                                                new MySqlParameter("@source","EntregaCyritra"),
                                                new MySqlParameter("@user_id",1),
                                    }, CommandType.Text);

                    return mdlResponse.StatusDescription;
                }
                return null;
            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error en la confirmacion de entrega en Total Play " + ex);
                return null;
            }
        }
    }
}
