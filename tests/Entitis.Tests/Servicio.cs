/*
 * Shared setup for the integration tests: the first call to Inicia loads the configuration SQL and
 * starts the stub host, and later calls in the process reuse it. Log swaps the console writer to
 * capture output, and Rastrea sends a carrier name to that carrier's template.
 */
using System;
using System.IO;
using Entitis.Model.Paquetera._99Min.Model;
using Entitis.Model.Paquetera.AMPM.Model;
using Entitis.Model.Paquetera.Castores.Model;
using Entitis.Model.Paquetera.CodigoEnvio.Model;
using Entitis.Model.Paquetera.DHL.Model;
using Entitis.Model.Paquetera.Estafeta.Model;
using Entitis.Model.Paquetera.Tres_Guerras.Model;

namespace Entitis.Tests
{
    /// <summary>
    /// Starts the replacement service of stubs/ in this process on port 5081 with the tests' own
    /// data, and loads stubs/configuracion.sql pointed at that port.
    /// </summary>
    public static class Servicio
    {
        public static readonly string Raiz = BuscaRaiz();
        /// <summary>
        /// Lazy runs Arranca once per process, although xUnit builds a new test class instance, and
        /// so calls Inicia, for every test.
        /// </summary>
        private static readonly Lazy<bool> iniciado = new Lazy<bool>(Arranca);

        public static void Inicia() { _ = iniciado.Value; }

        private static bool Arranca()
        {
            // Rewrites every port-5080 address in the SQL to 5081 before running it, so the stored
            // endpoints point at the host started on the next line.
            Bd.Ejecuta(File.ReadAllText(Path.Combine(Raiz, "stubs", "configuracion.sql")).Replace("127.0.0.1:5080", "127.0.0.1:5081"));
            var app = Servicios.Programa.Crear(new[] { "--datos", Path.Combine(Raiz, "tests", "Entitis.Tests", "datos.json"), "--urls", "http://127.0.0.1:5081" });
            // Blocks until the host is listening, so the first request of a test cannot come
            // before the server is ready.
            app.StartAsync().GetAwaiter().GetResult();
            return true;
        }

        private static string BuscaRaiz()
        {
            // Walks up from the build output directory to the first ancestor that contains
            // "stubs", so the tests find it wherever the output is placed below the repository
            // root.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>Runs the action and returns what the library logged to the console meanwhile.</summary>
        public static string Log(Action accion)
        {
            var anterior = Console.Out;
            var salida = new StringWriter();
            // Console.SetOut is process-wide, so anything written to the console from other
            // threads during the action is captured too.
            Console.SetOut(salida);
            try { accion(); }
            finally { Console.SetOut(anterior); }
            return salida.ToString();
        }

        /// <summary>Calls the carrier's template as a caller does: shipment type 1, one guía.</summary>
        public static void Rastrea(string paquetera, string guia, string so, string referencia)
        {
            // A carrier name with no case falls through, and nothing is called.
            switch (paquetera)
            {
                case "AMPM": new TemplateAMPM().AMPM(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
                case "Castores": new TemplateCT().Castores(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
                case "99Minutos": new Template99Min().Template99(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
                case "TresGuerras": new TemplateTG().TG(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
                case "CodigoEnvio": new TemplateCodigo().Codigo(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
                case "DHL": new TemplateDHL().DHL(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
                case "Estafeta": new TemplateEstafeta().Estafeta(guia, "do", "", so, "", "", "1", "1", "", referencia, "", paquetera); break;
            }
        }
    }
}
