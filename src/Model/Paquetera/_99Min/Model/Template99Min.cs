/*
 * Stores 99 Minutos order events for a tracking number. mdl99Min fetches the events, which are
 * processed in array order, and Status turns each numeric code into a text status. Events with
 * code "0" are only logged. A text from the four delivered values confirms delivery, stores the
 * status, runs the optional final or partial closing under the "OTROS" key, and ends the walk. Any
 * exception is logged and swallowed.
 */
using Entitis.Services._99Min;
using System;
using System.Linq;

namespace Entitis.Model.Paquetera._99Min.Model
{
    public class Template99Min
    {
        public void Template99(string tracking_number, string type, string customer_name, string sale_order_id, string customer_id, string pack_id, string shipment_type, string NumGuias, string Existe, string reference_order_number, string shipping_id_number, string carrier_name)
        {
            var mdl99 = new mdl99Min();
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            GlobalConfirmMKP GlobalConf = new GlobalConfirmMKP();

            try
            {
                ClsRespuestaEstatus99Minutos response = mdl99._99MinutosStatus(tracking_number);

                // _99MinutosStatus returns null for a "404" status or a caught exception.
                if (response == null)
                {
                    clsLog.EscribeLog("Error al consultar estatus 99 Min");
                }
                else
                {
                    // A null Events array throws here and lands in the catch.
                    int changesCount = response.Events.Length;
                    for (int i = 0; i < changesCount; i++)
                    {
                        string status_paqueteria = response.Events[i].Code;
                        // This DateTime.Now value is replaced by the event's Created time two
                        // lines below.
                        DateTime fecha = DateTime.Now;
                        clsLog.EscribeLog("Estatus paquetera 99Min: " + status_paqueteria);
                        fecha = response.Events[i].Created.DateTime;
                        clsLog.EscribeLog("Hora de entrega: " + fecha.ToString());

                        // Code "0" is only logged. Unknown codes come back from Status unchanged,
                        // so the raw code is what gets stored.
                        if (status_paqueteria != "0")
                        {
                            string status = mdl99.Status(status_paqueteria);
                            clsLog.EscribeLog("status: " + status);
                            // Example: code "12" becomes "Orden Entregada Segundo Intento", which
                            // is in this set, so confirmation runs. Code "8" becomes "Orden Primer
                            // Intento", which is not.
                            if (new string[] { "Orden Entregada", "Orden Entregada Segundo Intento", "Orden Terminada en Tercer Intento", "Delivered" }.Contains(status) )
                            {
                                var mdlCre = new Entitis.Model.Marketplace.mdlCyritra.mdlCyritra();
                                mdlCre.EntregaCyritra(sale_order_id, reference_order_number);
                            }
                            GlobalConf.ActualizaEstatus(clsLog, status, reference_order_number, sale_order_id, carrier_name, tracking_number, fecha, type);

                            string[] status_entregado = new string[] { "Orden Entregada", "Orden Entregada Segundo Intento", "Orden Terminada en Tercer Intento", "Delivered" };


                            if (status_entregado.Contains(status))
                            {
                                string check_embarque = GlobalConf.checkTrack_Emb(sale_order_id);
                                string check_sku = GlobalConf.checkTrack(sale_order_id);
                                if (shipment_type == "1" && status_entregado.Contains(status) && int.Parse(check_sku) == 0 && int.Parse(check_embarque) != 0)
                                {
                                    UtilsHerper UTILS = new UtilsHerper();
                                    string checksli = GlobalConf.checkSli(sale_order_id, "OTROS");
                                    string check_count = GlobalConf.checkHeader(sale_order_id, tracking_number);
                                    if (checksli == NumGuias && int.Parse(check_count) == 1)
                                    {
                                        UTILS.Status_final(sale_order_id);
                                        break;
                                    }
                                    else if (checksli != NumGuias)
                                    {
                                        UTILS.Status_parcial(sale_order_id);
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // The first delivered status ends the event walk, so later events
                                // are not stored.
                                break;
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                clsLog.EscribeLog("Error: " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
