/*
 * Reads Codigo Envio status history for a tracking number and stores it through
 * GlobalConfirmMKP.ActualizaEstatus, starting at the last history element and moving back to the
 * first. DRAFT, READYATSTORE and READY are renamed before storing, and every other status keeps
 * its value. A DELIVERED entry confirms delivery through mdlCyritra, stores its status and stops
 * the walk, after the optional closing check under the "OTROS" key. Any exception is logged and
 * swallowed.
 */
using Entitis.Model.Marketplace.mdlCyritra;
using System;

namespace Entitis.Model.Paquetera.CodigoEnvio.Model
{
    public class TemplateCodigo
    {
        public void Codigo(string tracking_number, string type, string customer_name, string sale_order_id, string customer_id, string pack_id, string shipment_type, string NumGuias, string Existe, string reference_order_number, string shipping_id_number, string carrier_name)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            GlobalConfirmMKP GlobalConf = new GlobalConfirmMKP();
            var CODIGO = new mdlCodigo();
            try
            {
                // CodigoEnvio returns null only when its own catch fires.
                var codigoe = CODIGO.CodigoEnvio(tracking_number, sale_order_id);

                if (codigoe == null)
                {
                    clsLog.EscribeLog("Error al consultar estatus Codigo Envio");
                }
                else
                {
                    // The loop runs from the last index down to 0. A null statusHistory throws on
                    // Count here and lands in the catch.
                    for (int i = codigoe.statusHistory.Count - 1; i >= 0; i--)
                    {
                        string status = codigoe.statusHistory[i].status;
                        string fecha1 = codigoe.statusHistory[i].createdAt;


                        // Only DRAFT, READYATSTORE and READY actually change; the other cases
                        // assign the value they already hold, and any unlisted status passes
                        // through unchanged. Example: READY is stored as COLLECTED POINT.
                        switch (status)
                        {
                            case "DRAFT":
                                status = "CREATED";
                                break;

                            case "READYATSTORE":
                                status = "COLLECTION";
                                break;
                            case "INCIDENCE":
                                status = "INCIDENCE";
                                break;
                            case "READY":
                                status = "COLLECTED POINT";
                                break;
                            case "CONFIRMED":
                                status = "CONFIRMED";
                                break;
                            case "ATPICKUPPOINT":
                                status = "ATPICKUPPOINT";
                                break;
                            case "PICKEDUP":
                                status = "PICKEDUP";
                                break;
                            case "INTRANSIT":
                                status = "INTRANSIT";
                                break;
                            case "DELIVERED":
                                status = "DELIVERED";
                                break;
                        }

                        clsLog.EscribeLog(" status: " + status);

                        clsLog.EscribeLog("hora de ultima actializacion: " + fecha1);

                        // Parsed with the current culture; a createdAt that does not parse throws
                        // and abandons the rest of the history.
                        DateTime fecha = DateTime.Parse(fecha1);

                        if (codigoe.statusHistory != null)
                        {
                            // For a DELIVERED entry, confirmation runs before its status update.
                            if (status == "DELIVERED")
                            {
                                var mdlCre = new mdlCyritra();
                                mdlCre.EntregaCyritra(sale_order_id, reference_order_number);
                            }
                            GlobalConf.ActualizaEstatus(clsLog, status, reference_order_number, sale_order_id, carrier_name, tracking_number, fecha, type);
                            if (status == "DELIVERED")
                            {
                                string check_embarque = GlobalConf.checkTrack_Emb(sale_order_id);
                                string check_sku = GlobalConf.checkTrack(sale_order_id);
                                if (shipment_type == "1" && status == "DELIVERED" && int.Parse(check_sku) == 0 && int.Parse(check_embarque) != 0)
                                {
                                    UtilsHerper UTILS = new UtilsHerper();
                                    // The count key here is "OTROS", unlike the "AMPM" key used by
                                    // the AMPM and Castores templates.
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


                                // A DELIVERED entry stops the walk even when the closing branch is
                                // skipped, so entries at lower indexes are never stored.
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
