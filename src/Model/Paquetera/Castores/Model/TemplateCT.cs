/*
 * Reads Castores shipment history for a tracking number and stores each history entry through
 * GlobalConfirmMKP.ActualizaEstatus, confirming delivery through mdlCyritra when an entry reads
 * ENTREGADO. Each shipment's history is walked in list order. The first ENTREGADO entry ends that
 * shipment's walk, after the optional final or partial closing check for shipment_type "1".
 * Updates are keyed by the tracking number without its last two characters. Any exception is
 * logged and ends the run.
 */
using Entitis.Model.Marketplace.mdlCyritra;
using System;

namespace Entitis.Model.Paquetera.Castores.Model
{
    public class TemplateCT
    {
        public void Castores(string tracking_number, string type, string customer_name, string sale_order_id, string customer_id, string pack_id, string shipment_type, string NumGuias, string Existe, string reference_order_number, string shipping_id_number, string carrier_name)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            var castores = new mdlCT();
            GlobalConfirmMKP glbConf = new GlobalConfirmMKP();
            try
            {
                var response = castores.StatusCastores(tracking_number);

                // StatusCastores returns null after three failed attempts or a caught exception.
                if (response == null)
                {
                    clsLog.EscribeLog("Error al consultar estatus Castores");
                }
                else
                {
                    // data and shipments must both be present; if either is null, the
                    // NullReferenceException is caught and logged.
                    int count = response.data.shipments.Count;
                    for (int i = 0; i < count; i++)
                    {
                        int count_history = response.data.shipments[i].shipment_history.Count;

                        for (int j = 0; j < count_history; j++)
                        {
                            string hora = response.data.shipments[i].shipment_history[j].created_at;
                            string estatus = response.data.shipments[i].shipment_history[j].status;

                            clsLog.EscribeLog("Fecha: " + hora);

                            // Parsed with the current culture; a created_at that does not parse
                            // throws and abandons all remaining entries.
                            DateTime fecha = DateTime.Parse(hora);

                            clsLog.EscribeLog("status: " + estatus);
                            if (estatus == "ENTREGADO")
                            {
                                var mdlCre = new mdlCyritra();
                                mdlCre.EntregaCyritra(sale_order_id, reference_order_number);
                            }
                            // The last two characters are dropped, so "ABCDEFGHIJ12" becomes
                            // "ABCDEFGHIJ". This key differs from the 11-character code mdlCT
                            // sends to the service. A tracking number shorter than two characters
                            // throws.
                            string tracking_number_clave = tracking_number.Substring(0, tracking_number.Length - 2);
                            glbConf.ActualizaEstatus(clsLog, estatus, reference_order_number, sale_order_id, carrier_name, tracking_number_clave, fecha, type);
                            if (estatus == "ENTREGADO" )
                            {
                                string check_embarque = glbConf.checkTrack_Emb(sale_order_id);
                                string check_sku = glbConf.checkTrack(sale_order_id);
                                if (shipment_type == "1" && estatus == "ENTREGADO" && int.Parse(check_sku) == 0 && int.Parse(check_embarque) != 0)
                                {
                                    UtilsHerper UTILS = new UtilsHerper();
                                    // The count is requested under the "AMPM" key, the same key
                                    // TemplateAMPM passes.
                                    string checksli = glbConf.checkSli(sale_order_id, "AMPM");
                                    string check_count = glbConf.checkHeader(sale_order_id, tracking_number_clave);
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

                                // Any ENTREGADO entry ends this shipment's history loop whether or
                                // not the closing branch ran, so entries after it are never
                                // stored.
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
