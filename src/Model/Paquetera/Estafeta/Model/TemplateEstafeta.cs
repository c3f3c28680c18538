/*
 * Stores Estafeta tracking states returned by mdlEstafeta.rastreoEstafeta for a tracking number.
 * With more than one entry, states are stored from the last entry back to the first, each with a
 * timestamp built from Fecha and Hora, and a Delivered state confirms delivery and stops. With
 * exactly one entry, CREATE is stored with the current time, and the entry's own state is only
 * logged. No final or partial closing check is done here.
 */
using Entitis.Model.Marketplace.mdlCyritra;
using System;
using static Entitis.Model.Paquetera.Estafeta.Model.mdlEstafeta;


namespace Entitis.Model.Paquetera.Estafeta.Model
{
    public class TemplateEstafeta
    {
        public void Estafeta(string tracking_number, string type, string customer_name, string sale_order_id, string customer_id, string pack_id, string shipment_type, string NumGuias, string Existe, string reference_order_number, string shipping_id_number, string carrier_name)
        {
            Global_Conexion.clsLog clsLog = new Global_Conexion.clsLog();
            GlobalConfirmMKP GlobalConf = new GlobalConfirmMKP();
            var EStafeta = new mdlEstafeta();
            try
            {
                var estafeta = EStafeta.rastreoEstafeta(tracking_number);
                // An empty list is treated as a failed lookup and nothing is stored.
                if (estafeta.Count == 0)
                {
                    clsLog.EscribeLog("Error al consultar estatus Estafeta ");
                }
                else
                {
                    int listaesta = estafeta.Count;
                    string status = string.Empty;
                    if (listaesta > 1)
                    {
                        for (int i = listaesta - 1; i >= 0; i--)
                        {
                            status = estafeta[i].Estado;
                            // The " hrs." suffix is removed, so "14:30 hrs." becomes "14:30". A
                            // missing Hora takes the current time.
                            string hora = String.IsNullOrEmpty(estafeta[i].Hora) ? DateTime.Now.ToString("HH:mm") : estafeta[i].Hora.Replace(" hrs.", "");
                            // A missing Fecha takes today's date. Date and time are joined with a
                            // space and parsed with the current culture, and text that does not
                            // parse throws and ends the walk.
                            DateTime fecha = DateTime.Parse(String.IsNullOrEmpty(estafeta[i].Fecha) ? DateTime.Now.ToString("yyyy/MM/dd") +" "+ hora : estafeta[i].Fecha +" "+ hora);
                            clsLog.EscribeLog("status: " + status + " fecha " + fecha);
                            // Here the status update comes before the Delivered check, and
                            // confirmation follows it.
                            GlobalConf.ActualizaEstatus(clsLog, status, reference_order_number, sale_order_id, carrier_name, tracking_number, fecha, type);
                            if (status == "Delivered")
                            {
                                var mdlCre = new mdlCyritra();
                                mdlCre.EntregaCyritra(sale_order_id, reference_order_number);
                                break;
                            }

                        }
                    }
                    else
                    {
                        // Reached only with exactly one entry, since an empty list is handled
                        // above.
                        for (int i = 0; i < listaesta; i++)
                        {
                            string status2 = estafeta[i].Estado;
                            status = "CREATE";
                            DateTime fecha2 = DateTime.Now;
                            clsLog.EscribeLog("status: " + status2 + " fecha " + fecha2);
                            GlobalConf.ActualizaEstatus(clsLog, status, reference_order_number, sale_order_id, carrier_name, tracking_number, fecha2, type);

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
