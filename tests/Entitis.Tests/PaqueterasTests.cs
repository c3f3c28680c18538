/*
 * Integration tests for the carrier tracking templates and models, run against the stub service
 * that Servicio starts. Most tests first put an order in the shipped state (status 11) with
 * PedidoEmbarcado. They then call Servicio.Rastrea with a carrier name and guía and check the
 * recorded history and the header's carrier status, status id and carrier date. A guía the stub
 * does not know has to produce the carrier's error message in the log and leave the order at
 * "|11". The T1, 99Minutos FromJson and Paquetexpress tests call the models directly, without an
 * order.
 */
using System;
using Entitis.Model.Paquetera.T1.Model;
using Entitis.Services._99Min;
using Xunit;

namespace Entitis.Tests
{
    public class PaqueterasTests
    {
        public PaqueterasTests() { Servicio.Inicia(); }

        /// <summary>An order shipped in one guía of type 1, already at status 11 (embarcado).</summary>
        private static void PedidoEmbarcado(string so, string guia)
        {
            Bd.Pedido(so, "REF-" + so, guia);
            // The tracking row uses sale_order_detail_id 0 and user 1 with status 11, as the
            // summary describes.
            Bd.Ejecuta("INSERT INTO sale_order_tracking (sale_order_id, sale_order_detail_id, sale_order_status_id, user_id, date_created) VALUES (@so, 0, 11, 1, NOW())", ("@so", so));
        }

        private static string Estado(string so)
        {
            // IFNULL turns a missing carrier status into an empty string, so an untouched order
            // reads "|11" and a delivered one reads, for example, "ENTREGADO|12".
            return Bd.Valor("SELECT CONCAT(IFNULL(carrier_shipping_status, ''), '|', sale_order_status_id) FROM sale_order_header WHERE sale_order_id=@so", ("@so", so));
        }

        [Fact]
        public void AMPM_RecordsEachMovementAndClosesTheOrder()
        {
            PedidoEmbarcado("T-2001", "AMPMT000001");
            Servicio.Rastrea("AMPM", "AMPMT000001", "T-2001", "REF-T-2001");

            Assert.Equal("DOCUMENTADO,EN TRANSITO,ENTREGADO", Bd.Historia("T-2001"));
            Assert.Equal("ENTREGADO|12", Estado("T-2001"));
        }

        [Fact]
        public void Castores_RecordsTheHistoryUnderTheGuiaWithoutItsLastTwoDigitsAndClosesTheOrder()
        {
            PedidoEmbarcado("T-2002", "71000000001");
            // The thirteen-digit guía "7100000000101" has its last two digits dropped, so the
            // history row is expected under "71000000001", the guía stored with the order.
            Servicio.Rastrea("Castores", "7100000000101", "T-2002", "REF-T-2002");

            Assert.Equal("DOCUMENTADO,ENTREGADO", Bd.Historia("T-2002"));
            Assert.Equal("71000000001", Bd.Valor("SELECT tracking_number FROM sale_order_tracking_history WHERE sale_order_id=@so LIMIT 1", ("@so", "T-2002")));
            Assert.Equal("ENTREGADO|12", Estado("T-2002"));
        }

        [Fact]
        public void NoventaYNueveMinutos_RecordsTheStatusNamesAndClosesTheOrder()
        {
            PedidoEmbarcado("T-2003", "99MT000001");
            Servicio.Rastrea("99Minutos", "99MT000001", "T-2003", "REF-T-2003");

            Assert.Equal("Orden Creada,Orden Recolectada,Orden Entregada", Bd.Historia("T-2003"));
            Assert.Equal("Orden Entregada|12", Estado("T-2003"));
        }

        [Fact]
        public void NoventaYNueveMinutos_FromJsonReadsTheStatusResponse()
        {
            // The response is a JSON array, with status and event code as strings; the test checks
            // the first element's tracking number and its first event's code.
            var respuesta = Welcome7.FromJson("[{\"tracking_number\":\"99MT000001\",\"status\":\"6\",\"events\":[{\"code\":\"6\",\"created\":\"2026-11-02T18:10:00Z\"}]}]");

            Assert.Equal("99MT000001", respuesta[0].TrackingNumber);
            Assert.Equal("6", respuesta[0].Events[0].Code);
        }

        [Fact]
        public void TresGuerras_RecordsTheStatesUpToDelivery()
        {
            PedidoEmbarcado("T-2004", "TGT00000001");
            Servicio.Rastrea("TresGuerras", "TGT00000001", "T-2004", "REF-T-2004");

            Assert.Equal("EMBARQUE DOCUMENTADO,EMBARQUE ENTREGADO", Bd.Historia("T-2004"));
            // Both sides use DateTime.ToString(), so the comparison holds under whatever culture
            // the test process runs with.
            Assert.Equal(new DateTime(2026, 11, 5, 10, 40, 0).ToString(), Bd.Valor("SELECT carrier_date_tracking FROM sale_order_header WHERE sale_order_id=@so", ("@so", "T-2004")));
        }

        [Fact]
        public void TresGuerras_TalonWithoutEventListRecordsItsLastState()
        {
            PedidoEmbarcado("T-2006", "TGT00000002");
            Servicio.Rastrea("TresGuerras", "TGT00000002", "T-2006", "REF-T-2006");

            // With no event list in the response, only the talón's last state, "EMBARQUE
            // DOCUMENTADO", is recorded.
            Assert.Equal("EMBARQUE DOCUMENTADO", Bd.Historia("T-2006"));
        }

