/*
 * Handles pallets, remote receptions, production, returns and inventory audits on top of the
 * shared document helpers and the sl ledger. Pallet operations take the balance rows returned by
 * Stock and re-post them with Move under another pallet or bin, without any document. Document
 * operations list or create bo/bi rows through lista and novoDocumento, then post their lines with
 * posta, entrada or saida. Line quantities are signed, so posting a production document takes out
 * its negated components and puts the product in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WSTeamInfrastructure.DTO;
using WSTeamInfrastructure.Enum;
using WSTeamInfrastructure.Messages;
using WSTeamInfrastructure.Models.Torrinix;
using WSTeamInfrastructure.Services.Executors;
using WSTeamInfrastructure.Services.Infrastructure;
using static namespaceTorrinixMobile.FunctionsShared;
using static WSTeamInfrastructure.Classes.StockInHandTO;

namespace namespaceTorrinixMobile
{
    public static class FunctionsDesagruparPalete
    {
        public static Task<ResponseMobile> getPaletePorDesagrupar(string username)
        {
            // Keeps only pallets holding more than one ref and lote pair, joined with "|" so the
            // pair compares as one key. A pallet with A/L1 and A/L2 is listed; one with A/L1 in
            // two bins is not.
            var bis = Stock(armazemUser + " and identificacao is not null", new { username })
                .GroupBy(s => s.identificacao).Where(p => p.Select(s => s.@ref + "|" + s.lote).Distinct().Count() > 1).SelectMany(p => p).ToList();
            return Task.FromResult(new ResponseMobile { success = true, bis = bis });
        }

        public static ResponseMobile saveDesagruparPalete(string identificacao, string username)
        {
            foreach (var s in Stock(armazemUser + " and identificacao = @identificacao", new { identificacao, username }))
            {
                // Re-posts each balance at the same bin without identificacao. Moving the full qtt
                // leaves the pallet's rows netting to zero.
                Move(s, s.armazem, s.alvstamp, null, s.qtt, "desagrupar palete");
            }
            return ok();
        }

        public static ResponseMobile saveComposicaoPalete(List<biCustom> bis)
        {
            foreach (var b in bis)
            {
                // The source is the loose stock (no pallet) of that ref and lot at the bin, and
                // Move puts b.qtt of it onto pallet b.identificacao in the same place.
                var loose = new biCustom { @ref = b.@ref, lote = b.lote, armazem = b.armazem, alvstamp = b.alvstamp };
                Move(loose, b.armazem, b.alvstamp, b.identificacao, b.qtt, "composicao palete");
            }
            return ok();
        }
    }

    public static class FunctionsTransfPalete
    {
        public static Task<ResponseMobile> getTransfPalete(string username) =>
            Task.FromResult(new ResponseMobile { success = true, bis = Stock(armazemUser + " and identificacao is not null", new { username }) });

        public static ResponseMobile saveTransfPaleteOrigem(string identificacao, string username)
        {
            var bis = Stock(armazemUser + " and identificacao = @identificacao", new { identificacao, username });
            foreach (var s in bis)
            {
                // The pallet goes from its bin to the dock of the same warehouse and keeps its
                // identificacao.
                Move(s, s.armazem, null, s.identificacao, s.qtt, "transferencia palete");
                // The returned rows then describe the dock, which saveTransfPaleteDestino uses as
                // the Move source.
                s.alvstamp = null;
            }
            return new ResponseMobile { success = true, bis = bis };
        }

        public static ResponseMobile saveTransfPaleteDestino(List<biCustom> bis, string identificacao2)
        {
            foreach (var s in bis)
            {
                var alvstamp = getAlvstampMobile(identificacao2, s.armazem);
                if (alvstamp == "")
                {
                    // Rows before the failing one have already been moved when this answer is
                    // returned.
                    return new ResponseMobile { success = false, message = "Alvéolo " + identificacao2 + " não existe" };
                }
                Move(s, s.armazem, alvstamp, s.identificacao, s.qtt, "transferencia palete");
            }
            return ok();
        }
    }

    public static class FunctionsRecepcaoSede
    {
        public static Task<RececaoSedeResponse> getRececaoSede(string ftid, string utz, int currentArmazem)
        {
            // Looks for an unreceived invoice with this ftid that is addressed to the caller's
            // warehouse.
            var bos = lista(TipoDocumento.Fatura, "estado = 0 and ftid = @ftid and armazemdestino = @currentArmazem", new { ftid, currentArmazem }).bos;
            if (bos.Count == 0)
            {
                return Task.FromResult(new RececaoSedeResponse { success = false, message = "Documento " + ftid + " não encontrado" });
            }
            // Only the first document found gets the utz, written both to the database and to the
            // returned object.
            SQLExecutor.Execute("update bo set utz = @utz where bostamp = @bostamp", new { utz, bos[0].bostamp });
            bos[0].utz = utz;
            return Task.FromResult(new RececaoSedeResponse { success = true, bos = bos });
        }

        public static ResponseMobile saveRecepcaoSede(List<biCustom> bis)
        {
            // destino keeps the scanned bin and posts in armazemdestino, and the document moves to
            // estado 1.
            entrada(bis, "recepcao sede", true);
            return ok();
        }
    }

    public static class FunctionsEncomendasRemoto
    {
        public static Task<ResponseMobile> getEncomendasRemoto(szCustom sz) =>
            Task.FromResult(lista(TipoDocumento.EncomendaCliente, "estado = 0 and armazem = @armazem", sz));

        public static Task<ResponseMobile> saveEncomendasRemoto(List<biCustom> bis) => Task.FromResult(saida(bis, "encomenda remoto"));
    }

    public static class FunctionsProducaoRemoto
    {
        public static ResponseMobileProducao existsStockInArmazem(string refe, string lote, int currentArmazem) =>
            existsStock("", new { refe, lote, currentArmazem });

        /// <summary>
        /// An identificacao with no bin in this warehouse makes the subquery null, so no row
        /// matches and stock is 0.
        /// </summary>
        public static ResponseMobileProducao existsStockInArmazemWithMultialveolo(string refe, string lote, string identificacao, int currentArmazem) =>
            existsStock(" and alvstamp = (select alvstamp from alv where identificacao = @identificacao and armazem = @currentArmazem)", new { refe, lote, identificacao, currentArmazem });

        private static ResponseMobileProducao existsStock(string filter, object param)
        {
            // Adds up the per-position balances; for example, 10 in one bin and -3 in another give
            // 7 and success. "is not distinct from" lets a null lote match stock without a lot.
            var stock = Stock("ref = @refe and lote is not distinct from @lote and armazem = @currentArmazem" + filter, param).Sum(s => s.qtt);
            return new ResponseMobileProducao { success = stock > 0, stock = stock };
        }

        public static ResponseMobileProducao getReferenciasByMaster(string refe) =>
            new ResponseMobileProducao { success = true, refs = SQLExecutor.Query<st>("select * from st where refmaster = @refe order by ref", new { refe }) };

        public static ResponseMobile createProducaoRemoto(productsToProduce prods)
        {
            var bis = new List<biCustom> { new biCustom { @ref = prods.@ref, lote = prods.lote, qtt = prods.qtt, alvstamp = prods.alvstamp } };
            // Components are negated in place, so a component of 2 units posts -2.
            prods.componentes.ForEach(c => c.qtt = -c.qtt);
            // With emEspera, the document is created at estado 0 and not posted. Otherwise it is
            // created at estado 1 and posted at once, using the reloaded lines with the header
            // armazem.
            var bo = novoDocumento(TipoDocumento.ProducaoRemoto, prods.armazem, prods.utz, prods.emEspera ? 0 : 1, null, bis.Concat(prods.componentes));
            if (!prods.emEspera)
            {
                posta(bo, "producao remoto");
            }
            return new ResponseMobile { success = true, bos = new List<boCustom> { bo } };
        }

        public static Classes.Response imprimeEtiquetasProducao(string bostamp, int printerid)
        {
            var endereco = SQLExecutor.Query<string>("select endereco from impressora where id = @printerid", new { printerid }).FirstOrDefault();
            // An unknown printer id ends the call before any label is sent.
            if (endereco == null)
            {
                return new Classes.Response { success = false, message = "Impressora " + printerid + " não existe" };
            }
            // Keeps positive lines, meaning the produced items and not the negated components.
            var bis = lista(TipoDocumento.ProducaoRemoto, "bostamp = @bostamp", new { bostamp }).bos.SelectMany(b => b.bis).Where(b => b.qtt > 0).ToList();
            foreach (var b in bis)
            {
                // Sends one label per line with its ref, design, lote, qtt and identificacao, and
                // message counts the labels sent.
                LabelPrinter.Send(endereco, $"^XA^FO40,40^A0N,40,40^FD{b.@ref} {b.design}^FS^FO40,100^A0N,30,30^FDLote: {b.lote}  Qtd: {b.qtt}^FS^FO40,150^BCN,80,Y,N,N^FD{b.identificacao}^FS^XZ");
            }
            return new Classes.Response { success = true, message = bis.Count.ToString() };
        }
    }

    public static class FunctionsProducaoEmEsperaRemoto
    {
        public static Task<ResponseMobile> GetRecepcaoEmEsperaRemoto(szCustom sz) =>
            Task.FromResult(lista(TipoDocumento.ProducaoRemoto, "estado = 0 and armazem = @armazem", sz));

        public static ResponseMobile SaveProducaoEmEspera(string bostamp, string modificadoPor)
        {
            // Only an estado 0 document is found, so a second call throws in First() instead of
            // posting the lines twice.
            posta(lista(TipoDocumento.ProducaoRemoto, "estado = 0 and bostamp = @bostamp", new { bostamp }).bos.First(), "producao em espera");
            SQLExecutor.Execute("update bo set estado = 1, utz = @modificadoPor where bostamp = @bostamp", new { bostamp, modificadoPor });
            return ok();
        }
    }

    public static class FunctionsDevolucaoRemoto
    {
        public static Task<ResponseMobileDevolucao> GetDevolucaoByFTID(string ftid)
        {
            // Takes the first invoice with this ftid in any estado. The warehouse is the invoice's
            // destination when it has one.
            var bo = lista(TipoDocumento.Fatura, "ftid = @ftid", new { ftid }).bos.FirstOrDefault();
            return Task.FromResult(bo == null
                ? new ResponseMobileDevolucao { success = false, message = "Documento " + ftid + " não encontrado" }
                : new ResponseMobileDevolucao { success = true, ftid = ftid, armazem = bo.armazemdestino ?? bo.armazem, bis = bo.bis });
        }

        public static ResponseMobile CreateDevolucaoRemoto(ResponseMobileDevolucao response)
        {
            // Drops lines with nothing returned and makes qttmov the qtt that posta posts; for
            // example, 3 returned of 10 invoiced posts +3.
            var bis = response.bis.Where(b => b.qttmov != 0).ToList();
            bis.ForEach(b => b.qtt = b.qttmov);
            // The new Devolucao keeps the ftid and starts at estado 1, since its stock is posted
            // right away.
            var bo = novoDocumento(TipoDocumento.Devolucao, response.armazem, response.utz, 1, response.ftid, bis);
            posta(bo, "devolucao");
            return new ResponseMobile { success = true, bos = new List<boCustom> { bo } };
        }
    }

    public static class FunctionsAuditoria
    {
        public static List<boCustom> devolveListaAuditoria(szCustomWithUtz sz) =>
            lista(TipoDocumento.Auditoria, "estado = 0 and armazem = @armazem and utz = @utz", sz).bos;

        public static Task<ResponseMobile> devolveLinhasAuditoria(string bostamp, string utz) =>
            Task.FromResult(lista(TipoDocumento.Auditoria, "bostamp = @bostamp and utz = @utz", new { bostamp, utz }));

        public static Task<ResponseMobile> CreateAuditoriaInventario(szCustomWithUtz sz)
        {
            // The audit lists every non-zero balance of the warehouse, with qtt as the expected
            // quantity and qttmov 0 until counted.
            var bo = novoDocumento(TipoDocumento.Auditoria, sz.armazem, sz.utz, 0, null, Stock("armazem = @armazem", sz));
            return Task.FromResult(new ResponseMobile { success = true, bos = new List<boCustom> { bo } });
        }

        public static Classes.Response InsertAuditoriaInventario(ResponseMobile response)
        {
            var bis = response.bos.SelectMany(bo => bo.bis).ToList();
            foreach (var b in bis)
            {
                var stored = linha(b);
                // Posts the counted quantity minus the recorded one; counting 8 against 10 posts
                // -2, and equal counts post 0.
                Post(b, b.qttmov - stored.qtt, "auditoria");
                atualizaLinha(b);
            }
            // estado 1 takes the audits out of the estado 0 list.
            estado(bis, 1);
            return new Classes.Response { success = true, message = "OK" };
        }
    }
}
