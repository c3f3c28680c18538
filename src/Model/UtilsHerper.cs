/*
 * Shared helpers: a generic RestSharp call wrapper, plus two methods that move a sale order to a
 * final status (12, or 22 for partial) in sale_order_header, sale_order_detail and
 * sale_order_tracking. Each status method first counts tracking rows with its own status id and
 * writes only when none exist, so repeated calls for the same order write once. Each of the three
 * writes is a separate EjecutarConsulta call. If one throws, the catch only logs, and writes
 * already made stay in place.
 */
using MySqlConnector;
using System;
namespace Entitis.Model
{
    public class UtilsHerper
    {
        /// <summary>
        /// Returns the raw response, including non-2xx replies; null is returned only when building
        /// or executing the request throws, after the URL and message are logged. RestSharp places
        /// AddParameter values in the query string for GET and in a form body for POST; a non-empty
        /// body is added as JSON.
        /// </summary>
        public static RestSharp.IRestResponse ApiHandler(string url, RestSharp.Method method, System.Collections.Generic.Dictionary<string, string> headers = null, System.Collections.Generic.Dictionary<string, string> parameters = null, string body = null)
        {
            try
            {
                RestSharp.RestClient client = new RestSharp.RestClient(url);
                RestSharp.RestRequest request = new RestSharp.RestRequest("", method, RestSharp.DataFormat.None);


                if (headers != null)
                {
                    request.AddHeaders(headers);
                }
                if (parameters != null)
                {
                    foreach (var value in parameters)
                    {
                        request.AddParameter(value.Key, value.Value);
                    }
                }
                if (!string.IsNullOrEmpty(body))
                {
                    request.AddJsonBody(body);
                }


                return client.Execute(request);
            }
            catch (Exception ex)
            {
                new Global_Conexion.clsLog().EscribeLog("Error en la peticion a " + url + ": " + ex.Message);
                return null;
            }
        }

        public void Status_final(string so)
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog log= new Global_Conexion.clsLog();

            try
            {
                // COUNT(*) always yields one row, so Rows[0] is present; any nonzero total means
                // status 12 was already recorded and nothing is written.
                if (conexion.TraeDataTable("SELECT COUNT(*) as total  FROM sale_order_tracking WHERE sale_order_id = @so AND sale_order_status_id='12'", new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text).Rows[0]["total"].ToString() == "0")
                {


                    int estatus_final = 12;

                    // The status id is formatted into the SQL text from a local int constant,
                    // while the order id travels as the @so parameter.
                    conexion.EjecutarConsulta(
                        string.Format("UPDATE sale_order_header SET sale_order_status_id ={0} WHERE sale_order_id = @so;", estatus_final)
                        , new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text);

                    conexion.EjecutarConsulta(
                       string.Format("UPDATE sale_order_detail SET sale_order_status_id ={0} WHERE sale_order_id = @so;", estatus_final)
                       , new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text);

                    // The tracking row uses detail id 0 and user id 1, with the timestamp taken
                    // from the database server's NOW().
                    conexion.EjecutarConsulta("INSERT sale_order_tracking (sale_order_id,sale_order_detail_id,sale_order_status_id,user_id,date_created) VALUES (@so,0,12,1,NOW())", new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text);

                    log.EscribeLog("El pedido cambio a Entregado");
                }
                else
                {
                    log.EscribeLog("el pedido ya cuenta con un registro en la tabla de Tracking");
                }

            }
            catch (Exception)
            {

                log.EscribeLog("Error al actualizar el estatus a Entregado");

            }              
            
        }

        public void Status_parcial(string so)
        {
            Global_Conexion.clsConexion conexion = new Global_Conexion.clsConexion();
            Global_Conexion.clsLog log = new Global_Conexion.clsLog();

            try
            {
                // Checks only status 22, so an order already marked 12 can still receive a 22 row,
                // and the other way round.
                if (conexion.TraeDataTable("SELECT COUNT(*) as total  FROM sale_order_tracking WHERE sale_order_id = @so AND sale_order_status_id='22'", new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text).Rows[0]["total"].ToString() == "0")
                {


                    int estatus_final = 22;

                    conexion.EjecutarConsulta(
                        string.Format("UPDATE sale_order_header SET sale_order_status_id ={0} WHERE sale_order_id = @so;", estatus_final)
                        ,new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text);

                    conexion.EjecutarConsulta(
                       string.Format("UPDATE sale_order_detail SET sale_order_status_id ={0} WHERE sale_order_id = @so;", estatus_final)
                        , new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text);

                    // Same tracking row as in Status_final, recorded with status 22.
                    conexion.EjecutarConsulta("INSERT sale_order_tracking (sale_order_id,sale_order_detail_id,sale_order_status_id,user_id,date_created) VALUES (@so,0,22,1,NOW())", new MySqlParameter[] { new MySqlParameter("@so", so) }, System.Data.CommandType.Text);
                    
                    log.EscribeLog("El pedido cambio a Entrega Parcial");
                }
                else
                {
                    log.EscribeLog("el pedido ya cuenta con un registro en la tabla de Tracking");
                }

            }
            catch (Exception)
            {

                log.EscribeLog("Error al actualizar el estatus a Entrega Parcials");

            }
        }

    }
}
