/*
 * Tests the inventory audit round trip for warehouse 95. Opening an audit lists the current sl
 * quantities per line, and posting counted quantities replaces the stock. The audit then drops out
 * of the open list.
 */
using System.Linq;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests
    {
        [Fact]
        public void AuditCountSetsTheStockAndClosesTheAudit()
        {
            Service.Sql("insert into sl (slstamp, ref, lote, armazem, alvstamp, qtt) values ('AU1', 'A', 'L1', 95, 'ALV95', 10), ('AU2', 'B', 'L2', 95, 'ALV95', 4)");
            var audit = new { armazem = 95, utz = "aud" };
            var bostamp = (string)_service.Post("CreateAuditoriaInventario", audit)["bos"].Single()["bostamp"];
            Assert.Equal(bostamp, (string)_service.Post("devolveListaAuditoria", audit).Single()["bostamp"]);
            var lines = _service.Get("devolveLinhasAuditoria?bostamp=" + bostamp + "&utz=aud");
            // Lines come back in the order of the seeded rows: A with 10, then B with 4.
            Assert.Equal(new[] { 10m, 4m }, lines["bos"][0]["bis"].Select(b => (decimal)b["qtt"]));
            lines["bos"][0]["bis"][0]["qttmov"] = 12;
            lines["bos"][0]["bis"][1]["qttmov"] = 3;
            Assert.True((bool)_service.Post("InsertAuditoriaInventario", lines)["success"]);
            // The counts replace the stock rather than adding to it: A becomes 12, not 10 + 12 =
            // 22, and B drops from 4 to 3.
            Assert.Equal(new[] { 12m, 3m }, new[] { Service.Stock("A", 95, "ALV95"), Service.Stock("B", 95, "ALV95") });
            // Once the counts are saved, the same user and warehouse get an empty audit list,
            // which shows the audit is closed.
            Assert.Empty(_service.Post("devolveListaAuditoria", audit));
        }
    }
}
