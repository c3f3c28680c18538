/*
 * Integration tests for the marketplace confirmation models, run against the local stub service
 * that each constructor starts through Servicio.Inicia. Each test creates an order with a sale
 * order, reference and guía, sets any token it needs in m_configuration, calls one model, and then
 * reads the database back: shipping_status in sale_order_header, the rows in pcg_request, and the
 * stored tokens. The tests that start from the token "caducado" check that the model replaced the
 * token and wrote it back with a value starting "tk-".
 */
using System;
using System.Text.RegularExpressions;
using Entitis.Model.Marketplace.mdlCSSRS;
using Entitis.Model.Marketplace.mdlCyritra;
using Entitis.Model.Marketplace.mdlDramelio;
using Entitis.Model.Marketplace.mdlTotalPlay;
using Entitis.Model.Marketplace.mdlZentator;
using Xunit;

namespace Entitis.Tests
{
    public class MarketplacesTests
    {
        public MarketplacesTests() { Servicio.Inicia(); }

        /// <summary>
        /// Reads the shipping_status column of sale_order_header for the given order.
        /// </summary>
        private static string Envio(string so)
        {
            return Bd.Valor("SELECT shipping_status FROM sale_order_header WHERE sale_order_id=@so", ("@so", so));
        }

        private static string Configuracion(string nombre)
        {
            return Bd.Valor("SELECT value FROM m_configuration WHERE name=@name", ("@name", nombre));
        }

        /// <summary>
        /// A plain UPDATE, so a configuration name with no existing row stays absent and nothing is
        /// inserted.
        /// </summary>
        private static void FijaConfiguracion(string nombre, string valor)
        {
            Bd.Ejecuta("UPDATE m_configuration SET value=@value WHERE name=@name", ("@value", valor), ("@name", nombre));
        }

        /// <summary>
        /// Columns: customer, shipment type, the shipping_status passed in, order, marketplace
        /// reference, the expected shipping_status afterwards, and the expected number of
        /// pcg_request rows. Only the Cyritra and Totalplay rows expect one request row; for
        /// example, Liverpool with type "me1" ends "delivered" with none.
        /// </summary>
        [Theory]
        [InlineData("Claroshop", "do", "", "T-4010", "CST004XYZ", "Entregado", 0)]
        [InlineData("Dramelio", "do", "", "T-4012", "DRT-003", "delivered", 0)]
        [InlineData("Cyritra", "do", "", "T-4003", "REF-T-4003", "Delivered", 1)]
        [InlineData("Totalplay", "do", "", "T-4013", "TPT-002", "shipped", 1)]
        [InlineData("Liverpool", "me1", "", "T-4014", "REF-T-4014", "delivered", 0)]
        [InlineData("Liverpool", "do", "shipped", "T-4015", "REF-T-4015", "delivered", 0)]
        public void ValidaEntregado_ConfirmsWithTheCustomersMarketplace(string cliente, string type, string shipping_status, string so, string referencia, string envio, int solicitudes)
        {
            Bd.Pedido(so, referencia, "GUIA4010");
            // Set in every row so that the Claroshop row finds a working token.
            FijaConfiguracion("ACCESS_TOKEN_CLAROSHOP", "token-claroshop");

            // The current status "Delivered" is in the completed list { "Delivered" }, so the
            // confirmation path runs, and the test expects that status back as the result.
            string resultado = new GlobalConfirmMKP().ValidaEntregado(new[] { "Delivered" }, "Delivered", "", type, cliente, shipping_status, "Delivered", "GUIA4010", DateTime.Now, "DHL", referencia, so, "CS", "9");

            Assert.Equal("Delivered", resultado);
            Assert.Equal(envio, Envio(so));
            Assert.Equal(solicitudes, Bd.Cuenta("pcg_request", so));
        }

        [Fact]
        public void ValidaEntregado_IgnoresAStatusThatIsNotCompleted()
        {
            Bd.Pedido("T-4011", "REF-T-4011", "GUIA4011");

            // "EN TRANSITO" is not in the completed list { "Delivered" }, so the order's
            // shipping_status is expected to stay "shipped".
            new GlobalConfirmMKP().ValidaEntregado(new[] { "Delivered" }, "EN TRANSITO", "", "me1", "Dramelio", "", "Delivered", "GUIA4011", DateTime.Now, "DHL", "DRT-001", "T-4011", "CS", "9");

            Assert.Equal("shipped", Envio("T-4011"));
        }

