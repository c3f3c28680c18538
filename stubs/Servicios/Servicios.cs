// Replacement web service standing in for the outside carriers and marketplaces that the library
// calls. It holds shipments, orders and accepted keys in memory, loaded from the JSON data file
// given with --datos, and computes every answer from that data and the request.
using System.Text.Json;

namespace Servicios
{
    public class Evento
    {
        public string estado { get; set; }
        public DateTime fecha { get; set; }
    }

    public class Datos
    {
        /// <summary>Keys, passwords and bearer tokens the services accept; issued tokens are added.</summary>
        public HashSet<string> claves { get; set; } = new HashSet<string>();
        /// <summary>Per carrier, the events of each guía, oldest first.</summary>
        public Dictionary<string, Dictionary<string, List<Evento>>> envios { get; set; } = new();
        /// <summary>Per marketplace, the status of each order.</summary>
        public Dictionary<string, Dictionary<string, string>> pedidos { get; set; } = new();

        public List<Evento> Envio(string paquetera, string guia)
        {
            return envios.TryGetValue(paquetera, out var guias) && guia != null && guias.TryGetValue(guia, out var eventos) ? eventos : null;
        }

        public Dictionary<string, string> Pedidos(string marketplace)
        {
            return pedidos.TryGetValue(marketplace, out var lista) ? lista : new Dictionary<string, string>();
        }

        /// <summary>True when the value, less a Bearer or Basic prefix, is a key the data lists or a token issued here.</summary>
        public bool Autorizado(string valor)
        {
            if (string.IsNullOrEmpty(valor))
                return false;
            foreach (string prefijo in new[] { "Bearer ", "Basic " })
                if (valor.StartsWith(prefijo))
                    valor = valor.Substring(prefijo.Length);
            lock (claves)
                return claves.Contains(valor);
        }

        public string EmiteToken()
        {
            string token = "tk-" + Guid.NewGuid().ToString("N");
            lock (claves)
                claves.Add(token);
            return token;
        }
    }

    public static class Programa
    {
        public static WebApplication Crear(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            string archivo = builder.Configuration["datos"] ?? throw new ArgumentException("Falta --datos <archivo.json>");
            var datos = JsonSerializer.Deserialize<Datos>(File.ReadAllText(archivo));
            var app = builder.Build();
            Paqueteras.Mapea(app, datos);
            Marketplaces.Mapea(app, datos);
            return app;
        }

        public static void Main(string[] args)
        {
            Crear(args).Run();
        }
    }
}
