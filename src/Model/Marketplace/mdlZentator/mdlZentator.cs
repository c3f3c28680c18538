/*
 * Confirms delivery of an order with a marketplace and records the result locally. Login loads the
 * bearer token and the service's base URL from m_configuration into Token and Url, which both
 * ConfirmDelivered and GetOrder use, so Login must run first. ConfirmDelivered issues the delivery
 * PUT and logs the reply through clsLog. GetOrder fetches the order as a clsPedidoZentator.
 * ActualizaEstatus uses that object to update the order header, detail and tracking tables and to
 * append a history row through AddTrackingHistory_Status_.
 */
using System;
using System.Data;
using Global_Conexion;
using RestSharp;
using Newtonsoft.Json;
using Services.Zentator;
using MySqlConnector;

namespace Entitis.Model.Marketplace.mdlZentator
{
    public class mdlZentator
    {
        public String Token { get; set; }
        public String Url { get; set; }

        /// <summary>
        /// Reads the token from the ENDPOINT_EK_TOKEN row and the base URL from the ENDPOINT_EK row;
        /// any failure, including a missing row, is swallowed and leaves "0" as the token, so later
        /// calls still send an Authorization header.
        /// </summary>
        public string Login()
        {
            try
            {
                clsConexion loConexion = new clsConexion();
                DataRow dr = loConexion.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'ENDPOINT_EK_TOKEN'", new MySqlParameter[0], CommandType.Text).Rows[0];

                Token = dr["value"].ToString();
                Url = loConexion.TraeDataTable("SELECT value FROM m_configuration WHERE name = 'ENDPOINT_EK'", new MySqlParameter[0], CommandType.Text).Rows[0]["value"].ToString();
            }
            catch (Exception)
            {
                Token = "0";
            }
            return Token;
        }

        public string ConfirmDelivered(string pedido, string so)
        {
            clsLog logEk = new clsLog();
            String url = string.Empty;
            // ron is the first 15 characters of pedido. This line sits outside the try, so a
            // pedido shorter than 15 characters throws ArgumentOutOfRangeException to the caller
            // instead of returning null.
            var ron = pedido.Substring(0, 15);
            try
            {
                // The order segment uses the 15-character prefix while the invoice segment uses
                // the whole pedido; a 20-character pedido gives its first 15 characters in the
                // order path and "inv-" plus all 20 as the invoice id.
                url = Url + "orders/" + ron + "/invoice/inv-" + pedido + "/tracking";

                var client = new RestClient(url);
                var request = new RestRequest(System.String.Empty, Method.PUT);
                request.AddHeader("Authorization", "Bearer " + Token);
                IRestResponse response = client.Execute(request);
                var resultado = response.Content;

                // Status code and body are logged whatever the outcome, and the body is returned
                // either way, so the caller must inspect the content to tell a failure from
                // success.
                logEk.AgregaPcgRequest(url, response.StatusCode.ToString() + " Content: " + resultado, "0", so, "Confirmacion entregado EK");

                return resultado;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the deserialized order, or null when the request or deserialization throws;
        /// Login must have set Token beforehand.
        /// </summary>
        public clsPedidoZentator GetOrder(string pedido)
        {

            try
            {
                string url = Url + "orders/" + pedido;

                var client = new RestClient(url);
                var request = new RestRequest(System.String.Empty, Method.GET);
                request.AddHeader("Authorization", "Bearer " + Token);
                IRestResponse response = client.Execute(request);
                var Info = JsonConvert.DeserializeObject<clsPedidoZentator>(response.Content);
                return Info;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 1 after all writes, or 0 when pedido is null or any step throws. The statements
        /// run separately, so writes made before a failure are not undone.
        /// </summary>
        public int ActualizaEstatus(clsPedidoZentator pedido, string so, string status, string ron,string tracking_number)
        {
            var result = 0;

            try
            {
                clsConexion loConexion = new clsConexion();
                if (pedido != null)
                {
                    int? status_id = 12;
                    // The header row is matched on pedido.id against reference_order_number, while
                    // the detail rows below are matched on so; both get status id 12.
                    result = loConexion.EjecutarConsulta("UPDATE sale_order_header SET shipping_status = @shipping_status, sale_order_status_id = 12 WHERE reference_order_number=@reference_order_number", new MySqlParameter[]
                    {
                new MySqlParameter("@shipping_status", pedido.status),
                new MySqlParameter("@reference_order_number", pedido.id)
                    }, CommandType.Text);

                    loConexion.EjecutarConsulta("UPDATE sale_order_detail SET sale_order_status_id = @sale_order_status_id WHERE sale_order_id = @sale_order_id;", new MySqlParameter[]
                    {
                new MySqlParameter("@sale_order_status_id", status_id),
                new MySqlParameter("@sale_order_id", so)
                    }, CommandType.Text);
                    // Each call appends a new tracking row with detail id 0 and user 1, so
                    // repeated calls for the same order add duplicate rows.
                    loConexion.EjecutarConsulta("INSERT sale_order_tracking (sale_order_id,sale_order_detail_id,sale_order_status_id,user_id,date_created) VALUES (@sale_order_id,0,12,1,NOW())", new MySqlParameter[]
                    {
                new MySqlParameter("@sale_order_id", so)
                    }, CommandType.Text);

                    // The status argument goes in as estatus and pedido.status as status_api, with
                    // the whole order serialized to JSON as the response text.
                    AddTrackingHistory_Status_(so, status, pedido.status, Url + "orders/" + ron,JsonConvert.SerializeObject(pedido), ron, tracking_number, "GetOrder_EK confirmacion Entregado","Pruebas iniciales");
                    result = 1;
                }
                else
                {
                    result = 0;
                }
            }
            catch (Exception)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Appends one history row with status_num 1 and the database's NOW(); it has no try, so a
        /// failure reaches ActualizaEstatus, which then returns 0.
        /// </summary>
        public void AddTrackingHistory_Status_(string sale_order_id, string status,string status_new, string request_str, string response_str, string ron, string tracking_number, string source, string coment)
        {
            clsConexion loConexion = new clsConexion();

            loConexion.EjecutarConsulta(
                    "insert into tracking_status_Zentator "
                    + " ( sale_order_id, estatus, status_api, request_str, response_str, referencia, tracking_number, source, date_create, cooment, status_num) "
                    + " values"
                    + " (@sale_order_id, @estatus, @status_api, @request_str, @response_str, @referencia, @tracking_number, @source,NOW(), @cooment, 1);",
                    new MySqlParameter[] {
                            new MySqlParameter("@sale_order_id", sale_order_id),
                            new MySqlParameter("@estatus", status),
                             new MySqlParameter("@status_api", status_new),
                            new MySqlParameter("@request_str", request_str),
                            new MySqlParameter("@response_str", response_str),
                            new MySqlParameter("@referencia", ron),
                             new MySqlParameter("@tracking_number", tracking_number),
                            new MySqlParameter("@source", source),
                            new MySqlParameter("@cooment", coment)

                    },
                    CommandType.Text
                    );

        }
    }
}
