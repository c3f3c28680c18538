/*
 * Test helpers that run SQL through clsConexion, so the tests use the same connection path as the
 * library. A static constructor supplies a local default connection string when CADENA_CONEXION is
 * unset, before any helper opens a connection. Pedido clears an order's rows from seven tables and
 * inserts a shipped order again, giving each test a known starting state. The assembly attribute
 * turns off parallel test runs, since the tests share one database and rewrite its rows.
 */
using System;
using System.Data;
using System.Linq;
using Global_Conexion;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Entitis.Tests
{
    /// <summary>Rows of the tests' own orders, written and read through the library's connection.</summary>
    public static class Bd
    {
        public const string CadenaPorDefecto = "Server=127.0.0.1;Port=3306;Database=entitis;User ID=entitis;Password=entitis";

        static Bd()
        {
            // An existing CADENA_CONEXION is left as it is, so a real setting wins over the
            // default.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("CADENA_CONEXION")))
                Environment.SetEnvironmentVariable("CADENA_CONEXION", CadenaPorDefecto);
        }

        public static int Ejecuta(string sql, params (string, object)[] valores)
        {
            return new clsConexion().EjecutarConsulta(sql, Parametros(valores), CommandType.Text);
        }

        /// <summary>
        /// Returns the first column of the first row as a string, or null when there are no rows. A
        /// database NULL becomes an empty string through Convert.ToString.
        /// </summary>
        public static string Valor(string sql, params (string, object)[] valores)
        {
            DataTable tabla = new clsConexion().TraeDataTable(sql, Parametros(valores), CommandType.Text);
            return tabla.Rows.Count == 0 ? null : Convert.ToString(tabla.Rows[0][0]);
        }

        public static int Cuenta(string tabla, string so)
        {
            // The table name is concatenated into the SQL and only the order id is a parameter.
            // COUNT(*) always returns one row, so int.Parse gets a number.
            return int.Parse(Valor("SELECT COUNT(*) FROM " + tabla + " WHERE sale_order_id=@so", ("@so", so)));
        }

        /// <summary>The carrier statuses recorded for the order, in the order they were written.</summary>
        public static string Historia(string so)
        {
            DataTable tabla = new clsConexion().TraeDataTable("SELECT status_name FROM sale_order_tracking_history WHERE sale_order_id=@so ORDER BY sale_order_tracking_history_id", Parametros(new[] { ("@so", (object)so) }), CommandType.Text);
            // Statuses are joined with commas and no spaces, for example "EN TRANSITO,ENTREGADO";
            // an order with no history gives an empty string.
            return string.Join(",", tabla.AsEnumerable().Select(r => r[0].ToString()));
        }

        /// <summary>Replaces the order so: its header, one detail, and one label per tracking number.</summary>
        public static void Pedido(string so, string reference, string tracking, params (string guia, string tipo, string estatus)[] etiquetas)
        {
            // pcg_request and tracking_status_Zentator are cleared too, so rows from an earlier
            // run cannot satisfy a later assertion.
            foreach (string tabla in new[] { "sale_order_header", "sale_order_detail", "sale_order_tracking", "sale_order_tracking_history", "shipping_label_info", "pcg_request", "tracking_status_Zentator" })
                Ejecuta("DELETE FROM " + tabla + " WHERE sale_order_id=@so", ("@so", so));
            // Status id 11 and shipping_status 'shipped' are the starting state; the closing test
            // checks that it moves to 12 or 22.
            Ejecuta("INSERT INTO sale_order_header (sale_order_id, reference_order_number, tracking_number, sale_order_status_id, shipping_status) VALUES (@so, @ref, @tn, 11, 'shipped')", ("@so", so), ("@ref", reference), ("@tn", tracking));
            Ejecuta("INSERT INTO sale_order_detail (sale_order_id, sale_order_status_id) VALUES (@so, 11)", ("@so", so));
            // When no labels are given, one label of shipment type 1 with a null status is made
            // for the header's tracking number.
            if (etiquetas.Length == 0)
                etiquetas = new[] { (tracking, "1", (string)null) };
            foreach (var e in etiquetas)
                Ejecuta("INSERT INTO shipping_label_info (sale_order_id, tracking_number, shipment_type, status_tracking) VALUES (@so, @tn, @tipo, @st)", ("@so", so), ("@tn", e.guia), ("@tipo", e.tipo), ("@st", e.estatus));
        }

        private static MySqlParameter[] Parametros((string, object)[] valores)
        {
            // Each tuple becomes a parameter whose name includes the @, matching the placeholder
            // in the SQL.
            return Array.ConvertAll(valores, v => new MySqlParameter(v.Item1, v.Item2));
        }
    }
}
