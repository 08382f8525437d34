/*
 * Drives the main warehouse flows end to end through the HTTP operations. These are reception then
 * put-away, production onto a pallet, customer-order picking through a shipping bin to dispatch,
 * and a transfer to another warehouse. Each test seeds its own user, warehouse number and stamps
 * with raw SQL, because every test shares one database. After each step it checks stock with
 * Service.Stock, by reference, warehouse, bin and optional pallet identification, and document
 * state with Service.Estado.
 */
using System.Linq;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests
    {
        [Fact]
        public void ReceptionThenPutAwayIntoBins()
        {
            Service.Sql(@"insert into us values ('rec', 'pw', 'Rec', 31);
                insert into bo (bostamp, ndos, obrano, armazem) values ('REC1', 1, 3101, 31), ('REC2', 1, 3102, 32);
                insert into bi (bistamp, bostamp, ref, qtt) values ('REC1A', 'REC1', 'A', 10), ('REC1B', 'REC1', 'B', 5), ('REC2A', 'REC2', 'A', 1)");
            // REC2 is also ndos 1, but it sits in warehouse 32 while user rec belongs to 31, the
            // last us column. So only REC1 is listed.
            Assert.Equal("REC1", (string)_service.Get("getListaRecepcao?username=rec")["bos"].Single()["bostamp"]);
            // Only 4 of B's 5 are received. The lots typed here become the lots of the new stock.
            Assert.True((bool)_service.Post("saveOrderRecepcao", new[] { new { bostamp = "REC1", username = "rec", bis = new[] {
                new { bistamp = "REC1A", qttmov = 10, lote = "L1" }, new { bistamp = "REC1B", qttmov = 4, lote = "L2" } } } }));
            // Received stock lands in warehouse 31 with no bin until it is put away.
            Assert.Equal(10, Service.Stock("A", 31, null));
            // After saving, the document is listed for put-away with utz set to the user who
            // received it.
            Assert.Equal("rec", (string)_service.Get("getListaArrumaRecepcao?username=rec")["bos"].Single()["utz"]);
            _service.Post("saveOrderArrumaRecepcao", new[] { new { bistamp = "REC1A", alvstamp = "ALV31", identificacao = "P31" } });
            // State 1 means partly put away: one of REC1's two lines is done.
            Assert.Equal(1, Service.Estado("REC1"));
            _service.Post("saveOrderArrumaRecepcao", new[] { new { bistamp = "REC1B", alvstamp = "ALV31" } });
            // State 2 is reached once both lines are in bins.
            Assert.Equal(2, Service.Estado("REC1"));
            // All unbinned stock has moved. A's 10 went to ALV31 on pallet P31, and B's 4 went to
            // ALV31 with no pallet because no identificacao was sent.
            Assert.Equal(new[] { 0m, 10m, 0m, 4m }, new[] { Service.Stock("A", 31, null), Service.Stock("A", 31, "ALV31", "P31"), Service.Stock("B", 31, null), Service.Stock("B", 31, "ALV31") });
        }

        [Fact]
        public void ProductionOnAPalletThenPutAway()
        {
            Service.Sql(@"insert into us values ('prod', 'pw', 'Prod', 41);
                insert into bo (bostamp, ndos, obrano, armazem) values ('PRD1', 2, 4101, 41);
                insert into bi (bistamp, bostamp, ref, qtt) values ('PRD1A', 'PRD1', 'A', 6)");
            Assert.Equal("PRD1", (string)_service.Get("getListaProducao?username=prod")["bos"].Single()["bostamp"]);
            _service.Post("saveOrderProducao", new[] { new { bistamp = "PRD1A", qttmov = 6, lote = "LP", identificacao = "P41", username = "prod" } });
            // Produced stock appears unbinned but already on pallet P41.
            Assert.Equal(6, Service.Stock("A", 41, null, "P41"));
            Assert.Equal("PRD1", (string)_service.Get("getListaArrumaProducao?username=prod")["bos"].Single()["bostamp"]);
            _service.Post("saveArrumaProducao", new[] { new { bistamp = "PRD1A", alvstamp = "ALV41" } });
            // The single line put away takes the production document straight to state 2.
            Assert.Equal(2, Service.Estado("PRD1"));
            // The pallet keeps its identification when it moves into ALV41.
            Assert.Equal(new[] { 0m, 6m }, new[] { Service.Stock("A", 41, null, "P41"), Service.Stock("A", 41, "ALV41", "P41") });
        }

        [Fact]
        public void CustomerOrderPickedPutInShippingBinAndShipped()
        {
            Service.Sql(@"insert into us values ('pick', 'pw', 'Pick', 51);
                insert into sl (slstamp, ref, lote, armazem, alvstamp, qtt) values ('PK1', 'A', 'L1', 51, 'ALV51', 20);
                insert into bo (bostamp, ndos, obrano, armazem) values ('ENC1', 3, 5101, 51);
                insert into bi (bistamp, bostamp, ref, lote, qtt, alvstamp) values ('ENC1A', 'ENC1', 'A', 'L1', 6, 'ALV51')");
            Assert.Equal("ENC1", (string)_service.Get("getListaLevantamento?username=pick")["bos"].Single()["bostamp"]);
            _service.Post("saveLevantamento", new[] { new { bistamp = "ENC1A", qttmov = 6, identificacao = "P51" } });
            // Picking 6 of the 20 leaves 14 in ALV51 and puts 6 unbinned on pallet P51.
            Assert.Equal(new[] { 14m, 6m }, new[] { Service.Stock("A", 51, "ALV51"), Service.Stock("A", 51, null, "P51") });
            Assert.Equal("ENC1", (string)_service.Get("getListaArrumaLevantamento?username=pick")["bos"].Single()["bostamp"]);
            _service.Post("saveArrumaLevantamento", new[] { new { bistamp = "ENC1A", alvstamp = "EXP51" } });
            // EXP51 is the shipping bin, and the pallet keeps its identification there.
            Assert.Equal(6, Service.Stock("A", 51, "EXP51", "P51"));
            var shipping = _service.Get("getListaExpedicao?username=pick")["bos"].Single()["bis"];
            // The lines listed for shipping are posted back unchanged.
            _service.Post("saveExpedicao", shipping);
            Assert.Equal(3, Service.Estado("ENC1"));
            // Shipping sets state 3 and takes the 6 out of the warehouse entirely. The warehouse
            // total falls from 20 to 14.
            Assert.Equal(new[] { 0m, 14m }, new[] { Service.Stock("A", 51, "EXP51", "P51"), Service.Sql<decimal>("select sum(qtt) from sl where armazem = 51") });
        }

        [Fact]
        public void TransferSentToAnotherWarehouseAndPutAwayThere()
        {
            Service.Sql(@"insert into us values ('transf', 'pw', 'Transf', 61);
                insert into sl (slstamp, ref, lote, armazem, alvstamp, qtt) values ('TR1', 'A', 'L1', 61, 'ALV61', 9);
                insert into bo (bostamp, ndos, obrano, armazem, armazemdestino) values ('TRF1', 4, 6101, 61, 62);
                insert into bi (bistamp, bostamp, ref, lote, qtt, alvstamp) values ('TRF1A', 'TRF1', 'A', 'L1', 5, 'ALV61')");
            Assert.Equal("TRF1", (string)_service.Get("getTransfEncCli?username=transf")["bos"].Single()["bostamp"]);
            _service.Post("saveTransfEncCli", new[] { new { bistamp = "TRF1A", qttmov = 5 } });
            // Sending moves the 5 out of ALV61, leaving 9 - 5 = 4. They arrive unbinned in
            // destination warehouse 62 at once.
            Assert.Equal(new[] { 4m, 5m }, new[] { Service.Stock("A", 61, "ALV61"), Service.Stock("A", 62, null) });
            // The destination finds the transfer by its own warehouse number, not by user.
            Assert.Equal("TRF1", (string)_service.Get("DevolveListaParaRecepcaoRemoto?armazem=62")["bos"].Single()["bostamp"]);
            _service.Post("SaveRecepcaoRemoto", new[] { new { bistamp = "TRF1A", alvstamp = "ALV62" } });
            // Putting the only line into ALV62 closes the transfer at state 2.
            Assert.Equal(2, Service.Estado("TRF1"));
            Assert.Equal(new[] { 0m, 5m }, new[] { Service.Stock("A", 62, null), Service.Stock("A", 62, "ALV62") });
        }
    }
}
