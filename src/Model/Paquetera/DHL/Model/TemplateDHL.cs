/*
 * Stores DHL tracking events obtained through mdlPE.Envioclick. Events are grouped by tracking
 * number, and the group for this tracking number is walked from last to first. Each raw
 * description is translated by mdlPE.Status before the status update, and a DELIVERED description
 * confirms delivery and stops the walk. When the event map is empty, a single CREATE status with
 * the current time is stored. Any exception is logged and swallowed.
 */
using Entitis.Model.Marketplace.mdlCyritra;
using Entitis.Model.Paquetera.Paquetexpress.Model;
using System;

namespace Entitis.Model.Paquetera.DHL.Model
{
    public class TemplateDHL
    {
        public void DHL(string tracking_number, string type, string customer_name, string sale_order_id, string customer_id, string pack_id, string shipment_type, string NumGuias, string Existe, string reference_order_number, string shipping_id_number, string carrier_name)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            GlobalConfirmMKP GlobalConf = new GlobalConfirmMKP();
            mdlPE pe = new mdlPE();
            try
            {
                var dhl = pe.Envioclick(carrier_name, tracking_number);
                if (dhl == null)
                {
                    clsLog.EscribeLog("Error al consultar estatus DHL");
                }
                else if (dhl.Data.Events.Count != 0)
                {
                    for (int i = dhl.Data.Events[tracking_number].Count - 1; i >= 0; i--)
                    {
                        string status_description_dhl = dhl.Data.Events[tracking_number][i].EventDescription;
                        string event_status = pe.Status(status_description_dhl);
                        clsLog.EscribeLog("Estatus de paqueteria: " + event_status);
                        DateTime event_time = dhl.Data.Events[tracking_number][i].EventDateTime;
                        clsLog.EscribeLog("Fecha: " + event_time.ToString());
                        // The delivery test uses the raw description, not the translated
                        // event_status.
                        if (status_description_dhl == "DELIVERED")
                        {
                            var mdlCre = new mdlCyritra();
                            mdlCre.EntregaCyritra(sale_order_id, reference_order_number);
                        }
                        GlobalConf.ActualizaEstatus(clsLog, event_status, reference_order_number, sale_order_id, carrier_name, tracking_number, event_time, type);
                        if (status_description_dhl == "DELIVERED")
                        {
                            // The walk stops at the first DELIVERED entry met going backwards.
                            // This template runs no final or partial closing check.
                            break;
                        }
                    }
                }
                else
                {
                    clsLog.EscribeLog("Sin evento");
                    // With no events yet, CREATE is stored with the current local time.
                    string status = "CREATE";
                    DateTime event_time = DateTime.Now;
                    GlobalConf.ActualizaEstatus(clsLog, status, reference_order_number, sale_order_id, carrier_name, tracking_number, event_time, type);
                }
            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error: " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
