using System;
using System.Data;
using System.IO;
using MySqlConnector;

namespace Global_Conexion
{
    /// <summary>
    /// The library's log: each line goes to the console and to a daily file in the Log folder
    /// beside the running program; requests sent to the marketplaces go to pcg_request.
    /// </summary>
    public class clsLog
    {
        public void EscribeLog(string mensaje)
        {
            string linea = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + mensaje;
            Console.WriteLine(linea);
            string carpeta = Path.Combine(AppContext.BaseDirectory, "Log");
            Directory.CreateDirectory(carpeta);
            File.AppendAllText(Path.Combine(carpeta, "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"), linea + Environment.NewLine);
        }

        public void AgregaPcgRequest(string request_str, string response_str, string purchase_order_id, string sale_order_id, string source)
        {
            clsConexion conexion = new clsConexion();
            conexion.EjecutarConsulta("INSERT INTO pcg_request (request_str, response_str, purchase_order_id, sale_order_id, date_created, source, user_id) VALUES (@request_str, @response_str, @purchase_order_id, @sale_order_id, NOW(), @source, 1)", new MySqlParameter[]
            {
                new MySqlParameter("@request_str", request_str),
                new MySqlParameter("@response_str", response_str),
                new MySqlParameter("@purchase_order_id", purchase_order_id),
                new MySqlParameter("@sale_order_id", sale_order_id),
                new MySqlParameter("@source", source)
            }, CommandType.Text);
        }
    }
}
