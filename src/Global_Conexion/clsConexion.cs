/*
 * Each call opens a new MySQL connection, reading the connection string from CADENA_CONEXION every
 * time, and runs one command on it. The command either loads the rows into a DataTable or returns
 * the count of affected rows. The connection, command and reader are disposed before the method
 * returns, so no connection outlives a call and callers share no state.
 */
using System;
using System.Data;
using MySqlConnector;

namespace Global_Conexion
{
    /// <summary>
    /// Database access for the library: a MySQL/MariaDB connection whose connection string is
    /// read from the CADENA_CONEXION environment variable.
    /// </summary>
    public class clsConexion
    {
        /// <summary>
        /// The connection is opened before it is returned, so an unreachable server or a bad
        /// connection string throws here, before any command exists.
        /// </summary>
        private MySqlConnection Conexion()
        {
            MySqlConnection conexion = new MySqlConnection(Environment.GetEnvironmentVariable("CADENA_CONEXION"));
            conexion.Open();
            return conexion;
        }

        private MySqlCommand Comando(MySqlConnection conexion, string sql, MySqlParameter[] parametros, CommandType tipo)
        {
            MySqlCommand comando = new MySqlCommand(sql, conexion) { CommandType = tipo };
            // The overload without parameters passes an empty array here.
            comando.Parameters.AddRange(parametros);
            return comando;
        }

        public DataTable TraeDataTable(string sql)
        {
            return TraeDataTable(sql, new MySqlParameter[0], CommandType.Text);
        }

        public DataTable TraeDataTable(string sql, MySqlParameter[] parametros, CommandType tipo)
        {
            using (MySqlConnection conexion = Conexion())
            using (MySqlCommand comando = Comando(conexion, sql, parametros, tipo))
            using (MySqlDataReader lector = comando.ExecuteReader())
            {
                DataTable tabla = new DataTable();
                // DataTable.Load reads the whole result before the reader and connection are
                // disposed, so the returned table stays usable afterwards.
                tabla.Load(lector);
                return tabla;
            }
        }

        /// <summary>Runs the statement and returns the number of rows it affected.</summary>
        public int EjecutarConsulta(string sql, MySqlParameter[] parametros, CommandType tipo)
        {
            using (MySqlConnection conexion = Conexion())
            using (MySqlCommand comando = Comando(conexion, sql, parametros, tipo))
            {
                return comando.ExecuteNonQuery();
            }
        }
    }
}