        [Fact]
        public void ClaroShop_ConfirmsOnceAndRecordsTheOrderStatus()
        {
            Bd.Pedido("T-4020", "CST001ABC", "GUIA4020");
            FijaConfiguracion("ACCESS_TOKEN_CLAROSHOP", "token-claroshop");
            var cssrs = new mdlCSSRS();

            string log = Servicio.Log(() => cssrs.ConfirmTracking("CS", "CST001ABC", "GUIA4020", "T-4020"));

            // Assert.Single requires exactly one "Se confirm" match in the captured console
            // output, so a repeated confirmation fails the test.
            Assert.Single(Regex.Matches(log, "Se confirm"));
            Assert.Equal("Entregado", Envio("T-4020"));
            // After ConfirmTracking, GetOrder reads back "4" for the order, while after
            // Facturacion in the next test it reads "5".
            Assert.Equal("4", cssrs.GetOrder("CST001ABC", "T-4020", "CS"));
        }

        [Fact]
        public void ClaroShop_RenewsAStaleTokenAndStoresIt()
        {
            Bd.Pedido("T-4021", "CST003ABC", "GUIA4021");
            // The stale value makes the model renew the token before it confirms.
            FijaConfiguracion("ACCESS_TOKEN_CLAROSHOP", "caducado");

            new mdlCSSRS().ConfirmTracking("CS", "CST003ABC", "GUIA4021", "T-4021");

            Assert.StartsWith("tk-", Configuracion("ACCESS_TOKEN_CLAROSHOP"));
            Assert.Equal("Entregado", Envio("T-4021"));
        }

        [Fact]
        public void ClaroShop_FacturacionUploadsTheEvidence()
        {
            Bd.Pedido("T-4022", "CST002ABC", "GUIA4022");
            FijaConfiguracion("ACCESS_TOKEN_CLAROSHOP", "token-claroshop");
            var cssrs = new mdlCSSRS();

            // Three bytes serve as the evidence; the expected shipping_status afterwards is
            // "Entregado con evidencia".
            cssrs.Facturacion("GUIA4022", "CST002ABC", new byte[] { 0xFF, 0xD8, 0xFF }, "CS", "T-4022");

            Assert.Equal("Entregado con evidencia", Envio("T-4022"));
            Assert.Equal("5", cssrs.GetOrder("CST002ABC", "T-4022", "CS"));
        }

        [Fact]
        public void Dramelio_RenewsTheTokenAndConfirms()
        {
            Bd.Pedido("T-4030", "DRT-001", "GUIA4030");
            FijaConfiguracion("ACCESS_TOKEN_DRAMELIO", "caducado");

            // "OK" comes back only after the renewed token is accepted.
            Assert.Equal("OK", new mdlDramelio().ConfirmDramelio("DRT-001", "T-4030"));

            Assert.StartsWith("tk-", Configuracion("ACCESS_TOKEN_DRAMELIO"));
            Assert.Equal("delivered", Envio("T-4030"));
        }

        [Fact]
        public void Dramelio_AlreadyDeliveredOrderStillRecordsItsStatus()
        {
            Bd.Pedido("T-4031", "DRT-002", "GUIA4031");

            // The null return still leaves shipping_status at "delivered", so recording the status
            // does not depend on the confirmation's return value.
            Assert.Null(new mdlDramelio().ConfirmDramelio("DRT-002", "T-4031"));

            Assert.Equal("delivered", Envio("T-4031"));
        }

        [Fact]
        public void Cyritra_ConfirmsTheFolioAndLogsTheRequest()
        {
            Bd.Pedido("T-4001", "REF-T-4001", "GUIA4001");
            // The Cyritra token lives under the name ENDPOINT_REFRESH_TOKEN_CYRITRA.
            FijaConfiguracion("ENDPOINT_REFRESH_TOKEN_CYRITRA", "token-cyritra");

            new mdlCyritra().EntregaCyritra("T-4001", "REF-T-4001");

            Assert.Equal("Delivered", Envio("T-4001"));
            Assert.Contains("T-4001", Bd.Valor("SELECT response_str FROM pcg_request WHERE sale_order_id=@so", ("@so", "T-4001")));
        }

