/*
 * Implements the IZenleVik WCF contract as a thin façade: each operation passes its arguments
 * straight to a static helper class (FunctionsRecepcao, FunctionsProducao, FunctionsAuditoria and
 * others) and returns that helper's result unchanged. The class holds no fields, so its one shared
 * instance carries nothing between calls. Many workflows come as a fetch by username or key
 * followed by a save that takes a list of biCustom lines. Each operation has an empty companion
 * method for browser preflight requests. Some operations return Tasks and run asynchronously,
 * while others block until their helper finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using WSTeamInfrastructure.DTO;
using WSTeamInfrastructure.Messages;
using WSTeamInfrastructure.Models;

namespace namespaceTorrinixMobile
{
    /// <summary>
    /// Single instance mode means WCF builds one ZenleVik for the whole host, so any field added
    /// later would be shared by every caller. AddressFilterMode.Any accepts a message whatever its
    /// To address, and the compatibility attribute lets the host run with or without ASP.NET
    /// compatibility mode.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, AddressFilterMode = AddressFilterMode.Any)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ZenleVik : IZenleVik
    {
        /// <summary>
        /// The three cache checks take no arguments and return FunctionsRotinaCache's
        /// Classes.Response directly. DistributorValidator lists them by operation name, so they
        /// run without an Authorization header.
        /// </summary>
        public Classes.Response checkCacheST()
        {
            return FunctionsRotinaCache.checkCacheST();
        }
        public Classes.Response checkCacheLote()
        {
            return FunctionsRotinaCache.checkCacheLote();
        }
        public Classes.Response checkCacheAlveolo()
        {
            return FunctionsRotinaCache.checkCacheAlveolo();
        }
        /// <summary>
        /// The user and password arrive as plain parameters and go straight to
        /// FunctionsLoginMobile. Because getUserMobile is in DistributorValidator's anonymous list,
        /// it can be called before a caller holds any token.
        /// </summary>
        public UserMobile getUserMobile(string user, string password)
        {
            return FunctionsLoginMobile.getUserMobile(user, password);
        }
        /// <summary>
        /// This method has an empty body, so the reply has no content. When DistributorValidator is
        /// the authorization manager, it has already set the CORS headers and let the OPTIONS
        /// request through without a token. Every *OPTIONS and *Options method below works the same
        /// way.
        /// </summary>
        public void getUserMobileOPTIONS()
        {
        }
        /// <summary>
        /// Returns true without touching any helper or data, so a successful reply only shows that
        /// the host is up and dispatching.
        /// </summary>
        public bool health()
        {
            return true;
        }
        public void healthOPTIONS()
        {
        }
        /// <summary>
        /// GetExecutingAssembly is the assembly that contains this class, not the caller's or the
        /// entry assembly, and only its simple name is returned.
        /// </summary>
        public string teste()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }
        /// <summary>
        /// The username goes to FunctionsBI exactly as given; this layer does no trimming or null
        /// check.
        /// </summary>
        public ToDoListTurquel getToDoArmazemTurquel(string username)
        {
            return FunctionsBI.getToDoArmazemTurquel(username);
        }
        public void getToDoArmazemTurquelOPTIONS()
        {
        }
        /// <summary>
        /// Both utz and armazem pass unchanged to FunctionsToDoRemoto; this method does no range
        /// check on armazem.
        /// </summary>
        public toDoRemoto GetToDoRemoto(string utz, int armazem)
        {
            return FunctionsToDoRemoto.GetToDoRemoto(utz, armazem);
        }
        public void GetToDoRemotoOPTIONS()
        {
        }
        /// <summary>
        /// getAlvstampMobile and getAlveoloMobile take the same identificacao and armazem pair; the
        /// first returns only a string from FunctionsShared, the second the full alv model.
        /// </summary>
        public string getAlvstampMobile(string identificacao, int armazem)
        {
            return FunctionsShared.getAlvstampMobile(identificacao, armazem);
        }
        public void getAlvstampMobileOptions()
        {
        }
        public WSTeamInfrastructure.Models.Torrinix.alv getAlveoloMobile(string identificacao, int armazem)
        {
            return FunctionsShared.getAlveoloMobile(identificacao, armazem);
        }
        public void getAlveoloMobileOptions()
        {
        }
        /// <summary>
        /// getLoteMobile, getSTMobile and getBO also use FunctionsShared and return synchronously,
        /// so the request thread waits for the helper.
        /// </summary>
        public string getLoteMobile(string refe, string lote)
        {
            return FunctionsShared.getLoteMobile(refe, lote);
        }
        public void getLoteMobileOptions()
        {
        }
        public stMiniMobile getSTMobile(string codigo)
        {
            return FunctionsShared.getSTMobile(codigo);
        }
        public void getSTMobileOptions()
        {
        }
        /// <summary>
        /// The helper's Task is returned without awaiting it. WCF treats a Task-returning operation
        /// as asynchronous and replies when the task completes, so a faulted task surfaces as a
        /// service fault.
        /// </summary>
        public Task<ResponseMobile> getListaRecepcao(string username)
        {
            return FunctionsRecepcao.getListaRecepcao(username);
        }
        public void getListaRecepcaoOptions()
        {
        }
        /// <summary>
        /// The order list reaches FunctionsRecepcao as it arrived, even if it is empty or null, and
        /// the helper's Task&lt;bool&gt; is the reply.
        /// </summary>
        public Task<bool> saveOrderRecepcao(List<orderClass> orders)
        {
            return FunctionsRecepcao.saveOrderRecepcao(orders);
        }
        public void saveOrderRecepcaoOptions()
        {
        }
        public WSTeamInfrastructure.Models.Torrinix.bo getBO(string bostamp)
        {
            return FunctionsShared.getBO(bostamp);
        }
        public void getBOOptions()
        {
        }
        /// <summary>
        /// Unlike getListaRecepcao, both operations of this pair return ResponseMobile
        /// synchronously. The return type decides whether WCF holds a thread for the whole call.
        /// </summary>
        public ResponseMobile getListaArrumaRecepcao(string username)
        {
            return FunctionsArrumaRecepcao.getListaArrumaRecepcao(username);
        }
        public void getListaArrumaRecepcaoOptions()
        {
        }
        public ResponseMobile saveOrderArrumaRecepcao(List<biCustom> bis)
        {
            return FunctionsArrumaRecepcao.saveOrderArrumaRecepcao(bis);
        }
        public void saveOrderArrumaRecepcaoOptions()
        {
        }
        /// <summary>
        /// Both production operations return Tasks, including the save, whereas saveArrumaProducao
        /// below answers synchronously.
        /// </summary>
        public Task<ResponseMobile> getListaProducao(string username)
        {
            return FunctionsProducao.getListaProducao(username);
        }
        public void getListaProducaoOptions()
        {
        }
        public Task<ResponseMobile> saveOrderProducao(List<biCustom> bis)
        {
            return FunctionsProducao.saveOrderProducao(bis);
        }
        public void saveOrderProducaoOptions()
        {
        }
        /// <summary>
        /// The pairs for ArrumaProducao, Levantamento, ArrumaLevantamento, Expedicao and
        /// TransfEncCli share one shape. The list is fetched asynchronously by username, and the
        /// edited biCustom lines are saved synchronously through the same helper class.
        /// </summary>
        public Task<ResponseMobile> getListaArrumaProducao(string username)
        {
            return FunctionsArrumaProducao.getListaArrumaProducao(username);
        }
        public void getListaArrumaProducaoOptions()
        {
        }
        public ResponseMobile saveArrumaProducao(List<biCustom> bis)
        {
            return FunctionsArrumaProducao.saveArrumaProducao(bis);
        }
        public void saveArrumaProducaoOptions()
        {
        }
        public Task<ResponseMobile> getListaLevantamento(string username)
        {
            return FunctionsLevantamento.getListaLevantamento(username);
        }
        public void getListaLevantamentoOptions()
        {
        }
        public ResponseMobile saveLevantamento(List<biCustom> bis)
        {
            return FunctionsLevantamento.saveLevantamento(bis);
        }
        public void saveLevantamentoOptions()
        {
        }
        public Task<ResponseMobile> getListaArrumaLevantamento(string username)
        {
            return FunctionsArrumaLevantamento.getListaArrumaLevantamento(username);
        }
        public void getListaArrumaLevantamentoOptions()
        {
        }
        public ResponseMobile saveArrumaLevantamento(List<biCustom> bis)
        {
            return FunctionsArrumaLevantamento.saveArrumaLevantamento(bis);
        }
        public void saveArrumaLevantamentoOptions()
        {
        }
        public Task<ResponseMobile> getListaExpedicao(string username)
        {
            return FunctionsExpedicao.getListaExpedicao(username);
        }
        public void getListaExpedicaoOptions()
        {
        }
        public ResponseMobile saveExpedicao(List<biCustom> bis)
        {
            return FunctionsExpedicao.saveExpedicao(bis);
        }
        public void saveExpedicaoOptions()
        {
        }
        public Task<ResponseMobile> getTransfEncCli(string username)
        {
            return FunctionsTransfEncCli.getTransfEncCli(username);
        }
        public void getTransfEncCliOptions()
        {
        }
        public ResponseMobile saveTransfEncCli(List<biCustom> bis)
        {
            return FunctionsTransfEncCli.saveTransfEncCli(bis);
        }
        public void saveTransfEncCliOptions()
        {
        }
        /// <summary>
        /// FunctionsDesagruparPalete backs three operations: a fetch by username, a save keyed by
        /// identificacao and username, and a save of biCustom lines.
        /// </summary>
        public Task<ResponseMobile> getPaletePorDesagrupar(string username)
        {
            return FunctionsDesagruparPalete.getPaletePorDesagrupar(username);
        }
        public void getPaletePorDesagruparOptions()
        {
        }
        public ResponseMobile saveDesagruparPalete(string identificacao, string username)
        {
            return FunctionsDesagruparPalete.saveDesagruparPalete(identificacao, username);
        }
        public void saveDesagruparPaleteOptions()
        {
        }
        public ResponseMobile saveComposicaoPalete(List<biCustom> bis)
        {
            return FunctionsDesagruparPalete.saveComposicaoPalete(bis);
        }
        public void saveComposicaoPaleteOptions()
        {
        }
        /// <summary>
        /// FunctionsTransfPalete splits its save in two. saveTransfPaleteOrigem takes identificacao
        /// and username, while saveTransfPaleteDestino takes a body object.
        /// </summary>
        public Task<ResponseMobile> getTransfPalete(string username)
        {
            return FunctionsTransfPalete.getTransfPalete(username);
        }
        public void getTransfPaleteOptions()
        {
        }
        public ResponseMobile saveTransfPaleteOrigem(string identificacao, string username)
        {
            return FunctionsTransfPalete.saveTransfPaleteOrigem(identificacao, username);
        }
        public void saveTransfPaleteOrigemOptions()
        {
        }
        /// <summary>
        /// The request body is one transfPaleteDestino whose bis and identificacao2 are unpacked
        /// here for the two-argument helper. A null body throws NullReferenceException before the
        /// helper runs.
        /// </summary>
        public ResponseMobile saveTransfPaleteDestino(transfPaleteDestino transf)
        {
            return FunctionsTransfPalete.saveTransfPaleteDestino(transf.bis, transf.identificacao2);
        }
        public void saveTransfPaleteDestinoOptions()
        {
        }
        /// <summary>
        /// This operation is GetRececaoSede, its helper is getRececaoSede and its companion is
        /// getRececaoSedeOptions. C# names are case-sensitive, so keep each spelling when renaming.
        /// </summary>
        public Task<RececaoSedeResponse> GetRececaoSede(string ftid, string utz, int currentArmazem)
        {
            return FunctionsRecepcaoSede.getRececaoSede(ftid, utz, currentArmazem);
        }
        public void getRececaoSedeOptions()
        {
        }
        public ResponseMobile saveRecepcaoSede(List<biCustom> bis)
        {
            return FunctionsRecepcaoSede.saveRecepcaoSede(bis);
        }
        public void saveRecepcaoSedeOptions()
        {
        }
        /// <summary>
        /// getEncomendasRemoto takes a whole szCustom object rather than a username. It and its
        /// save both return Tasks from FunctionsEncomendasRemoto.
        /// </summary>
        public Task<ResponseMobile> getEncomendasRemoto(szCustom sz)
        {
            return FunctionsEncomendasRemoto.getEncomendasRemoto(sz);
        }
        public void getEncomendasRemotoOptions()
        {
        }
        public Task<ResponseMobile> saveEncomendasRemoto(List<biCustom> bis)
        {
            return FunctionsEncomendasRemoto.saveEncomendasRemoto(bis);
        }
        public void saveEncomendasRemotoOptions()
        {
        }
        /// <summary>
        /// The two stock checks differ only in the identificacao argument that the WithMultialveolo
        /// variant adds. Both return ResponseMobileProducao synchronously.
        /// </summary>
        public ResponseMobileProducao existsStockInArmazem(string refe, string lote, int currentArmazem)
        {
            return FunctionsProducaoRemoto.existsStockInArmazem(refe, lote, currentArmazem);
        }
        public void existsStockInArmazemOptions()
        {
        }
        public ResponseMobileProducao existsStockInArmazemWithMultialveolo(string refe, string lote, string identificacao, int currentArmazem)
        {
            return FunctionsProducaoRemoto.existsStockInArmazemWithMultialveolo(refe, lote, identificacao, currentArmazem);
        }
        public void existsStockInArmazemWithMultialveoloOptions()
        {
        }
        /// <summary>
        /// getReferenciasByMaster, createProducaoRemoto and imprimeEtiquetasProducao also go to
        /// FunctionsProducaoRemoto. The last one takes a bostamp and a numeric printerid and
        /// returns a Classes.Response.
        /// </summary>
        public ResponseMobileProducao getReferenciasByMaster(string refe)
        {
            return FunctionsProducaoRemoto.getReferenciasByMaster(refe);
        }
        public void getReferenciasByMasterOptions()
        {
        }
        public ResponseMobile createProducaoRemoto(productsToProduce prods)
        {
            return FunctionsProducaoRemoto.createProducaoRemoto(prods);
        }
        public void createProducaoRemotoOptions()
        {
        }
        public Classes.Response imprimeEtiquetasProducao(string bostamp, int printerid)
        {
            return FunctionsProducaoRemoto.imprimeEtiquetasProducao(bostamp, printerid);
        }
        public void imprimeEtiquetasProducaoOptions()
        {
        }
        /// <summary>
        /// This list is selected by armazem number alone, with no username, and arrives as a Task.
        /// SaveRecepcaoRemoto saves synchronously.
        /// </summary>
        public Task<ResponseMobile> DevolveListaParaRecepcaoRemoto(int armazem)
        {
            return FunctionsRecepcaoRemoto.DevolveListaParaRecepcaoRemoto(armazem);
        }
        public void DevolveListaParaRecepcaoRemotoOptions()
        {
        }
        public ResponseMobile SaveRecepcaoRemoto(List<biCustom> list)
        {
            return FunctionsRecepcaoRemoto.SaveRecepcaoRemoto(list);
        }
        public void SaveRecepcaoRemotoOptions()
        {
        }
        /// <summary>
        /// GetRecepcaoEmEsperaRemoto and SaveProducaoEmEspera share
        /// FunctionsProducaoEmEsperaRemoto. The save identifies the record by bostamp and passes
        /// modificadoPor as given.
        /// </summary>
        public Task<ResponseMobile> GetRecepcaoEmEsperaRemoto(szCustom sz)
        {
            return FunctionsProducaoEmEsperaRemoto.GetRecepcaoEmEsperaRemoto(sz);
        }
        public void GetRecepcaoEmEsperaRemotoOptions()
        {
        }
        public ResponseMobile SaveProducaoEmEspera(string bostamp, string modificadoPor)
        {
            return FunctionsProducaoEmEsperaRemoto.SaveProducaoEmEspera(bostamp, modificadoPor);
        }
        public void SaveProducaoEmEsperaOptions()
        {
        }
        /// <summary>
        /// GetDevolucaoByFTID yields the same ResponseMobileDevolucao type that
        /// CreateDevolucaoRemoto accepts, so a client can post the fetched object back whole.
        /// </summary>
        public Task<ResponseMobileDevolucao> GetDevolucaoByFTID(string ftid)
        {
            return FunctionsDevolucaoRemoto.GetDevolucaoByFTID(ftid);
        }
        public void GetDevolucaoByFTIDOptions()
        {
        }
        public ResponseMobile CreateDevolucaoRemoto(ResponseMobileDevolucao response)
        {
            return FunctionsDevolucaoRemoto.CreateDevolucaoRemoto(response);
        }
        public void CreateDevolucaoRemotoOptions()
        {
        }
        /// <summary>
        /// Returns the helper's List&lt;boCustom&gt; directly and synchronously, with no
        /// ResponseMobile wrapper.
        /// </summary>
        public List<boCustom> devolveListaAuditoria(szCustomWithUtz sz)
        {
            return FunctionsAuditoria.devolveListaAuditoria(sz);
        }
        public void devolveListaAuditoriaOptions()
        {
        }
        /// <summary>
        /// The audit lines need both bostamp and utz, and they come back as a Task.
        /// </summary>
        public Task<ResponseMobile> devolveLinhasAuditoria(string bostamp,string utz)
        {
            return FunctionsAuditoria.devolveLinhasAuditoria(bostamp,utz);
        }
        public void devolveLinhasAuditoriaOptions()
        {
        }
        /// <summary>
        /// CreateAuditoriaInventario takes the same szCustomWithUtz input as devolveListaAuditoria
        /// and runs asynchronously.
        /// </summary>
        public Task<ResponseMobile> CreateAuditoriaInventario(szCustomWithUtz sz)
        {
            return FunctionsAuditoria.CreateAuditoriaInventario(sz);
        }
        public void CreateAuditoriaInventarioOptions()
        {
        }
        /// <summary>
        /// InsertAuditoriaInventario accepts a ResponseMobile body, the type that the asynchronous
        /// audit calls return, and replies with a Classes.Response.
        /// </summary>
        public Classes.Response InsertAuditoriaInventario(ResponseMobile response)
        {
            return FunctionsAuditoria.InsertAuditoriaInventario(response);
        }
        public void InsertAuditoriaInventarioOptions()
        {
        }
    }
}
