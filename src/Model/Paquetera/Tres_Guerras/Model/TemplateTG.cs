/*
 * Pulls Tres Guerras tracking states for a shipment and reports each one to
 * GlobalConfirmMKP.ActualizaEstatus, building each state's timestamp from its date and time
 * strings. When the reply's estados list is empty, it reports the ultimo_estado entries instead.
 * With estados present, states are reported only if detalle is non-null. A delivered state also
 * triggers the Cyritra delivery call and ends the loop. Any exception, including a malformed date,
 * is logged and ends processing for that shipment.
 */
using Entitis.Model;
using Entitis.Model.Marketplace.mdlCyritra;
using Entitis.Model.Paquetera.Tres_Guerras.Model;
using System;
using System.Globalization;
using Global_Conexion;

namespace Entitis.Model.Paquetera.Tres_Guerras.Model
{
    public class TemplateTG
    {
        public void TG(
            string tracking_number, 
            string type, 
            string customer_name, 
            string sale_order_id,
            string customer_id, 
            string pack_id,
            string shipment_type,
            string NumGuias,
            string Existe,
            string reference_order_number,
            string shipping_id_number,
            string carrier_name)
        {


            clsLog log = new clsLog();
            GlobalConfirmMKP global = new GlobalConfirmMKP();
            mdlTG mdl = new mdlTG();

            try
            {

                // rastreo returns null on any failure, which the next check turns into a single
                // log line.
                var tresGuerras = mdl.rastreo(tracking_number);

                if (tresGuerras == null || tresGuerras.ultimo_estado == null)
                {
                    log.EscribeLog("Error al consultar estatus Tres Guerras.");
                }
                else
                {
                    int countEstados = tresGuerras.estados.Count;
                    int countUltimo_Estado = tresGuerras.ultimo_estado.Count;


                    // With no estados, ultimo_estado is the fallback source; these entries skip
                    // the detalle check and the delivery handling below.
                    if (countEstados == 0)
                    {
                        for (int i = 0; i < countUltimo_Estado; i++)
                        {                           
                            string estados = tresGuerras.ultimo_estado[i].estado;                                         
                            string fecha_corta = tresGuerras.ultimo_estado[i].fecha_corta;
                            string hora = tresGuerras.ultimo_estado[i].hora;
                            string fcreate = fecha_corta + " " + hora;
                            string fecha_string = @"dd/MM/yyyy HH:mm";
                            // The combined string must be day/month/year then a space and 24-hour
                            // time; any other shape throws FormatException, which the outer catch
                            // logs, and the remaining states are skipped.
                            DateTime date_created = DateTime.ParseExact(fcreate, fecha_string, CultureInfo.InvariantCulture);

                            log.EscribeLog("estados: " + estados);
                            log.EscribeLog("Fecha: " + date_created);

                            global.ActualizaEstatus(log, estados, reference_order_number, sale_order_id, carrier_name, tracking_number, date_created, type);
                            
                        }
                    }
                    else
                    {
                        for (int i = 0; i < countEstados; i++)
                        {
                            string estados = tresGuerras.estados[i].estado;                          
                            string fecha_corta = tresGuerras.estados[i].fecha_corta;
                            string hora = tresGuerras.estados[i].hora;
                            string fcreate = fecha_corta + " " + hora;
                            string fecha_string = @"dd/MM/yyyy HH:mm";
                            DateTime date_created = DateTime.ParseExact(fcreate, fecha_string, CultureInfo.InvariantCulture);

                            log.EscribeLog("estados: " + estados);
                            log.EscribeLog("Fecha: " + date_created);



                            // When detalle is null the state is still logged above but is neither
                            // reported nor able to stop the loop.
                            if (tresGuerras.detalle != null)
                            {
                                // The Cyritra delivery call runs before the status update for the
                                // same delivered state.
                                if (estados == "EMBARQUE ENTREGADO")
                                {
                                    mdlCyritra Cyritra = new mdlCyritra();
                                    Cyritra.EntregaCyritra(sale_order_id, reference_order_number);
                                }

                                global.ActualizaEstatus(log, estados, reference_order_number, sale_order_id, carrier_name, tracking_number, date_created, type); 

                                if (estados == "EMBARQUE ENTREGADO")
                                {
                                    // Stops at the first delivered state, so states listed after
                                    // it are never reported.
                                    break;
                                }
                            }


                        }
                        

                    }

                }





            }
            catch (Exception ex)
            {
                log.EscribeLog("Error: " + ex.Message + " " + ex.StackTrace);
            }

        }

    }
}
