/*
 * Checks AMPM status for one tracking number and passes each reported state to
 * GlobalConfirmMKP.ActualizaEstatus, confirming delivery through mdlCyritra when a movement reads
 * ENTREGADO. mdlAMPM returns a list of shipment records. A record with no movements is stored once
 * with its top-level estatus and documentation date, and a record with movements has each non-null
 * movement stored in list order. For shipment_type "1", a delivered movement then compares
 * GlobalConfirmMKP counts with NumGuias to mark the sale order final or partial. Any exception is
 * logged and swallowed.
 */
using Entitis.Model.Paquetera.AMPM.Model;
using System;

namespace Entitis.Model.Paquetera.AMPM.Model
{
    public class TemplateAMPM
    {
        public void AMPM(string tracking_number, string type, string customer_name, string sale_order_id, string customer_id, string pack_id, string shipment_type, string NumGuias, string Existe, string reference_order_number, string shipping_id_number, string carrier_name)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            GlobalConfirmMKP GlobalConf = new GlobalConfirmMKP();
            mdlAMPM mdl = new mdlAMPM();
            try
            {
                var response = mdl.modelAMPM(tracking_number);
                // modelAMPM returns null after catching its own exception. The failure is logged
                // here and no status is written.
                if(response == null)
                {
                    clsLog.EscribeLog("Error al consultar estatus AMPM.");
                }
                else
                {
                    int count = response.Count;
                   
                    for (int i = 0; i < count; i++)
                    {
                        clsLog.EscribeLog("Status que se encuentra: " + response[i].estatus);
                        string statusResponse = response[i].estatus;
                        DateTime fDocumentacion = response[i].fDocumentacion;
                        clsLog.EscribeLog("Fecha: " + fDocumentacion.ToString());

                        // A null movimientos list throws here, and the catch logs it, abandoning
                        // every remaining shipment record.
                        int movimientos = response[i].movimientos.Count;
                        if (movimientos == 0)
                        {
                            // With no movements, the record's own estatus and fDocumentacion are
                            // stored instead.
                            GlobalConf.ActualizaEstatus(clsLog, statusResponse, reference_order_number, sale_order_id, carrier_name, tracking_number, fDocumentacion, type);
                        }
                        else
                        {
                            for (int j = 0; j < movimientos; j++)
                            {
                                string status = response[i].movimientos[j].movimiento;
                                DateTime fDocumentacionMovimiento = response[i].movimientos[j].fMovimiento;
                                clsLog.EscribeLog("Estatus paqueteria: " + status );
                                clsLog.EscribeLog("Fecha: " + fDocumentacionMovimiento.ToString());
                                // Movements whose description is null are skipped without any
                                // update.
                                if (status != null)
                                {
                                    // Confirmation runs before the status update and on every
                                    // ENTREGADO movement met, so a repeated ENTREGADO entry calls
                                    // EntregaCyritra again.
                                    if(status == "ENTREGADO" )
                                    {
                                        var mdlCre = new Entitis.Model.Marketplace.mdlCyritra.mdlCyritra();
                                        mdlCre.EntregaCyritra(sale_order_id, reference_order_number);
                                    }

                                    GlobalConf.ActualizaEstatus(clsLog, status, reference_order_number, sale_order_id, carrier_name, tracking_number, fDocumentacionMovimiento, type);

                                    // Both counts are queried for every non-null movement.
                                    // int.Parse below throws on a non-numeric result, which ends
                                    // the whole run in the catch.
                                    string check_embarque = GlobalConf.checkTrack_Emb(sale_order_id);
                                    string check_sku = GlobalConf.checkTrack(sale_order_id);
                                    // Closing applies only when shipment_type is "1", the movement
                                    // is ENTREGADO, checkTrack returns 0 and checkTrack_Emb
                                    // returns non-zero.
                                    if (shipment_type == "1" && status == "ENTREGADO" && int.Parse(check_sku) == 0 && int.Parse(check_embarque) != 0)
                                    {
                                        UtilsHerper UTILS = new UtilsHerper();
                                        string checksli = GlobalConf.checkSli(sale_order_id, "AMPM");
                                        string check_count = GlobalConf.checkHeader(sale_order_id, tracking_number);
                                        // Example with NumGuias "2": checksli "2" and check_count
                                        // "1" marks the order final, and checksli "1" marks it
                                        // partial. checksli "2" with check_count "3" does nothing.
                                        // The comparison is exact string equality, so "02" does
                                        // not equal "2".
                                        if(checksli == NumGuias && int.Parse(check_count) == 1)
                                        {
                                            UTILS.Status_final(sale_order_id);
                                            // Each break leaves only the movement loop, and the
                                            // outer loop goes on with the next shipment record.
                                            break;
                                        }else if(checksli != NumGuias)
                                        {
                                            UTILS.Status_parcial(sale_order_id);
                                            break;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }


                                }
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
