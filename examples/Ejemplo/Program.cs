// Tracks one shipment with its carrier's template: the log shows each status and the database
// holds them. Usage: Ejemplo <paquetera> <guia> <sale_order_id> <reference_order_number>
using System;
using Entitis.Model.Paquetera._99Min.Model;
using Entitis.Model.Paquetera.AMPM.Model;
using Entitis.Model.Paquetera.Castores.Model;
using Entitis.Model.Paquetera.CodigoEnvio.Model;
using Entitis.Model.Paquetera.DHL.Model;
using Entitis.Model.Paquetera.Estafeta.Model;
using Entitis.Model.Paquetera.Tres_Guerras.Model;

// Exactly four positional arguments are needed. Extra ones are ignored, and fewer print the usage
// line and exit with code 1.
if (args.Length < 4)
{
    Console.WriteLine("Uso: Ejemplo <AMPM|Castores|99Minutos|TresGuerras|CodigoEnvio|DHL|Estafeta> <guia> <sale_order_id> <reference_order_number>");
    return 1;
}

// so is the sale_order_id and referencia is the reference_order_number. Both go to the template
// unchanged.
string paquetera = args[0], guia = args[1], so = args[2], referencia = args[3];
// The template's other arguments: type, customer_name, customer_id, pack_id, shipment_type, NumGuias, Existe, shipping_id_number.
string type = "do", cliente = "", cliente_id = "", pack_id = "", shipment_type = "1", num_guias = "1", existe = "", shipping_id = "";

// The carrier name must match a case exactly, including letter case. Each case builds a new
// template and calls its tracking method with the same twelve arguments, the last being the
// carrier name itself.
switch (paquetera)
{
    case "AMPM": new TemplateAMPM().AMPM(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    case "Castores": new TemplateCT().Castores(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    case "99Minutos": new Template99Min().Template99(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    case "TresGuerras": new TemplateTG().TG(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    case "CodigoEnvio": new TemplateCodigo().Codigo(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    case "DHL": new TemplateDHL().DHL(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    case "Estafeta": new TemplateEstafeta().Estafeta(guia, type, cliente, so, cliente_id, pack_id, shipment_type, num_guias, existe, referencia, shipping_id, paquetera); break;
    // An unknown carrier name is reported and exits with code 1.
    default: Console.WriteLine("Paquetera desconocida: " + paquetera); return 1;
}
// Code 0 is returned whenever the template call returns without throwing, whether or not any
// status was found or stored.
return 0;