        [Fact]
        public void CodigoEnvio_RecordsTheHistoryOldestFirstAndClosesTheOrder()
        {
            PedidoEmbarcado("T-2005", "CET0000101");
            Servicio.Rastrea("CodigoEnvio", "CET0000101", "T-2005", "REF-T-2005");

            Assert.Equal("CREATED,INTRANSIT,DELIVERED", Bd.Historia("T-2005"));
            Assert.Equal("DELIVERED|12", Estado("T-2005"));
        }

        [Fact]
        public void T1_RenewsTheTokenAndQueriesTheShipment()
        {
            var t1 = new mdlT1();
            // Starts from a token that the model has to replace.
            Bd.Ejecuta("UPDATE m_configuration SET value='token-t1' WHERE name='TOKEN_T1ENVIOS'");

            string token = t1.Token_TI();

            Assert.StartsWith("tk-", token);
            // Login has to return the same token that Token_TI just renewed.
            Assert.Equal(token, t1.Login());
            var envio = t1.StatusTI("200000001");
            // details is a List, since ConvertAll is used; its descripcion values are expected in
            // order "EN RUTA", "ENTREGADO".
            Assert.Equal(new[] { "EN RUTA", "ENTREGADO" }, envio.details.ConvertAll(d => d.descripcion));
            Assert.Null(t1.StatusTI("299999999"));
        }

        [Fact]
        public void DHL_RecordsEachEventAndConfirmsWithCyritraOnDelivery()
        {
            PedidoEmbarcado("T-3001", "DHLT000001");
            Servicio.Rastrea("DHL", "DHLT000001", "T-3001", "REF-T-3001");

            // Delivery also triggers one pcg_request row, which is the Cyritra confirmation named
            // in the test.
            Assert.Equal("PICKED UP,Delivered", Bd.Historia("T-3001"));
            Assert.Equal("Delivered", Bd.Valor("SELECT shipping_status FROM sale_order_header WHERE sale_order_id=@so", ("@so", "T-3001")));
            Assert.Equal(1, Bd.Cuenta("pcg_request", "T-3001"));
        }

        [Fact]
        public void DHL_GuiaWithoutEventsRecordsCreate()
        {
            PedidoEmbarcado("T-3002", "DHLT000002");
            Servicio.Rastrea("DHL", "DHLT000002", "T-3002", "REF-T-3002");

            // A guía with no events still records a single "CREATE" entry.
            Assert.Equal("CREATE", Bd.Historia("T-3002"));
        }

        [Fact]
        public void Envioclick_StatusNamesTheDeliveredEventAndPassesOthersThrough()
        {
            var pe = new Entitis.Model.Paquetera.Paquetexpress.Model.mdlPE();

            // Only "DELIVERED" is renamed, to "Delivered"; any other status comes back unchanged.
            Assert.Equal("Delivered", pe.Status("DELIVERED"));
            Assert.Equal("PICKED UP", pe.Status("PICKED UP"));
        }

        [Fact]
        public void Estafeta_RecordsTheMovementsUpToDelivered()
        {
            PedidoEmbarcado("T-3003", "ESTT0000001");
            Servicio.Rastrea("Estafeta", "ESTT0000001", "T-3003", "REF-T-3003");

            Assert.Equal("Recolectado,Delivered", Bd.Historia("T-3003"));
            Assert.Equal(new DateTime(2026, 11, 2, 14, 30, 0).ToString(), Bd.Valor("SELECT carrier_date_tracking FROM sale_order_header WHERE sale_order_id=@so", ("@so", "T-3003")));
        }

        [Fact]
        public void Estafeta_SingleMovementRecordsCreate()
        {
            PedidoEmbarcado("T-3004", "ESTT0000002");
            Servicio.Rastrea("Estafeta", "ESTT0000002", "T-3004", "REF-T-3004");

            // A guía with a single movement is recorded as "CREATE" and not under the movement's
            // own name.
            Assert.Equal("CREATE", Bd.Historia("T-3004"));
        }

        /// <summary>
        /// Each carrier has its own error text, some ending in a period and some not; the assertion
        /// matches it as a substring of the captured log.
        /// </summary>
        [Theory]
        [InlineData("AMPM", "AMPMT999999", "Error al consultar estatus AMPM.")]
        [InlineData("Castores", "7999999999901", "Error al consultar estatus Castores")]
        [InlineData("99Minutos", "99MT999999", "Error al consultar estatus 99 Min")]
        [InlineData("TresGuerras", "TGT99999999", "Error al consultar estatus Tres Guerras.")]
        [InlineData("CodigoEnvio", "CET99999", "Error al consultar estatus Codigo Envio")]
        [InlineData("DHL", "DHLT999999", "Error al consultar estatus DHL")]
        [InlineData("Estafeta", "ESTT9999999", "Error al consultar estatus Estafeta")]
        public void UnknownGuia_LogsTheQueryErrorAndWritesNothing(string paquetera, string guia, string error)
        {
            PedidoEmbarcado("T-2099", guia);

            string log = Servicio.Log(() => Servicio.Rastrea(paquetera, guia, "T-2099", "REF-T-2099"));

            Assert.Contains(error, log);
            Assert.Equal("", Bd.Historia("T-2099"));
            // "|11" means no carrier status was written and the status id set by PedidoEmbarcado
            // was left unchanged.
            Assert.Equal("|11", Estado("T-2099"));
        }
    }
}
