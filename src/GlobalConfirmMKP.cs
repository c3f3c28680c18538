/*
 * Updates order shipping state in MySQL and, when a tracking status counts as completed, triggers
 * the matching marketplace's delivery confirmation. ActualizaEstatus handles status updates. It
 * checks sale_order_tracking_history for an identical status, writes the status and date to
 * sale_order_header and shipping_label_info, and appends a history row only when none existed.
 * ValidaEntregado handles delivery: it calls a marketplace class chosen by customer name and may
 * then mark the header delivered. The check methods return row counts as strings for callers to
 * compare, and each database call creates its own clsConexion.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Data;
using Entitis.Model.Marketplace;
using Entitis.Model.Marketplace.mdlCSSRS;
using MySqlConnector;
using Global_Conexion;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Entitis.Model.Marketplace.mdlDramelio;
using Entitis.Model.Marketplace.mdlTotalPlay;
using Entitis.Model.Marketplace.mdlCyritra;

namespace Entitis
{
    public class GlobalConfirmMKP
    {

        #region SALE ORDER HEADER DEL MARKETPLACE

        //ACTUALIZA LA TABLA DE SALE_ORDER_HEADER
        public void UpdMerchantOrderHeader(string set, string where)
        {
            // set and where are spliced into the statement verbatim and an empty parameter array
            // is passed, so any @placeholder in them has nothing to bind; only literal values work
            // through this overload.
            UpdMerchantOrderHeader(set, where, new MySqlParameter[0]);
        }

        /// <summary>
        /// Builds UPDATE sale_order_header SET &lt;set&gt; WHERE &lt;where&gt; and runs it with the
        /// given parameters; every row matching where is changed.
        /// </summary>
        private void UpdMerchantOrderHeader(string set, string where, MySqlParameter[] parametros)
        {
            clsConexion cconexion = new clsConexion();
            cconexion.EjecutarConsulta("UPDATE sale_order_header SET " + set + " WHERE " + where, parametros, CommandType.Text);

        }
        #endregion

        #region Status y Cancelacion
        //Actualiza la fecha y el estatus original en las diferentes tablas

        public void ActualizaEstatus(clsLog log, string estatus, string reference_order_number, string sale_order_id, string carrier_name, string tracking_number_sli, DateTime fecha, string type)
        {
            // Runs before any write, so the history decision below reflects the state as it was
            // before this call.
            string consulta = ValidarStatus(sale_order_id, estatus, tracking_number_sli);
            // Header and label rows are updated whether or not the status is new, so a repeated
            // status still refreshes the stored date.
            UpdMerchantOrderHeader("carrier_shipping_status=@estatus, carrier_date_tracking=@fecha", "sale_order_id=@sale_order_id AND tracking_number=@tracking_number", ParametrosEstatus(estatus, fecha, sale_order_id, tracking_number_sli));
            UpdShippingLabelInfo("status_tracking =@estatus, date_tracking=@fecha", "sale_order_id=@sale_order_id AND tracking_number=@tracking_number", ParametrosEstatus(estatus, fecha, sale_order_id, tracking_number_sli));
            // null means no history row has this order, status and tracking number; only then is a
            // row added, which keeps this path from storing the same status twice.
            if (consulta == null)
            {
                AddSaleOrderTrackingHistory(sale_order_id, carrier_name, tracking_number_sli, estatus, fecha);
            }
            else
            {
                log.EscribeLog("El estatus ya se encuentra registrado previamente: " + estatus);
            }
        }

        /// <summary>
        /// Returns a fresh array per call, so the two UPDATEs each get their own parameter objects;
        /// the date goes as text in yyyy-MM-dd HH:mm:ss form, dropping fractions of a second.
        /// </summary>
        private MySqlParameter[] ParametrosEstatus(string estatus, DateTime fecha, string sale_order_id, string tracking_number)
        {
            return new MySqlParameter[] {
                new MySqlParameter("@estatus", estatus),
                new MySqlParameter("@fecha", fecha.ToString("yyyy-MM-dd HH:mm:ss")),
                new MySqlParameter("@sale_order_id", sale_order_id),
                new MySqlParameter("@tracking_number", tracking_number)
            };
        }

        /// <summary>
        /// Returns status_name, which equals estatus when found, or null when no row matches:
        /// Rows[0] on an empty table throws IndexOutOfRangeException, caught below. Any other
        /// error, such as a failed connection, reaches the caller.
        /// </summary>
        public string ValidarStatus(string sale_order, string estatus, string tracking_number)
        {
            try
            {
                clsConexion cconexion = new clsConexion();
                string consulta = cconexion.TraeDataTable("select status_name from sale_order_tracking_history where sale_order_id =@sale_order_id and status_name =@status_name and tracking_number=@tracking_number order by date_created DESC LIMIT 1 ", new MySqlParameter[] {
                    new MySqlParameter("@sale_order_id", sale_order),
                    new MySqlParameter("@status_name", estatus),
                    new MySqlParameter("@tracking_number", tracking_number)
                }, CommandType.Text).Rows[0]["status_name"].ToString();
                return consulta;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }

        //Actualiza la tabla
        public void UpdShippingLabelInfo(string set, string where)
        {
            // Empty parameter array: set and where must carry literal values.
            UpdShippingLabelInfo(set, where, new MySqlParameter[0]);
        }

        /// <summary>
        /// Same pattern as the header update but against shipping_label_info, with set and where
        /// spliced verbatim.
        /// </summary>
        private void UpdShippingLabelInfo(string set, string where, MySqlParameter[] parametros)
        {
            clsConexion cconexion = new clsConexion();
            cconexion.EjecutarConsulta("update shipping_label_info SET " + set + " WHERE " + where, parametros, CommandType.Text);
        }


        //inserta en la tabla
        public void AddSaleOrderTrackingHistory(string sale_order_id, string carrier_name, string tracking_number, string status_name, DateTime date_tracking)
        {
            // Unlike ParametrosEstatus, the date is passed as a DateTime value; date_created comes
            // from the server's NOW(), so it can differ from date_tracking.
            clsConexion cconexion = new clsConexion();
            cconexion.EjecutarConsulta("INSERT INTO sale_order_tracking_history (sale_order_id, carrier_name, tracking_number, status_name, date_tracking, date_created) VALUES (@sale_order_id, @carrier_name, @tracking_number, @status_name, @date_tracking, NOW())", new MySqlParameter[] {
                new MySqlParameter("@sale_order_id", sale_order_id),
                new MySqlParameter("@carrier_name", carrier_name),
                new MySqlParameter("@tracking_number", tracking_number),
                new MySqlParameter("@status_name", status_name),
                new MySqlParameter("@date_tracking", date_tracking)
            }, CommandType.Text);
        }
        #endregion

        /// <summary>
        /// Returns estatus unchanged when it completes, or null when any step threw, so callers can
        /// detect failure by the null. Nothing happens unless estatus appears in
        /// estatuscompletados, and a null array ends up in the catch.
        /// </summary>
        public string ValidaEntregado(string[] estatuscompletados, string estatus, string pedido, string type, string customer_name, string shipping_status, string shipping_carrier, string tracking_number, DateTime fecha_create, string carrier_name, string reference_order_number, string sale_order_id, string canal, string pack_id)
        {
            try
            {
                if (estatuscompletados.Any(e => e == estatus))
                {

                    // These customer checks are separate ifs on one name, so at most one
                    // marketplace call runs, and it runs before any header update below.
                    if (customer_name == "Sears" || customer_name == "Claroshop" || customer_name == "Sanborns")
                    {
                        Entitis.Model.Marketplace.mdlCSSRS.mdlCSSRS objClaroShop = new Entitis.Model.Marketplace.mdlCSSRS.mdlCSSRS();
                        objClaroShop.ConfirmTracking(canal, reference_order_number, tracking_number, sale_order_id);
                    }

                    if (customer_name == "Dramelio")
                    {
                        Entitis.Model.Marketplace.mdlDramelio.mdlDramelio objDramelio = new Entitis.Model.Marketplace.mdlDramelio.mdlDramelio();
                        objDramelio.ConfirmDramelio(reference_order_number, sale_order_id);
                    }

                    if (customer_name == "Totalplay")
                    {
                        Entitis.Model.Marketplace.mdlTotalPlay.mdlTotalPlay objTotalPlay = new Entitis.Model.Marketplace.mdlTotalPlay.mdlTotalPlay();
                        objTotalPlay.ConfirmEntrega(reference_order_number, pack_id, sale_order_id);
                    }

                    // This if heads the else-if chain, so only this customer skips the delivered
                    // update; every other customer, including those confirmed above, still reaches
                    // it. Example: a customer confirmed above with type me1 and shipping_carrier
                    // "Entregado" is confirmed, then its header is set to delivered.
                    if (customer_name == "Cyritra")
                    {
                        mdlCyritra objCyriTra = new mdlCyritra();
                        objCyriTra.EntregaCyritra(sale_order_id, reference_order_number);
                    }
                    else if (type == "me1" && shipping_carrier == "Delivered" || type == "me1" && shipping_carrier == "ENTREGADO" || type == "me1" && shipping_carrier == "Entregado")
                    {
                        UpdMerchantOrderHeader("shipping_status='delivered'", "sale_order_id=@sale_order_id", new MySqlParameter[] { new MySqlParameter("@sale_order_id", sale_order_id) });
                    }
                    else
                    {//tanto para do Y dbs y dbt
                        // Non-me1 types also need shipping_status already "shipped" and accept
                        // only "Delivered" or "ENTREGADO"; for example, type dbs with "Entregado"
                        // makes no update.
                        if (type != "me1" && shipping_carrier == "Delivered" && shipping_status == "shipped" || type != "me1" && shipping_carrier == "ENTREGADO" && shipping_status == "shipped")
                        {
                            UpdMerchantOrderHeader("shipping_status='delivered'", "sale_order_id=@sale_order_id", new MySqlParameter[] { new MySqlParameter("@sale_order_id", sale_order_id) });
                        }
                    }
                }
                return estatus;
            }
            catch (Exception ex)
            {
                // Errors, including those thrown by the marketplace calls, are logged through a
                // new clsLog rather than a passed-in one, and the remaining steps of the try are
                // skipped.
                new clsLog().EscribeLog("Error al validar la entrega: " + ex.Message);
                return null;
            }
        }

        public string checkHeader(string sale_order_id, string tracking)
        {
            clsConexion cconexion = new clsConexion();
            // COUNT(*) always yields one row, so Rows[0] exists; the result is text such as "0"
            // when no header row has both this order id and tracking number.
            string consulta = cconexion.TraeDataTable("SELECT COUNT(*) as count FROM sale_order_header WHERE sale_order_id =@sale_order_id AND tracking_number = @tracking", new MySqlParameter[] {
                new MySqlParameter("@sale_order_id", sale_order_id),
                new MySqlParameter("@tracking", tracking)
            }, CommandType.Text).Rows[0]["count"].ToString();
            return consulta;
        }
        public string checkSli(string sale_order_id, string paquetera)
        {
            clsConexion cconexion = new clsConexion();
            MySqlParameter[] parametros = new MySqlParameter[] { new MySqlParameter("@sale_order_id", sale_order_id) };

            // Each carrier code selects its own delivered test over rows with shipment_type '1';
            // an unknown code returns null without querying, so callers must handle null as well
            // as a count string.
            switch (paquetera)
            {
                case "T1":
                    // Besides status 'Delivered', this case excludes tracking numbers containing
                    // any ASCII letter, so only letter-free numbers are counted.
                    return cconexion.TraeDataTable("SELECT count(*) as count from shipping_label_info WHERE sale_order_id =@sale_order_id AND shipment_type = '1' AND status_tracking ='Delivered' AND tracking_number NOT REGEXP '[A-Za-z]';", parametros, CommandType.Text).Rows[0]["count"].ToString();

                case "AMPM":
                    return cconexion.TraeDataTable("SELECT count(*) as count from shipping_label_info WHERE sale_order_id =@sale_order_id AND shipment_type = '1' AND status_tracking ='ENTREGADO';", parametros, CommandType.Text).Rows[0]["count"].ToString();

                case "OTROS":
                    // Counts any of four finished statuses, including the second- and
                    // third-attempt variants.
                    return cconexion.TraeDataTable("SELECT count(*) as count from shipping_label_info WHERE sale_order_id =@sale_order_id AND shipment_type = '1' AND status_tracking in ('Delivered','Orden Entregada', 'Orden Entregada Segundo Intento', 'Orden Terminada en Tercer Intento');", parametros, CommandType.Text).Rows[0]["count"].ToString();

                default:
                    return null;
            }
        }
        public string checkTrack(string sale_order_id)
        {
            clsConexion cconexion = new clsConexion();
            // Counts tracking rows for the order whose status id is 14 or 18, compared as string
            // literals.
            string consulta = cconexion.TraeDataTable("SELECT count(*) as count FROM sale_order_tracking WHERE sale_order_id=@sale_order_id AND sale_order_status_id IN ('14','18')", new MySqlParameter[] { new MySqlParameter("@sale_order_id", sale_order_id) }, CommandType.Text).Rows[0]["count"].ToString();
            return consulta;
        }
        public string checkTrack_Emb(string sale_order_id)
        {
            clsConexion cconexion = new clsConexion();
            // Same count, limited to status id 11.
            string consulta = cconexion.TraeDataTable("SELECT count(*) as count FROM sale_order_tracking WHERE sale_order_id=@sale_order_id AND sale_order_status_id IN ('11')", new MySqlParameter[] { new MySqlParameter("@sale_order_id", sale_order_id) }, CommandType.Text).Rows[0]["count"].ToString();
            return consulta;
        }

    }
}
