/*
 * Implements the mobile client's warehouse workflows as static calls over the bo document headers,
 * the bi lines and the sl stock ledger. FunctionsShared holds the common steps: lista loads
 * documents with their lines, and linha merges a client line with its stored row. entrada,
 * paraCais, arruma and saida post ledger movements, write the line back through atualizaLinha and
 * set estado on its documents. Most workflow classes pair a list of one document type at one
 * estado with a save that moves documents to the estado the next list asks for. For example, a
 * client order is picked at 0, put away at 1, shipped at 2 and ends at 3.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using WSTeamInfrastructure.DTO;
using WSTeamInfrastructure.Enum;
using WSTeamInfrastructure.Messages;
using WSTeamInfrastructure.Models;
using WSTeamInfrastructure.Models.Cache;
using WSTeamInfrastructure.Models.Torrinix;
using WSTeamInfrastructure.Services.Executors;
using static namespaceTorrinixMobile.FunctionsShared;
using static WSTeamInfrastructure.Classes.StockInHandTO;

namespace namespaceTorrinixMobile
{
    public static class FunctionsShared
    {
        /// <summary>
        /// SQL fragment that limits a query to the warehouse of the user in us, so callers must
        /// pass a username parameter. An unknown username makes the subquery null, so no row
        /// matches.
        /// </summary>
        public const string armazemUser = "armazem = (select armazem from us where username = @username)";

        /// <summary>
        /// Answers "" rather than null when no bin matches, which is what saveTransfPaleteDestino
        /// tests for.
        /// </summary>
        public static string getAlvstampMobile(string identificacao, int armazem) => getAlveoloMobile(identificacao, armazem)?.alvstamp ?? "";

        /// <summary>
        /// Searches the cached bin list, so a bin created after the last load is not found until
        /// checkCacheAlveolo reloads it. The armazem match is needed because the same identificacao
        /// can exist in several warehouses.
        /// </summary>
        public static alv getAlveoloMobile(string identificacao, int armazem) =>
            CacheTorrinix.alveolos.FirstOrDefault(a => a.identificacao == identificacao && a.armazem == armazem);

        public static string getLoteMobile(string refe, string lote) =>
            CacheTorrinix.lotes.FirstOrDefault(l => l.@ref == refe && l.lote == lote)?.stlotestamp ?? "";

        public static stMiniMobile getSTMobile(string codigo)
        {
            // A scanned code matches either the ref or the codigo. If several articles qualify,
            // the first in cache order wins.
            var st = CacheTorrinix.sts.FirstOrDefault(s => s.@ref == codigo || s.codigo == codigo);
            return st == null ? null : new stMiniMobile { @ref = st.@ref, design = st.design, unidade = st.unidade, usalote = st.usalote };
        }

        public static bo getBO(string bostamp) => SQLExecutor.Query<bo>("select * from bo where bostamp = @bostamp", new { bostamp }).FirstOrDefault();

        // The documents of that ndos that match the filter, each with its lines.
        public static ResponseMobile lista(TipoDocumento ndos, string filter, object param)
        {
            // DynamicParameters takes the caller's properties and adds ndos, so filter can use
            // both its own names and @ndos.
            var parameters = new DynamicParameters(param);
            parameters.Add("ndos", (int)ndos);
            // filter is pasted as raw SQL between "and" and "order by", so it must be a complete
            // boolean condition over bo columns.
            var bos = SQLExecutor.Query<boCustom>("select * from bo where ndos = @ndos and " + filter + " order by obrano", parameters);
            foreach (var bo in bos)
            {
                // Runs one query per document, using the boCustom itself as the source of
                // @bostamp. The join copies the header armazem onto each line, and lines come
                // largest qtt first, then by ref.
                bo.bis = SQLExecutor.Query<biCustom>("select bi.*, bo.armazem from bi join bo on bo.bostamp = bi.bostamp where bi.bostamp = @bostamp order by bi.qtt desc, bi.ref", bo);
            }
            return new ResponseMobile { success = true, bos = bos };
        }

        public static Task<ResponseMobile> listaUser(TipoDocumento ndos, int estado, string username) =>
            Task.FromResult(lista(ndos, "estado = @estado and " + armazemUser, new { estado, username }));

        // Completes the line with its document, ref and warehouse (armazemdestino when destino), and what it leaves empty
        // with the stored values; answers the line as stored.
        public static biCustom linha(biCustom b, bool destino = false)
        {
            // First() throws when the bistamp does not exist. With destino, the header's
            // armazemdestino is read as armazem, which is how transfer lines get posted at the
            // receiving warehouse.
            var stored = SQLExecutor.Query<biCustom>("select bi.*, case when @destino then bo.armazemdestino else bo.armazem end armazem from bi join bo on bo.bostamp = bi.bostamp where bistamp = @bistamp", new { b.bistamp, destino }).First();
            // bostamp, ref and armazem always come from the store, so client values for them are
            // ignored.
            b.bostamp = stored.bostamp;
            b.@ref = stored.@ref;
            b.armazem = stored.armazem;
            // lote, bin and pallet keep what the client scanned and fall back to the stored value
            // only when the client sent null.
            b.lote = b.lote ?? stored.lote;
            b.alvstamp = b.alvstamp ?? stored.alvstamp;
            b.identificacao = b.identificacao ?? stored.identificacao;
            // Apart from armazem, the returned row holds the values stored before this save, so
            // callers use it as the source of a Move or as the old quantity.
            return stored;
        }

        /// <summary>
        /// Writes back only the scan fields and leaves qtt, the document quantity, as it was.
        /// </summary>
        public static void atualizaLinha(biCustom b) => SQLExecutor.Execute(
            "update bi set qttmov = @qttmov, lote = @lote, alvstamp = @alvstamp, identificacao = @identificacao where bistamp = @bistamp", b);

        // Sets estado, and utz to the username of the lines when there is one, on the documents of the lines.
        public static void estado(IEnumerable<biCustom> bis, int estado)
        {
            // Runs one update per document. The first line of each bostamp group supplies the
            // username, and a null username leaves utz unchanged through coalesce.
            foreach (var b in bis.GroupBy(l => l.bostamp).Select(g => g.First()))
            {
                SQLExecutor.Execute("update bo set estado = @estado, utz = coalesce(@username, utz) where bostamp = @bostamp", new { estado, b.username, b.bostamp });
            }
        }

        // Records each line's qttmov, lote and pallet and puts that stock in at the dock (at its bin, in armazemdestino,
        // when destino); estado 1.
        public static void entrada(List<biCustom> bis, string origem, bool destino = false)
        {
            foreach (var b in bis)
            {
                linha(b, destino);
                if (!destino)
                {
                    // Without destino, stock enters at the dock (alvstamp null) and the line stays
                    // without a bin, so arruma later counts it as not yet put away. With destino,
                    // the scanned or stored bin is kept.
                    b.alvstamp = null;
                }
                atualizaLinha(b);
                Post(b, b.qttmov, origem);
            }
            estado(bis, 1);
        }

        // Moves each line's qttmov from its bin to the dock of the document's warehouse (armazemdestino when destino),
        // on pallet identificacao; estado 1.
        public static ResponseMobile paraCais(List<biCustom> bis, string origem, bool destino = false)
        {
            foreach (var b in bis)
            {
                // Reads without destino, so b.armazem is the document's own warehouse, where the
                // picked stock lies.
                var stored = linha(b);
                // The outflow uses the lot and bin the operator picked but the stored pallet
                // identificacao, while the inflow goes on the scanned pallet.
                stored.lote = b.lote;
                stored.alvstamp = b.alvstamp;
                // With destino, the target is the header's armazemdestino, and .Value throws if
                // the header has none.
                var armazem = destino ? getBO(b.bostamp).armazemdestino.Value : b.armazem;
                Move(stored, armazem, null, b.identificacao, b.qttmov, origem);
                // The line now records stock at the dock, leaving the bin for arruma to fill.
                b.alvstamp = null;
                atualizaLinha(b);
            }
            estado(bis, 1);
            return ok();
        }

        // Takes the lines' qttmov out of their bins; estado 3.
        public static ResponseMobile saida(List<biCustom> bis, string origem)
        {
            foreach (var b in bis)
            {
                linha(b);
                // A negative qttmov takes stock out of the line's bin and pallet; for example, a
                // qttmov of 4 posts -4.
                Post(b, -b.qttmov, origem);
                atualizaLinha(b);
            }
            estado(bis, 3);
            return ok();
        }

        // Posts the stock of every line of the document at its bin, signed as its qtt.
        public static void posta(boCustom bo, string origem) => bo.bis.ForEach(b => Post(b, b.qtt, origem));

        // A new document with the next obrano of its ndos and these lines.
        public static boCustom novoDocumento(TipoDocumento ndos, int armazem, string utz, int estado, string ftid, IEnumerable<biCustom> bis)
        {
            var bostamp = SQLExecutor.NewStamp();
            // obrano is computed inside the insert as the largest obrano of this ndos plus one.
            // coalesce turns the null max of a first document into 1.
            SQLExecutor.Execute("insert into bo (bostamp, ndos, obrano, armazem, utz, estado, ftid) select @bostamp, @ndos, coalesce(max(obrano), 0) + 1, @armazem, @utz, @estado, @ftid from bo where ndos = @ndos",
                new { bostamp, ndos = (int)ndos, armazem, utz, estado, ftid });
            foreach (var b in bis)
            {
                b.bistamp = SQLExecutor.NewStamp();
                b.bostamp = bostamp;
                // Each line gets a fresh bistamp and the new bostamp on the passed object. design
                // is copied from st by ref and is null when the ref is unknown.
                SQLExecutor.Execute("insert into bi (bistamp, bostamp, ref, design, lote, qtt, qttmov, alvstamp, identificacao) values (@bistamp, @bostamp, @ref, (select design from st where ref = @ref), @lote, @qtt, @qttmov, @alvstamp, @identificacao)", b);
            }
            // Reloads through lista so the returned lines carry the header armazem, which posta
            // relies on.
            return lista(ndos, "bostamp = @bostamp", new { bostamp }).bos[0];
        }

        public static ResponseMobile ok() => new ResponseMobile { success = true, message = "OK" };
    }

    public static class FunctionsRotinaCache
    {
        /// <summary>
        /// Each check reloads its list from the database and reports the row count as message.
        /// </summary>
        public static Classes.Response checkCacheST() => loaded(CacheTorrinix.loadST().Count);
        public static Classes.Response checkCacheLote() => loaded(CacheTorrinix.loadLotes().Count);
        public static Classes.Response checkCacheAlveolo() => loaded(CacheTorrinix.loadAlveolos().Count);

        private static Classes.Response loaded(int count) => new Classes.Response { success = true, message = count.ToString() };
    }

    public static class FunctionsLoginMobile
    {
        public static UserMobile getUserMobile(string user, string password)
        {
            // Answers null when no us row matches both values, and the token is set only for a
            // match.
            var userMobile = SQLExecutor.Query<UserMobile>("select username, nome, armazem from us where username = @user and password = @password", new { user, password }).FirstOrDefault();
            if (userMobile != null)
            {
                userMobile.token = new DistributorValidator().GetJwt(user);
            }
            return userMobile;
        }
    }

    public static class FunctionsBI
    {
        /// <summary>
        /// Counts the documents of the user's warehouse per step, with ndos 1 to 4 being supplier
        /// order, production order, client order and transfer. The left join yields zeros for a
        /// warehouse without documents. paletes counts distinct pallets with a non-zero balance,
        /// and an unknown username gives null.
        /// </summary>
        public static ToDoListTurquel getToDoArmazemTurquel(string username) => SQLExecutor.Query<ToDoListTurquel>(
            @"select count(bo.*) filter (where ndos = 1 and estado = 0)::int recepcao, count(bo.*) filter (where ndos = 1 and estado = 1)::int arrumaRecepcao,
                count(bo.*) filter (where ndos = 2 and estado = 0)::int producao, count(bo.*) filter (where ndos = 2 and estado = 1)::int arrumaProducao,
                count(bo.*) filter (where ndos = 3 and estado = 0)::int levantamento, count(bo.*) filter (where ndos = 3 and estado = 1)::int arrumaLevantamento,
                count(bo.*) filter (where ndos = 3 and estado = 2)::int expedicao, count(bo.*) filter (where ndos = 4 and estado = 0)::int transfEncCli,
                (select count(distinct identificacao)::int from (select identificacao from sl where sl.armazem = us.armazem and identificacao is not null
                  group by ref, lote, alvstamp, identificacao having sum(qtt) <> 0) pallets) paletes
              from us left join bo on bo.armazem = us.armazem where username = @username group by us.armazem", new { username }).FirstOrDefault();
    }

    public static class FunctionsToDoRemoto
    {
        /// <summary>
        /// Aggregates without group by always return one row, so First() cannot fail. Orders,
        /// production and audits are matched on armazem or utz, while transfers and invoices are
        /// matched on the destination warehouse.
        /// </summary>
        public static toDoRemoto GetToDoRemoto(string utz, int armazem) => SQLExecutor.Query<toDoRemoto>(
            @"select count(*) filter (where ndos = 3 and estado = 0 and armazem = @armazem)::int encomendas,
                count(*) filter (where ndos = 4 and estado = 1 and armazemdestino = @armazem)::int recepcao,
                count(*) filter (where ndos = 5 and estado = 0 and armazemdestino = @armazem)::int rececaoSede,
                count(*) filter (where ndos = 6 and estado = 0 and armazem = @armazem)::int emEspera,
                count(*) filter (where ndos = 8 and estado = 0 and utz = @utz)::int auditorias from bo", new { utz, armazem }).First();
    }

    public static class FunctionsRecepcao
    {
        public static Task<ResponseMobile> getListaRecepcao(string username) => listaUser(TipoDocumento.EncomendaFornecedor, 0, username);

        public static Task<bool> saveOrderRecepcao(List<orderClass> orders)
        {
            foreach (var order in orders)
            {
                // Copies the order's username onto its lines so that estado records it as utz.
                order.bis.ForEach(b => b.username = order.username);
                // Orders are handled one by one, so orders finished before an exception stay
                // posted.
                entrada(order.bis, "recepcao");
            }
            return Task.FromResult(true);
        }
    }

    public static class FunctionsArrumaRecepcao
    {
        public static ResponseMobile getListaArrumaRecepcao(string username) => listaUser(TipoDocumento.EncomendaFornecedor, 1, username).Result;

        public static ResponseMobile saveOrderArrumaRecepcao(List<biCustom> bis) => arruma(bis, "arrumacao");

        // Put-away: moves each line's stock from the dock (of armazemdestino when destino) into its alvstamp, on pallet
        // identificacao; estado 2 once every line of the document has a bin.
        public static ResponseMobile arruma(List<biCustom> bis, string origem, bool destino = false)
        {
            foreach (var b in bis)
            {
                // With destino, linha picks the receiving warehouse, so the stock leaves that
                // warehouse's dock.
                var stored = linha(b, destino);
                // The source becomes the dock position: ref, lote, armazem, no bin and the stored
                // pallet.
                stored.alvstamp = null;
                // The quantity put away is the one recorded at reception, not one sent by the
                // client; for example, 12 received moves 12.
                b.qttmov = stored.qttmov;
                // The target is the scanned bin and pallet in the same warehouse.
                Move(stored, b.armazem, b.alvstamp, b.identificacao, b.qttmov, origem);
                atualizaLinha(b);
            }
            foreach (var bostamp in bis.Select(b => b.bostamp).Distinct())
            {
                // A document reaches estado 2 only when none of its lines still lacks a bin, so a
                // partial put-away keeps it in the estado 1 list.
                SQLExecutor.Execute("update bo set estado = 2 where bostamp = @bostamp and not exists (select 1 from bi where bi.bostamp = bo.bostamp and bi.alvstamp is null)", new { bostamp });
            }
            return ok();
        }
    }

    public static class FunctionsProducao
    {
        public static Task<ResponseMobile> getListaProducao(string username) => listaUser(TipoDocumento.OrdemProducao, 0, username);

        public static Task<ResponseMobile> saveOrderProducao(List<biCustom> bis)
        {
            entrada(bis, "producao");
            return Task.FromResult(ok());
        }
    }

    public static class FunctionsArrumaProducao
    {
        public static Task<ResponseMobile> getListaArrumaProducao(string username) => listaUser(TipoDocumento.OrdemProducao, 1, username);
        public static ResponseMobile saveArrumaProducao(List<biCustom> bis) => FunctionsArrumaRecepcao.arruma(bis, "arrumacao producao");
    }

    public static class FunctionsLevantamento
    {
        public static Task<ResponseMobile> getListaLevantamento(string username) => listaUser(TipoDocumento.EncomendaCliente, 0, username);
        /// <summary>
        /// Picking moves client-order stock from bins to the dock and sets estado 1.
        /// </summary>
        public static ResponseMobile saveLevantamento(List<biCustom> bis) => paraCais(bis, "levantamento");
    }

    public static class FunctionsArrumaLevantamento
    {
        public static Task<ResponseMobile> getListaArrumaLevantamento(string username) => listaUser(TipoDocumento.EncomendaCliente, 1, username);
        public static ResponseMobile saveArrumaLevantamento(List<biCustom> bis) => FunctionsArrumaRecepcao.arruma(bis, "arrumacao levantamento");
    }

    public static class FunctionsExpedicao
    {
        public static Task<ResponseMobile> getListaExpedicao(string username) => listaUser(TipoDocumento.EncomendaCliente, 2, username);
        public static ResponseMobile saveExpedicao(List<biCustom> bis) => saida(bis, "expedicao");
    }

    public static class FunctionsTransfEncCli
    {
        public static Task<ResponseMobile> getTransfEncCli(string username) => listaUser(TipoDocumento.Transferencia, 0, username);
        /// <summary>
        /// With destino, the picked stock lands on the dock of the receiving warehouse.
        /// </summary>
        public static ResponseMobile saveTransfEncCli(List<biCustom> bis) => paraCais(bis, "transferencia", true);
    }

    public static class FunctionsRecepcaoRemoto
    {
        public static Task<ResponseMobile> DevolveListaParaRecepcaoRemoto(int armazem) =>
            Task.FromResult(lista(TipoDocumento.Transferencia, "estado = 1 and armazemdestino = @armazem", new { armazem }));

        /// <summary>
        /// With destino, arruma uses armazemdestino, both for the dock it takes from and for the
        /// bin it fills.
        /// </summary>
        public static ResponseMobile SaveRecepcaoRemoto(List<biCustom> list) => FunctionsArrumaRecepcao.arruma(list, "recepcao transferencia", true);
    }
}
