// Replacement for the marketplaces' order services (ClaroShop/Sears/Sanborns, Dramelio, Cyritra,
// Totalplay, Zentator): the confirmations change the status of the orders the data file holds and
// the read calls return it. Sign-in is a plain stand-in that issues a token without checking the
// credentials; the other calls answer 401 to a bearer token that was not issued and is not listed.
using System.Text.Json;

namespace Servicios
{
    /// <summary>
    /// Each marketplace's order table is fetched from the data once, when the routes are mapped,
    /// and the handlers read and overwrite that same dictionary, so a confirmation shows in later
    /// read calls for as long as the process runs. A marketplace absent from the data gets a fresh
    /// empty table, so every order there answers not found. ClaroShop's read call names colocation
    /// ids 4 and 5 and reports any other stored value as in transit. Cyritra stores whatever estado
    /// the body sends.
    /// </summary>
    public static class Marketplaces
    {
        public static void Mapea(WebApplication app, Datos datos)
        {
            var claroshop = datos.Pedidos("ClaroShop");
            var dramelio = datos.Pedidos("Dramelio");
            var cyritra = datos.Pedidos("Cyritra");
            var totalplay = datos.Pedidos("Totalplay");
            var zentator = datos.Pedidos("Zentator");
            Func<HttpRequest, bool> autorizado = req => datos.Autorizado(req.Headers.Authorization);

            // ClaroShop, Sears and Sanborns: colocation status 4 is delivered, 5 delivered with evidence.
            app.MapPost("/claroshop/login", () => Results.Ok(new { access_token = datos.EmiteToken(), token_type = "Bearer", expires_in = 300 }));
            app.MapPost("/claroshop/{canal}/pedidos/{orden}/guias/{guia}", (HttpRequest req, string orden, JsonElement cuerpo) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                if (!claroshop.ContainsKey(orden) || cuerpo.GetProperty("status").GetString() != "entregado")
                    return Results.NotFound();
                claroshop[orden] = "4";
                return Results.Ok(new { status = "success" });
            });
            app.MapPost("/claroshop/{canal}/pedidos/{orden}/guias/{guia}/evidencia", async (HttpRequest req, string orden) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                if (!claroshop.ContainsKey(orden))
                    return Results.NotFound();
                if (!req.HasFormContentType || (await req.ReadFormAsync()).Files["evidencia"] == null)
                    return Results.BadRequest();
                claroshop[orden] = "5";
                return Results.Ok(new { status = "success" });
            });
            app.MapGet("/claroshop/pedidos", (HttpRequest req, string orden) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                if (!claroshop.TryGetValue(orden, out string id))
                    return Results.NotFound();
                string nombre = id == "4" ? "Entregado" : id == "5" ? "Entregado con evidencia" : "En transito";
                return Results.Ok(new { data = new[] { new { orderId = orden, colocationStatus = new { id, name = nombre } } } });
            });

            // Dramelio: a second delivery of the same order is a bad request.
            app.MapPost("/dramelio/login", () => Results.Ok(new { access_token = datos.EmiteToken(), token_type = "bearer", expires_in = 300 }));
            app.MapPut("/dramelio/orders/{orden}/invoices/{factura}/delivered", (HttpRequest req, string orden) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                if (!dramelio.TryGetValue(orden, out string estado))
                    return Results.NotFound();
                if (estado == "delivered")
                    return Results.BadRequest(new { error = "La orden ya fue entregada" });
                dramelio[orden] = "delivered";
                return Results.Ok(new { id = orden, status = "delivered" });
            });
            app.MapGet("/dramelio/orders/{orden}", (HttpRequest req, string orden) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                return dramelio.TryGetValue(orden, out string estado) ? Results.Ok(new { id = orden, status = estado }) : Results.NotFound();
            });

            // Cyritra: orders are held under their folio.
            app.MapPost("/cyritra/token", () => Results.Json(new { access_token = datos.EmiteToken() }, statusCode: 201));
            app.MapPost("/cyritra/entrega", (HttpRequest req, JsonElement cuerpo) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                string folio = cuerpo.TryGetProperty("folio", out var f) ? f.GetString() : null;
                if (folio == null || !cyritra.ContainsKey(folio))
                    return Results.Json(new { message = "No se encontro el folio" }, statusCode: 404);
                cyritra[folio] = cuerpo.GetProperty("estado").GetString();
                return Results.Json(new { message = "Cambio de estado guardado con exito para " + folio }, statusCode: 201);
            });

            // Totalplay: the additional field delivered-manual set to true marks the order delivered.
            app.MapPut("/totalplay/shops/{tienda}/orders/{orden}/additional_fields", (string orden, JsonElement cuerpo) =>
            {
                if (!totalplay.ContainsKey(orden))
                    return Results.NotFound();
                if (!cuerpo.GetProperty("order_additional_fields").EnumerateArray().Any(c => c.GetProperty("code").GetString() == "delivered-manual" && c.GetProperty("value").GetString() == "true"))
                    return Results.BadRequest();
                totalplay[orden] = "delivered";
                return Results.Ok();
            });

            // Zentator
            app.MapPut("/zentator/sellercenter/api/v1/orders/{orden}/invoice/{factura}/tracking", (HttpRequest req, string orden) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                if (!zentator.ContainsKey(orden))
                    return Results.NotFound(new { message = "Order not found" });
                zentator[orden] = "delivered";
                return Results.Ok(new { message = "Order " + orden + " delivered" });
            });
            app.MapGet("/zentator/sellercenter/api/v1/orders/{orden}", (HttpRequest req, string orden) =>
            {
                if (!autorizado(req))
                    return Results.Unauthorized();
                return zentator.TryGetValue(orden, out string estado) ? Results.Ok(new { id = orden, status = estado }) : Results.NotFound();
            });
        }
    }
}