        [Fact]
        public void Cyritra_RenewsAStaleTokenAndConfirmsUnderTheReference()
        {
            Bd.Pedido("T-4002", "REF-T-4002", "GUIA4002");
            FijaConfiguracion("ENDPOINT_REFRESH_TOKEN_CYRITRA", "caducado");

            new mdlCyritra().EntregaCyritra("T-4002", "REF-T-4002");

            Assert.StartsWith("tk-", Configuracion("ENDPOINT_REFRESH_TOKEN_CYRITRA"));
            Assert.Equal("Delivered", Envio("T-4002"));
            // The request row stores the marketplace reference as purchase_order_id and is keyed
            // by the sale order.
            Assert.Equal("REF-T-4002", Bd.Valor("SELECT purchase_order_id FROM pcg_request WHERE sale_order_id=@so", ("@so", "T-4002")));
        }

        [Fact]
        public void Totalplay_ConfirmsAndLogsTheRequestOnlyForAKnownOrder()
        {
            Bd.Pedido("T-4040", "TPT-001", "GUIA4040");
            Bd.Pedido("T-4041", "TPT-999", "GUIA4041");
            var totalplay = new mdlTotalPlay();

            Assert.Equal("OK", totalplay.ConfirmEntrega("TPT-001", "9", "T-4040"));
            // The second reference gets null and no pcg_request row, so a request is logged only
            // when the confirmation returns "OK".
            Assert.Null(totalplay.ConfirmEntrega("TPT-999", "9", "T-4041"));

            Assert.Equal("OK", Bd.Valor("SELECT response_str FROM pcg_request WHERE sale_order_id=@so", ("@so", "T-4040")));
            Assert.Equal(0, Bd.Cuenta("pcg_request", "T-4041"));
        }

        [Fact]
        public void Zentator_ConfirmsDeliveryAndReadsTheOrderBack()
        {
            Bd.Pedido("T-4050", "ZENT00000000001", "GUIA4050");
            var zentator = new mdlZentator();
            // Login runs before ConfirmDelivered and GetOrder in both Zentator tests.
            zentator.Login();

            zentator.ConfirmDelivered("ZENT00000000001", "T-4050");

            Assert.StartsWith("OK Content", Bd.Valor("SELECT response_str FROM pcg_request WHERE sale_order_id=@so", ("@so", "T-4050")));
            Assert.Equal("delivered", zentator.GetOrder("ZENT00000000001").status);
        }

        [Fact]
        public void Zentator_RecordsTheOrderReadAsDelivered()
        {
            Bd.Pedido("T-4051", "ZENT00000000002", "GUIA4051");
            var zentator = new mdlZentator();
            zentator.Login();

            var pedido = zentator.GetOrder("ZENT00000000002");
            // ActualizaEstatus returns 1 here, and it writes four places: the header status, the
            // detail status, one sale_order_tracking row, and a tracking_status_Zentator row that
            // keeps both the label passed in ("Entregado") and the API status ("delivered").
            Assert.Equal(1, zentator.ActualizaEstatus(pedido, "T-4051", "Entregado", "ZENT00000000002", "GUIA4051"));

            Assert.Equal("delivered|12", Bd.Valor("SELECT CONCAT(shipping_status, '|', sale_order_status_id) FROM sale_order_header WHERE sale_order_id=@so", ("@so", "T-4051")));
            Assert.Equal("12", Bd.Valor("SELECT sale_order_status_id FROM sale_order_detail WHERE sale_order_id=@so", ("@so", "T-4051")));
            Assert.Equal(1, Bd.Cuenta("sale_order_tracking", "T-4051"));
            Assert.Equal("Entregado|delivered", Bd.Valor("SELECT CONCAT(estatus, '|', status_api) FROM tracking_status_Zentator WHERE sale_order_id=@so", ("@so", "T-4051")));
        }
    }
}
