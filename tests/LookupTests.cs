/*
 * Tests that the lookups for articles, lots and bins read in-memory caches. Rows inserted after a
 * cache was loaded stay invisible until the matching checkCache operation reloads it. Also checks
 * that the to-do counters of a warehouse user and of a remote user count only their own
 * warehouse's documents, pallets and audits.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests
    {
        [Fact]
        public void LookupsReadTheCacheThatCheckCacheReloads()
        {
            // Loading the caches first ensures the rows inserted next are absent from them.
            _service.Get("checkCacheST");
            _service.Get("checkCacheLote");
            _service.Get("checkCacheAlveolo");
            Service.Sql("insert into st values ('C1', 'Cached', '5601', 'UN', true, null); insert into stlote values ('LOTE1', 'C1', 'L1', null); insert into alv values ('ALVC1', 'C-01', 3, 'Bin', false)");
            // Before a reload, an unknown article gives null, while unknown lots and bins give an
            // empty string.
            Assert.Equal(JTokenType.Null, _service.Get("getSTMobile?codigo=5601").Type);
            Assert.Equal("", (string)_service.Get("getLoteMobile?refe=C1&lote=L1"));
            Assert.Equal("", (string)_service.Get("getAlvstampMobile?identificacao=C-01&armazem=3"));

            // The reload reports how many st rows it read. Other tests insert into st too, so the
            // expected value is the live count, not a fixed number.
            Assert.Equal(Service.Sql<long>("select count(*) from st").ToString(), (string)_service.Get("checkCacheST")["message"]);
            _service.Get("checkCacheLote");
            _service.Get("checkCacheAlveolo");
            // An article is found both by the code in its third column, 5601, and by its
            // reference, C1.
            Assert.Equal("C1", (string)_service.Get("getSTMobile?codigo=5601")["ref"]);
            Assert.Equal("Cached", (string)_service.Get("getSTMobile?codigo=C1")["design"]);
            Assert.Equal("LOTE1", (string)_service.Get("getLoteMobile?refe=C1&lote=L1"));
            Assert.Equal("ALVC1", (string)_service.Get("getAlvstampMobile?identificacao=C-01&armazem=3"));
            Assert.Equal("Bin", (string)_service.Get("getAlveoloMobile?identificacao=C-01&armazem=3")["descricao"]);
        }

        [Fact]
        public void ToDoCountsOnlyTheirWarehouse()
        {
            Service.Sql(@"insert into us values ('todo', 'pw', 'ToDo', 21);
                insert into bo (bostamp, ndos, obrano, armazem, estado, armazemdestino, utz) select 'TD' || n, ndos, 2100 + n, armazem, estado, destino, utz from (values
                  (1, 1, 21, 0, null::int, null), (2, 1, 21, 0, null, null), (3, 1, 21, 1, null, null), (4, 1, 22, 0, null, null),
                  (5, 2, 21, 1, null, null), (6, 2, 21, 1, null, null), (7, 3, 21, 2, null, null), (8, 4, 21, 0, 23, null),
                  (9, 3, 23, 0, null, null), (10, 3, 23, 0, null, null), (11, 4, 21, 1, 23, null), (12, 5, 1, 0, 23, null),
                  (13, 5, 1, 0, 24, null), (14, 6, 23, 0, null, null), (15, 8, 23, 0, null, 'remote'), (16, 8, 23, 0, null, 'other')) v(n, ndos, armazem, estado, destino, utz);
                insert into sl (slstamp, ref, lote, armazem, alvstamp, identificacao, qtt) values
                  ('TDS1', 'A', 'L1', 21, 'B', 'P1', 5), ('TDS2', 'B', 'L1', 21, 'B', 'P2', 1), ('TDS3', 'A', 'L1', 21, 'B', 'P3', 2),
                  ('TDS4', 'A', 'L1', 21, 'B', 'P3', -2), ('TDS5', 'A', 'L1', 22, 'B', 'P4', 3)");
            var turquel = _service.Get("getToDoArmazemTurquel?username=todo");
            Assert.Equal(new[] { 2, 1, 0, 2, 0, 0, 1, 1, 2 }, new[] { "recepcao", "arrumaRecepcao", "producao", "arrumaProducao", "levantamento",
                "arrumaLevantamento", "expedicao", "transfEncCli", "paletes" }.Select(n => (int)turquel[n]));
            // For warehouse 23, encomendas counts TD9 and TD10, recepcao counts TD8 (a transfer
            // bound for 23) and rececaoSede counts TD12 (TD13 goes to 24). emEspera counts TD14,
            // and auditorias counts only TD15, since TD16 belongs to another user.
            var remoto = _service.Get("GetToDoRemoto?utz=remote&armazem=23");
            Assert.Equal(new[] { 2, 1, 1, 1, 1 }, new[] { "encomendas", "recepcao", "rececaoSede", "emEspera", "auditorias" }.Select(n => (int)remoto[n]));
        }
    }
}
