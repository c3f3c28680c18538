/*
 * Database integration tests of GlobalConfirmMKP and UtilsHerper. Each test resets its orders with
 * Bd.Pedido, calls the library, then reads the rows back. They check three things: repeated calls
 * add no duplicate rows, closing an order sets the same status id in the header, detail and
 * tracking tables, and how checkSli counts delivered labels for each carrier name.
 */
using System;
using Entitis.Model;
using Global_Conexion;
using Xunit;

namespace Entitis.Tests
{
    public class GlobalConfirmMKPTests
    {
        [Fact]
        public void ActualizaEstatus_RecordsHeaderLabelAndOneHistoryRow()
        {
            Bd.Pedido("T-1001", "REF-1001", "GUIA1001");
            var global = new GlobalConfirmMKP();
            var fecha = new DateTime(2026, 12, 1, 10, 30, 0);

            // The same call is made twice, so the single history row asserted below shows that a
            // repeated status is not recorded again.
            global.ActualizaEstatus(new clsLog(), "EN TRANSITO", "REF-1001", "T-1001", "AMPM", "GUIA1001", fecha, "do");
            global.ActualizaEstatus(new clsLog(), "EN TRANSITO", "REF-1001", "T-1001", "AMPM", "GUIA1001", fecha, "do");

            Assert.Equal("EN TRANSITO", Bd.Valor("SELECT carrier_shipping_status FROM sale_order_header WHERE sale_order_id=@so", ("@so", "T-1001")));
            // The stored date is read back as text, so it is compared with DateTime.ToString in
            // the current culture.
            Assert.Equal(fecha.ToString(), Bd.Valor("SELECT carrier_date_tracking FROM sale_order_header WHERE sale_order_id=@so", ("@so", "T-1001")));
            Assert.Equal("EN TRANSITO", Bd.Valor("SELECT status_tracking FROM shipping_label_info WHERE sale_order_id=@so", ("@so", "T-1001")));
            Assert.Equal(1, Bd.Cuenta("sale_order_tracking_history", "T-1001"));
        }

        [Fact]
        public void StatusFinalAndParcial_CloseTheOrderOnce()
        {
            var utils = new UtilsHerper();
            // Status_final should leave status 12 and Status_parcial status 22. Each is called
            // twice per order, and exactly one sale_order_tracking row must remain.
            foreach (var (so, estatus) in new[] { ("T-1002", "12"), ("T-1003", "22") })
            {
                Bd.Pedido(so, "REF-" + so, "GUIA" + so);
                for (int i = 0; i < 2; i++)
                {
                    if (estatus == "12") utils.Status_final(so); else utils.Status_parcial(so);
                }

                Assert.Equal(estatus, Bd.Valor("SELECT sale_order_status_id FROM sale_order_header WHERE sale_order_id=@so", ("@so", so)));
                Assert.Equal(estatus, Bd.Valor("SELECT sale_order_status_id FROM sale_order_detail WHERE sale_order_id=@so", ("@so", so)));
                Assert.Equal(estatus, Bd.Valor("SELECT sale_order_status_id FROM sale_order_tracking WHERE sale_order_id=@so", ("@so", so)));
                Assert.Equal(1, Bd.Cuenta("sale_order_tracking", so));
            }
        }

        [Fact]
        public void CheckSli_CountsTheDeliveredLabelsOfEachPaquetera()
        {
            Bd.Pedido("T-1004", "REF-1004", "1001",
                ("1001", "1", "Delivered"), ("ABC1002", "1", "Delivered"), ("1003", "1", "ENTREGADO"),
                ("1004", "1", "Orden Entregada"), ("1005", "2", "Delivered"), ("1006", "1", "EN TRANSITO"));
            var global = new GlobalConfirmMKP();

            // Of these six labels, T1 should count 1, AMPM 1 and OTROS 3. An unmatched name such
            // as FEDEX gives null rather than "0".
            Assert.Equal("1", global.checkSli("T-1004", "T1"));
            Assert.Equal("1", global.checkSli("T-1004", "AMPM"));
            Assert.Equal("3", global.checkSli("T-1004", "OTROS"));
            Assert.Null(global.checkSli("T-1004", "FEDEX"));
        }
    }
}
