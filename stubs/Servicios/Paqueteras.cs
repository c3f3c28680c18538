// Replacement for the carriers' tracking services (AMPM, Castores, 99 Minutos, Tres Guerras,
// Código Envío, T1, Envioclick, Estafeta): each answers in the shape the library reads, from the
// events the data file holds for the guía asked for, and with its "not found" answer otherwise.
using System.Text.Json;

namespace Servicios
{
    /// <summary>
    /// Every route looks up the guía through Datos.Envio under a fixed carrier name, so a guía that
    /// is unknown or absent gets the not-found answer. Where a route reports a current status, it
    /// takes the last, newest event. Histories come oldest first, except in Código Envío,
    /// Envioclick and Estafeta, which reverse them. The key comes from the Authorization header,
    /// except in Tres Guerras (Access_Pass in the body), Código Envío (the appId query value) and
    /// Estafeta (the apiKey header). AMPM, Castores and Envioclick drop unknown guías and answer
    /// not found only when none is known.
    /// </summary>
    public static class Paqueteras
    {
        public static void Mapea(WebApplication app, Datos datos)
        {
            app.MapPost("/ampm/rastreo", (HttpRequest req, List<JsonElement> guias) =>
            {
                if (!datos.Autorizado(req.Headers.Authorization))
                    return Results.Unauthorized();
                var respuesta = new List<object>();
                foreach (var guia in guias.Select(g => g.GetProperty("Guia").GetString()))
                {
                    var eventos = datos.Envio("AMPM", guia);
                    if (eventos != null)
                        respuesta.Add(new
                        {
                            guia,
                            estatus = eventos.Last().estado,
                            fDocumentacion = eventos.First().fecha,
                            movimientos = eventos.Select(e => new { fMovimiento = e.fecha, movimiento = e.estado })
                        });
                }
                return respuesta.Count == 0 ? Results.NotFound() : Results.Ok(respuesta);
            });

            app.MapPost("/castores/movimientos", (HttpRequest req, JsonElement cuerpo) =>
            {
                if (!datos.Autorizado(req.Headers.Authorization))
                    return Results.Unauthorized();
                var envios = cuerpo.GetProperty("tracking_numbers").EnumerateArray()
                    .Select(t => (guia: t.GetString(), eventos: datos.Envio("Castores", t.GetString())))
                    .Where(t => t.eventos != null)
                    .Select(t => new
                    {
                        tracking_number = t.guia,
                        status = t.eventos.Last().estado,
                        shipment_history = t.eventos.Select(e => new { status = e.estado, created_at = e.fecha.ToString("yyyy-MM-dd HH:mm:ss") })
                    }).ToList();
                return envios.Count == 0 ? Results.NotFound() : Results.Ok(new { status = "success", data = new { shipments = envios } });
            });

            app.MapGet("/99min/tracking/full/order", (HttpRequest req, string tracking) =>
            {
                if (!datos.Autorizado(req.Headers.Authorization))
                    return Results.Unauthorized();
                var eventos = datos.Envio("99Minutos", tracking);
                if (eventos == null)
                    return Results.Json(new[] { new { status = "404", message = "Order not found" } }, statusCode: 404);
                return Results.Ok(new[] { new
                {
                    tracking_number = tracking,
                    status = eventos.Last().estado,
                    events = eventos.Select(e => new { code = e.estado, created = e.fecha })
                } });
            });

            app.MapPost("/tresguerras/rastreo", (JsonElement cuerpo) =>
            {
                if (!datos.Autorizado(cuerpo.GetProperty("Access_Pass").GetString()))
                    return Results.Unauthorized();
                string talon = cuerpo.GetProperty("rastreo").GetString();
                var eventos = datos.Envio("TresGuerras", talon);
                if (eventos == null)
                    return Results.Json(new { Error = "No se encontro el talon " + talon }, statusCode: 404);
                var estados = eventos.Select(e => new { estado = e.estado, fecha_corta = e.fecha.ToString("dd/MM/yyyy"), hora = e.fecha.ToString("HH:mm") }).ToList();
                // A talón with one state so far has no event list, only its last state.
                return Results.Ok(new { rastrear = talon, talon, ultimo_estado = new[] { estados.Last() }, detalle = new[] { new { TALON = talon } }, estados = estados.Skip(estados.Count == 1 ? 1 : 0) });
            });

            app.MapGet("/codigoenvio/{guia}", (string guia, string appId) =>
            {
                if (!datos.Autorizado(appId))
                    return Results.Unauthorized();
                var eventos = datos.Envio("CodigoEnvio", guia);
                if (eventos == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    id = guia,
                    status = eventos.Last().estado,
                    statusHistory = eventos.AsEnumerable().Reverse().Select(e => new { status = e.estado, createdAt = e.fecha.ToString("yyyy-MM-ddTHH:mm:ss") })
                });
            });

            // Sign-in stand-in: issues a token to any form post.
            app.MapPost("/t1/token", () => Results.Ok(new { access_token = datos.EmiteToken(), token_type = "Bearer", expires_in = 300 }));

            app.MapGet("/t1/rastreo/{guia}", (string guia) =>
            {
                var eventos = datos.Envio("T1", guia);
                if (eventos == null)
                    return Results.Json(new { success = false, message = "Guia no encontrada" }, statusCode: 404);
                return Results.Ok(new
                {
                    success = true,
                    message = "OK",
                    details = eventos.Select(e => new { guia, codigo = e.estado, descripcion = e.estado, fecha = e.fecha.ToString("yyyy-MM-dd"), hora = e.fecha.ToString("HH:mm") })
                });
            });

            app.MapPost("/envioclick/track", (HttpRequest req, JsonElement cuerpo) =>
            {
                if (!datos.Autorizado(req.Headers.Authorization))
                    return Results.Unauthorized();
                var guias = cuerpo.GetProperty("trackingCodes").EnumerateArray()
                    .Select(t => (guia: t.GetString(), eventos: datos.Envio("Envioclick", t.GetString())))
                    .Where(t => t.eventos != null).ToDictionary(t => t.guia, t => t.eventos);
                if (guias.Count == 0)
                    return Results.Json(new { StatusMessages = "Tracking code not found" }, statusCode: 404);
                return Results.Ok(new
                {
                    StatusMessages = "OK",
                    Data = new
                    {
                        Events = guias.Where(g => g.Value.Count > 0).ToDictionary(g => g.Key, g => g.Value.AsEnumerable().Reverse().Select(e => new { EventDateTime = e.fecha, EventDescription = e.estado })),
                        WithoutEvents = guias.Where(g => g.Value.Count == 0).ToDictionary(g => g.Key, g => "Sin eventos")
                    }
                });
            });

            app.MapGet("/estafeta/rastreo/{guia}", (HttpRequest req, string guia) =>
            {
                if (!datos.Autorizado(req.Headers["apiKey"]))
                    return Results.Unauthorized();
                var eventos = datos.Envio("Estafeta", guia);
                if (eventos == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    waybill = guia,
                    movimientos = eventos.AsEnumerable().Reverse().Select(e => new { Estado = e.estado, Fecha = e.fecha.ToString("yyyy/MM/dd"), Hora = e.fecha.ToString("HH:mm") + " hrs." })
                });
            });
        }
    }
}
