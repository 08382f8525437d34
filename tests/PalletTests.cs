/*
 * Follows one pallet through its life in warehouse 71. Loose stock is composed onto pallet PMIX,
 * the pallet is lifted from its bin and set down in another bin named by identification, and then
 * it is ungrouped back into loose stock in that bin.
 */
using System.Linq;
using Xunit;

namespace ZenleVik.Tests
{
    public partial class ServiceTests
    {
        [Fact]
        public void PalletComposedMovedToAnotherBinAndUngrouped()
        {
            Service.Sql(@"insert into us values ('pal', 'pw', 'Pal', 71);
                insert into alv values ('ALV71A', 'PA-1', 71, 'Bin A', false), ('ALV71B', 'PA-2', 71, 'Bin B', false);
                insert into sl (slstamp, ref, lote, armazem, alvstamp, identificacao, qtt) values
                  ('PL1', 'A', 'L1', 71, 'ALV71A', null, 10), ('PL2', 'B', 'L2', 71, 'ALV71A', null, 4), ('PL3', 'A', 'L1', 71, 'ALV71A', 'PONE', 3)");
            // The bins were just inserted, and the destination step later resolves PA-2 through
            // this cache, so it must be reloaded here.
            _service.Get("checkCacheAlveolo");
            _service.Post("saveComposicaoPalete", new[] {
                new { @ref = "A", lote = "L1", armazem = 71, alvstamp = "ALV71A", identificacao = "PMIX", qtt = 6 },
                new { @ref = "B", lote = "L2", armazem = 71, alvstamp = "ALV71A", identificacao = "PMIX", qtt = 4 } });
            // Composing takes 6 of A's 10 loose units, leaving 4, and all 4 of B, leaving 0. Stock
            // already on pallet PONE is not counted in these loose figures.
            Assert.Equal(new[] { 4m, 6m, 0m }, new[] { Service.Stock("A", 71, "ALV71A"), Service.Stock("A", 71, "ALV71A", "PMIX"), Service.Stock("B", 71, "ALV71A") });
            Assert.Equal(new[] { "PMIX", "PMIX" }, _service.Get("getPaletePorDesagrupar?username=pal")["bis"].Select(b => (string)b["identificacao"]));
            Assert.Equal(3, _service.Get("getTransfPalete?username=pal")["bis"].Count());

            // The origin step is a GET that lifts PMIX out of its bin. It returns the pallet's two
            // lines, which the destination step needs.
            var rows = _service.Get("saveTransfPaleteOrigem?identificacao=PMIX&username=pal")["bis"];
            Assert.Equal(2, rows.Count());
            // Between the two steps the pallet's stock is unbinned.
            Assert.Equal(6, Service.Stock("A", 71, null, "PMIX"));
            // The destination is given by the bin identification PA-2, not by its stamp ALV71B.
            Assert.True((bool)_service.Post("saveTransfPaleteDestino", new { bis = rows, identificacao2 = "PA-2" })["success"]);
            Assert.Equal(new[] { 0m, 6m, 4m }, new[] { Service.Stock("A", 71, null, "PMIX"), Service.Stock("A", 71, "ALV71B", "PMIX"), Service.Stock("B", 71, "ALV71B", "PMIX") });

            _service.Get("saveDesagruparPalete?identificacao=PMIX&username=pal");
            // Ungrouping keeps the quantities in ALV71B but drops the pallet identification.
            Assert.Equal(new[] { 0m, 6m, 4m }, new[] { Service.Stock("A", 71, "ALV71B", "PMIX"), Service.Stock("A", 71, "ALV71B"), Service.Stock("B", 71, "ALV71B") });
        }
    }
}
