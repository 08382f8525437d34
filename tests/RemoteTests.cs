/*
 * Covers remote-warehouse flows. A head-office document is received into bins, a customer order is
 * shipped from a remote warehouse, and an invoice is looked up by its ftid and turned into a
 * return document with stock.
 */
using System.Linq;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests
    {
        [Fact]
        public void HeadOfficeDocumentReceivedIntoBins()
        {
            Service.Sql(@"insert into bo (bostamp, ndos, obrano, armazem, armazemdestino, ftid) values ('FT1', 5, 8101, 1, 81, 'FT-100');
                insert into bi (bistamp, bostamp, ref, qtt) values ('FT1A', 'FT1', 'A', 7)");
            // The document is bound for warehouse 81, so looking it up from 82 gives success
            // false.
            Assert.False((bool)_service.Get("getRececaoSede?ftid=FT-100&utz=store&currentArmazem=82")["success"]);
            // The lookup stamps the requesting user into the document's utz.
            Assert.Equal("store", (string)_service.Get("getRececaoSede?ftid=FT-100&utz=store&currentArmazem=81")["bos"].Single()["utz"]);
            _service.Post("saveRecepcaoSede", new[] { new { bistamp = "FT1A", qttmov = 7, lote = "L1", alvstamp = "ALV81" } });
            // Receiving all 7 of the only line sets state 1 and puts the stock straight into bin
            // ALV81.
            Assert.Equal(1, Service.Estado("FT1"));
            Assert.Equal(7, Service.Stock("A", 81, "ALV81"));
        }

        [Fact]
        public void RemoteCustomerOrderTakesStockOut()
        {
            Service.Sql(@"insert into sl (slstamp, ref, lote, armazem, alvstamp, qtt) values ('ER1', 'A', 'L1', 82, 'ALV82', 10);
                insert into bo (bostamp, ndos, obrano, armazem) values ('ENR1', 3, 8201, 82);
                insert into bi (bistamp, bostamp, ref, lote, qtt, alvstamp) values ('ENR1A', 'ENR1', 'A', 'L1', 3, 'ALV82')");
            // The remote order list takes the warehouse in a POST body rather than the query
            // string.
            Assert.Equal("ENR1", (string)_service.Post("getEncomendasRemoto", new { armazem = 82 })["bos"].Single()["bostamp"]);
            _service.Post("saveEncomendasRemoto", new[] { new { bistamp = "ENR1A", qttmov = 3 } });
            Assert.Equal(3, Service.Estado("ENR1"));
            // Shipping the 3 sets state 3 and leaves 10 - 3 = 7 in ALV82.
            Assert.Equal(7, Service.Stock("A", 82, "ALV82"));
        }

        [Fact]
        public void ReturnOfAnInvoiceCreatesDocumentAndStock()
        {
            Service.Sql(@"insert into bo (bostamp, ndos, obrano, armazem, armazemdestino, estado, ftid) values ('FT2', 5, 8102, 1, 83, 1, 'FT-200');
                insert into bi (bistamp, bostamp, ref, lote, qtt) values ('FT2A', 'FT2', 'A', 'L1', 4)");
            // An unknown ftid gives success false rather than null.
            Assert.False((bool)_service.Get("GetDevolucaoByFTID?ftid=FT-999")["success"]);
            var invoice = _service.Get("GetDevolucaoByFTID?ftid=FT-200");
            // The warehouse returned is the invoice's destination, 83, not its own warehouse, 1.
            Assert.Equal(83, (int)invoice["armazem"]);
            // The client fills in the user, the returned quantity and the target bin on the JSON
            // it received before posting it back.
            invoice["utz"] = "store";
            invoice["bis"][0]["qttmov"] = 2;
            invoice["bis"][0]["alvstamp"] = "ALV83";
            var bo = _service.Post("CreateDevolucaoRemoto", invoice)["bos"].Single();
            // The return becomes a new document of ndos 7 at state 1, keeping the invoice's ftid
            // and the user.
            Assert.Equal(new[] { "7", "1", "FT-200", "store" }, new[] { "ndos", "estado", "ftid", "utz" }.Select(n => (string)bo[n]));
            // Only the 2 returned units enter stock, not the 4 invoiced.
            Assert.Equal(2, Service.Stock("A", 83, "ALV83"));
        }
    }
}
