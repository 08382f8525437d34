/*
 * Covers stock checks by lot and by bin, references sharing a master reference, and remote
 * production. Production is posted either at once or held until released. A local TcpListener acts
 * as the label printer whose address is stored in the impressora table.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests
    {
        [Fact]
        public void StockChecksAndReferencesOfAMaster()
        {
            Service.Sql(@"insert into sl (slstamp, ref, lote, armazem, alvstamp, qtt) values ('EX1', 'A', 'L1', 91, 'ALV91', 5);
                insert into alv values ('ALV91', 'M-01', 91, 'Bin', true), ('ALV91B', 'M-02', 91, 'Bin', true);
                insert into st (ref, refmaster) values ('M1', 'MASTER'), ('M2', 'MASTER')");
            // A and L1 hold 5 in warehouse 91. A lot with no stock gives success false.
            Assert.Equal(5, (decimal)_service.Get("existsStockInArmazem?refe=A&lote=L1&currentArmazem=91")["stock"]);
            Assert.False((bool)_service.Get("existsStockInArmazem?refe=A&lote=L9&currentArmazem=91")["success"]);
            Assert.True((bool)_service.Get("existsStockInArmazemWithMultialveolo?refe=A&lote=L1&identificacao=M-01&currentArmazem=91")["success"]);
            // The stock sits in ALV91, identified as M-01, so the empty bin M-02 gives false.
            Assert.False((bool)_service.Get("existsStockInArmazemWithMultialveolo?refe=A&lote=L1&identificacao=M-02&currentArmazem=91")["success"]);
            Assert.Equal(new[] { "M1", "M2" }, _service.Get("getReferenciasByMaster?refe=MASTER")["refs"].Select(r => (string)r["ref"]));
        }

        [Fact]
        public void RemoteProductionPostedAtOnceOrAfterHold()
        {
            // emEspera decides whether the production is posted at once or held for release.
            object Production(bool emEspera) => new { @ref = "PR", lote = "LP", qtt = 2, armazem = 92, alvstamp = "ALV92", utz = "u", emEspera,
                componentes = new[] { new { @ref = "CO", lote = "LC", qtt = 4, alvstamp = "ALV92C" } } };
            var done = _service.Post("createProducaoRemoto", Production(false))["bos"].Single();
            // Values are compared as strings because the JToken casts to string. A direct
            // production is ndos 6 with state 1.
            Assert.Equal(new[] { "6", "1" }, new[] { (string)done["ndos"], (string)done["estado"] });
            // Producing 2 of PR adds 2 to ALV92, and consuming component CO takes 4 from ALV92C.
            // No CO stock was seeded, so its stock goes to -4.
            Assert.Equal(new[] { 2m, -4m }, new[] { Service.Stock("PR", 92, "ALV92"), Service.Stock("CO", 92, "ALV92C") });

            var held = (string)_service.Post("createProducaoRemoto", Production(true))["bos"].Single()["bostamp"];
            // A held production moves no stock, so PR stays at 2.
            Assert.Equal(2, Service.Stock("PR", 92, "ALV92"));
            Assert.Equal(held, (string)_service.Post("GetRecepcaoEmEsperaRemoto", new { armazem = 92 })["bos"].Single()["bostamp"]);
            _service.Get("SaveProducaoEmEspera?bostamp=" + held + "&modificadoPor=chefe");
            Assert.Equal("chefe", (string)_service.Get("getBO?bostamp=" + held)["utz"]);
            // Releasing posts the stock: PR goes to 2 + 2 = 4 and CO to -4 - 4 = -8. modificadoPor
            // becomes the document's utz.
            Assert.Equal(new[] { 4m, -8m }, new[] { Service.Stock("PR", 92, "ALV92"), Service.Stock("CO", 92, "ALV92C") });
        }

        [Fact]
        public void ProductionLabelsSentToThePrinter()
        {
            // Port 0 lets the operating system choose a free port, which is then written into
            // printer row 9.
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            Service.Sql("insert into impressora values (9, 'test', '127.0.0.1:" + ((IPEndPoint)printer.LocalEndpoint).Port + "')");
            var bostamp = (string)_service.Post("createProducaoRemoto", new { @ref = "LB", lote = "LL", qtt = 3, armazem = 93, alvstamp = "ALV93",
                componentes = new[] { new { @ref = "CO", qtt = 1 } } })["bos"].Single()["bostamp"];
            // No printer 8 is configured, so printing fails without connecting.
            Assert.False((bool)_service.Get("imprimeEtiquetasProducao?bostamp=" + bostamp + "&printerid=8")["success"]);
            Assert.Equal("1", (string)_service.Get("imprimeEtiquetasProducao?bostamp=" + bostamp + "&printerid=9")["message"]);
            using (var label = printer.AcceptTcpClient())
            {
                // ReadToEnd returns only once the service closes the connection. The label text
                // must contain the reference and the lot.
                var zpl = new StreamReader(label.GetStream()).ReadToEnd();
                Assert.Contains("LB", zpl);
                Assert.Contains("LL", zpl);
            }
            printer.Stop();
        }
    }
}
